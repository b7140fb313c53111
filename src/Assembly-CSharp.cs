/*
 * Drives two kinds of scene characters: one that roams between waypoints, and enemies whose
 * behaviour is split into swappable state components. DanWavePoint objects add themselves to a
 * DanCreater's waypoint list during Awake. DanCreater then spawns a prefab in Start and hands it
 * that same list, and DanController picks random waypoints from it and feeds target and speed into
 * a behaviour tree and a NavMeshAgent, switching between walk and run by stamina and cutting speed
 * during slow motion or hits. Attack polls every half second to chase, face and strike the active
 * player, applying damage a set time after each swing. BulletHit applies one shot's damage, picks
 * a reaction or the death path and then removes itself, while Death only stops the agent and plays
 * the death animation and sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
#pragma warning disable 168
#pragma warning disable 219
/// <summary>
/// Keeps three things in step: the behaviour tree variable WalkSpeed, the NavMeshAgent speed and
/// the animator walk/run flags. Most state changes clear the animator flags with
/// resetAnimatorParameters and then set isWalk or isRun. setDestination both applies the speed and
/// refreshes the agent's destination.
/// </summary>
public class DanController : MonoBehaviour
{
    [HideInInspector]
    public Animator danAnimator;
    [HideInInspector]
    public UnityEngine.NavMeshAgent Agent;
    public bool hasRevived;
    /// <summary>
    /// Filled by DanCreater from the waypoints that registered with it. setTargetobjects indexes it
    /// at random, so it must hold at least one entry before startDan.
    /// </summary>
    public List<GameObject> destinationPosList;
    private BehaviorTree behaviourTree;
    /// <summary>
    /// Current waypoint, null until the first setTargetobjects. That is why the first pick skips
    /// the retry loop and why setDestination does nothing before it.
    /// </summary>
    private GameObject targetObject;
    /// <summary>
    /// Set by animateDeath and cleared by Revive. FixedUpdate and animateHit check it, so neither
    /// changes speed while it is set.
    /// </summary>
    public bool isDead;
    public StaminaController sta_controller;
    public LayerMask EnemyMask;
    public float walkSpeed = 1.5F;
    public float wanderAngularSpeed = 60F;
    public float runSpeed = 6F;
    public float runAngularSpeed = 120F;
    [HideInInspector]
    public ModeController modeController;
    /// <summary>
    /// Set only by startDan. Until then FixedUpdate does nothing, and setTargetobjects chooses a
    /// target without moving toward it.
    /// </summary>
    private bool isStarted;
    /// <summary>
    /// True from animateHit until setSpeedDAN runs 1.6 s later. FixedUpdate skips stamina updates
    /// meanwhile, so the near-stop during the hit is not overwritten.
    /// </summary>
    private bool isInHitState;
    /// <summary>
    /// Caches components and pushes the configured speeds into the behaviour tree. The
    /// ModeController is found by a scene search and is needed later by doDamage.
    /// </summary>
    private void Start()
    {
        this.danAnimator = this.gameObject.GetComponent<Animator>();
        this.Agent = this.gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        if (this.behaviourTree == null)
        {
            this.behaviourTree = this.transform.GetComponent<BehaviorTree>();
        }
        this.behaviourTree.SetVariableValue("AngularSpeed", this.runAngularSpeed);
        this.behaviourTree.SetVariableValue("RunningSpeed", this.runSpeed);
        this.sta_controller = this.gameObject.GetComponent<StaminaController>();
        this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
        this.modeController = UnityEngine.Object.FindObjectOfType(typeof(ModeController)) as ModeController;
    }
    /// <summary>
    /// Re-checks stamina at most once per StaminaController waitTime, measured from the time stored
    /// at the end of the previous check. After setStamina updates isStaminaNill, all animator flags
    /// are cleared and one of isWalk or isRun is set. In slow motion the walk and run speeds are
    /// replaced by the fixed values 0.1 and 0.5.
    /// </summary>
    private void FixedUpdate()
    {
        if (!this.isDead && this.isStarted && !this.isInHitState)
        {
            if (Time.time >= this.sta_controller.lastTimeCheckStamina + this.sta_controller.waitTime)
            {
                this.sta_controller.setStamina();
                this.resetAnimatorParameters();
                if (this.sta_controller.isStaminaNill)
                {
                    if (UserPrefs.slowMoUse)
                    {
                        this.behaviourTree.SetVariableValue("WalkSpeed", 0.1F);
                        this.setDestination(0.1F);
                    }
                    else
                    {
                        this.behaviourTree.SetVariableValue("WalkSpeed", this.walkSpeed);
                        this.setDestination(this.walkSpeed);
                    }
                    this.danAnimator.SetBool("isWalk", true);
                }
                else
                {
                    if (UserPrefs.slowMoUse)
                    {
                        this.behaviourTree.SetVariableValue("WalkSpeed", 0.5F);
                        this.setDestination(0.5F);
                    }
                    else
                    {
                        this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
                        this.setDestination(this.runSpeed);
                    }
                    this.danAnimator.SetBool("isRun", true);
                }
                // Stored after the update, so the next check waits a full waitTime from now. For
                // example, with waitTime 2 and a check at 10 s, the next check runs at 12 s or
                // later.
                this.sta_controller.lastTimeCheckStamina = Time.time;
            }
        }
    }
    /// <summary>
    /// Begins movement in this order: mark the character started, pick a first waypoint, let the
    /// StaminaController set its start values, then choose walk or run from the resulting stamina
    /// state. isStarted is set first so that setTargetobjects already sends the agent toward the
    /// new target.
    /// </summary>
    public void startDan()
    {
        this.isStarted = true;
        this.setTargetobjects();
        this.sta_controller.SetStartParrameters();
        this.resetAnimatorParameters();
        if (this.sta_controller.isStaminaNill)
        {
            this.behaviourTree.SetVariableValue("WalkSpeed", this.walkSpeed);
            this.danAnimator.SetBool("isWalk", true);
        }
        else
        {
            this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
            this.danAnimator.SetBool("isRun", true);
        }
    }
    /// <summary>
    /// Chooses the next waypoint at random. After the first pick it rerolls while the candidate
    /// equals the current waypoint or a sphere cast from the current waypoint toward it meets a
    /// zombie. It gives up after four times the list size, for example 20 tries for 5 waypoints. If
    /// the result still equals the current waypoint, it takes the next index, wrapping to 0; with a
    /// single waypoint the wrap lands on the same entry.
    /// </summary>
    public void setTargetobjects()
    {
        if (this.behaviourTree == null)
        {
            this.behaviourTree = this.transform.GetComponent<BehaviorTree>();
        }
        int randomNumber = 0;
        int tryCounter = 0;
        if (this.targetObject == null)
        {
            randomNumber = UnityEngine.Random.Range(0, this.destinationPosList.Count);
        }
        else
        {
            randomNumber = UnityEngine.Random.Range(0, this.destinationPosList.Count);
            // IsEnemyInLineofSight rotates the current waypoint's transform to face each candidate
            // it tests, and that rotation remains after the loop.
            while ((this.targetObject.transform.Equals(this.destinationPosList[randomNumber].transform) || this.IsEnemyInLineofSight(this.targetObject.transform, this.destinationPosList[randomNumber].transform)) && tryCounter < this.destinationPosList.Count * 4)
            {
                randomNumber = UnityEngine.Random.Range(0, this.destinationPosList.Count);
                tryCounter++;
            }
            if (this.targetObject.transform.Equals(this.destinationPosList[randomNumber].transform))
            {
                Debug.Log("Same case _________________________________");
                randomNumber = (randomNumber + 1) % this.destinationPosList.Count;
            }
            // The behaviour tree's enableCheck is switched off after each retarget, and
            // waitForEnablecheck turns it back on 3 seconds later.
            this.behaviourTree.SetVariableValue("enableCheck", false);
            this.Invoke("waitForEnablecheck", 3.0F);
        }
        this.targetObject = this.destinationPosList[randomNumber];
        this.behaviourTree.SetVariableValue("Target", this.targetObject);
        // These lazy lookups cover calls made before Start has cached the components.
        if (!this.sta_controller)
        {
            this.sta_controller = this.gameObject.GetComponent<StaminaController>();
        }
        if (!this.danAnimator)
        {
            this.danAnimator = this.gameObject.GetComponent<Animator>();
        }
        if (this.isStarted)
        {
            this.resetAnimatorParameters();
            if (this.sta_controller.isStaminaNill)
            {
                this.behaviourTree.SetVariableValue("WalkSpeed", this.walkSpeed);
                this.danAnimator.SetBool("isWalk", true);
                this.setDestination(this.walkSpeed);
            }
            else
            {
                this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
                this.danAnimator.SetBool("isRun", true);
                this.setDestination(this.runSpeed);
            }
        }
    }
    private void waitForEnablecheck()
    {
        this.behaviourTree.SetVariableValue("enableCheck", true);
    }
    /// <summary>
    /// Clears all four animator bools so the caller can set a single state without leftover flags.
    /// isHit is a trigger and is not touched here.
    /// </summary>
    public void resetAnimatorParameters()
    {
        this.danAnimator.SetBool("isWalk", false);
        this.danAnimator.SetBool("isIdle", false);
        this.danAnimator.SetBool("isRun", false);
        this.danAnimator.SetBool("isDead", false);
    }
    /// <summary>
    /// No damage is dealt before mission 2. From mission 2 on, an explosion-type hit with this
    /// transform as its source goes to the damage handler the ModeController returns.
    /// </summary>
    public void doDamage(float damage)
    {
        if (UserPrefs.currentMissionNo < 2)
        {
            return;
        }
        vp_DamageHandler m_TargetDHandler = this.modeController.getDamageHandler();
        if (m_TargetDHandler != null)
        {
            m_TargetDHandler.Damage(new vp_DamageInfo(damage, this.transform, vp_DamageInfo.DamageType.Explosion));
        }
    }
    /// <summary>
    /// Zeroes the agent speed and raises the death flags. FixedUpdate, animateHit and setSpeedDAN
    /// then stop changing speed until Revive clears isDead.
    /// </summary>
    public void animateDeath()
    {
        this.isDead = true;
        this.danAnimator.SetBool("isDead", true);
        this.Agent.speed = 0F;
    }
    /// <summary>
    /// Slows the character almost to a stop (0.01, not zero) and fires the isHit trigger.
    /// setSpeedDAN is scheduled 1.6 s later to restore movement. Calls made while dead are ignored.
    /// </summary>
    public void animateHit()
    {
        if (this.isDead)
        {
            return;
        }
        this.isInHitState = true;
        this.resetAnimatorParameters();
        this.behaviourTree.SetVariableValue("WalkSpeed", 0.01F);
        this.setDestination(0.01F);
        this.danAnimator.SetTrigger("isHit");
        this.Invoke("setSpeedDAN", 1.6F);
    }
    /// <summary>
    /// Ends the hit state and restores speed from the stamina state. The flag is cleared before the
    /// death check, so a dead character does not stay marked as hit. In slow motion speeds are cut
    /// to 20 percent: walk 1.5 becomes 0.3 and run 6 becomes 1.2.
    /// </summary>
    public void setSpeedDAN()
    {
        this.isInHitState = false;
        if (this.isDead)
        {
            return;
        }
        if (UserPrefs.slowMoUse)
        {
            if (this.sta_controller.isStaminaNill)
            {
                this.behaviourTree.SetVariableValue("WalkSpeed", this.PercentageReduction(this.walkSpeed));
                this.setDestination(this.PercentageReduction(this.walkSpeed));
                this.danAnimator.SetBool("isWalk", true);
            }
            else
            {
                this.behaviourTree.SetVariableValue("WalkSpeed", this.PercentageReduction(this.runSpeed));
                this.danAnimator.SetBool("isRun", true);
                this.setDestination(this.PercentageReduction(this.runSpeed));
            }
        }
        else
        {
            if (this.sta_controller.isStaminaNill)
            {
                this.setDestination(this.walkSpeed);
                this.behaviourTree.SetVariableValue("WalkSpeed", this.walkSpeed);
                this.danAnimator.SetBool("isWalk", true);
            }
            else
            {
                this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
                this.danAnimator.SetBool("isRun", true);
                this.setDestination(this.runSpeed);
            }
        }
    }
    /// <summary>
    /// Scales the animator speed to 20 percent of its current value, so repeated calls compound (1,
    /// then 0.2, then 0.04) until resetMotion sets it back to 1. Movement speed here is always
    /// derived from the base walk or run speed, not the current one.
    /// </summary>
    public void slowMotion()
    {
        this.danAnimator.speed = this.PercentageReduction(this.danAnimator.speed);
        if (this.sta_controller.isStaminaNill)
        {
            this.setDestination(this.PercentageReduction(this.walkSpeed));
            this.behaviourTree.SetVariableValue("WalkSpeed", this.PercentageReduction(this.walkSpeed));
        }
        else
        {
            this.setDestination(this.PercentageReduction(this.runSpeed));
            this.behaviourTree.SetVariableValue("WalkSpeed", this.PercentageReduction(this.runSpeed));
        }
    }
    public void resetMotion()
    {
        this.danAnimator.speed = 1.0F;
        if (this.sta_controller.isStaminaNill)
        {
            this.behaviourTree.SetVariableValue("WalkSpeed", this.walkSpeed);
            this.setDestination(this.walkSpeed);
        }
        else
        {
            this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
            this.setDestination(this.runSpeed);
        }
    }
    /// <summary>
    /// Removes 80 percent and leaves a fifth: 6 gives 6 - 4.8 = 1.2.
    /// </summary>
    private float PercentageReduction(float Speed)
    {
        return Speed - ((Speed * 80.0F) / 100.0F);
    }
    /// <summary>
    /// Turns currentTraget to face NextTarget, then sphere casts with radius 4 up to 20 units along
    /// that facing. It returns true only when the first collider hit has a root object tagged
    /// Zombie. The passed transform keeps the new rotation after the call.
    /// </summary>
    public bool IsEnemyInLineofSight(Transform currentTraget, Transform NextTarget)
    {
        Vector3 direction = (NextTarget.position - currentTraget.position).normalized;
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        currentTraget.rotation = lookRotation;
        RaycastHit hit;
        if (Physics.SphereCast(currentTraget.position, 4.0F, currentTraget.forward, out hit, 20.0F))
        {
            if (hit.collider.transform.root.CompareTag("Zombie"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Clears death and sends the character running at full run speed regardless of stamina, then
    /// records hasRevived. isInHitState is not touched here.
    /// </summary>
    public void Revive()
    {
        this.isDead = false;
        this.resetAnimatorParameters();
        this.behaviourTree.SetVariableValue("WalkSpeed", this.runSpeed);
        this.setDestination(this.runSpeed);
        this.danAnimator.SetBool("isRun", true);
        this.hasRevived = true;
    }
    /// <summary>
    /// Acts only once a target exists. Speed changes reach the agent through this call, which also
    /// refreshes the destination from the target's current position.
    /// </summary>
    public void setDestination(float speed)
    {
        if (this.targetObject)
        {
            this.Agent.speed = speed;
            this.Agent.SetDestination(this.targetObject.transform.position);
        }
    }
}
/// <summary>
/// Spawns the Resources prefab named by the enum value's string, at this object's position and
/// rotation, and passes the waypoint list to its DanController. The list object itself is assigned,
/// so later additions are seen by both.
/// </summary>
public class DanCreater : MonoBehaviour
{
    public EnemyEnums.CIVILIAN_NAME dinosaurName;
    private DanController danController;
    public List<GameObject> destinationPosList;
    private void Start()
    {
        // Hides the marker's renderer so only the spawned character is visible.
        if (this.GetComponent<Renderer>())
        {
            this.GetComponent<Renderer>().enabled = false;
        }
        GameObject enemy = this.instantiateEnemy(this.gameObject);
        this.danController = enemy.GetComponent<DanController>();
        this.danController.destinationPosList = this.destinationPosList;
    }
    public GameObject instantiateEnemy(GameObject Position)
    {
        if (!Position)
        {
            return null;
        }
        return (GameObject)GameObject.Instantiate(Resources.Load(this.dinosaurName.ToString()), Position.transform.position, Position.transform.rotation);
    }
}
/// <summary>
/// Hides its marker and adds itself to the linked DanCreater's list in Awake. For objects present
/// at scene load, Awake runs before DanCreater.Start hands the list on.
/// </summary>
public class DanWavePoint : MonoBehaviour
{
    public DanCreater danCeater;
    private void Awake()
    {
        if (this.GetComponent<Renderer>())
        {
            this.GetComponent<Renderer>().enabled = false;
        }
        this.danCeater.destinationPosList.Add(this.gameObject);
    }
}
/// <summary>
/// Enemy state that chases and strikes the active player. execute starts doAttack, which calls
/// runTowardsPlayer every 0.5 s while the controller state stays ATTACK. Other components steer it
/// by writing the public state field; for example, BulletHit sets BULLETHIT or LEGSHOT.
/// </summary>
public class Attack : EnemyState
{
    public EnemyEnums.States state;
    private int hitProbability = 50;
    private GameObject enemy;
    private EnemyController enemyController;
    private EnemyWave enemyWave;
    /// <summary>
    /// Time the last reaction began. Together with waitTime it delays both attacking and chasing
    /// until timeToMove + waitTime.
    /// </summary>
    private float timeToMove;
    public float waitTime;
    private int count;
    private int randNo;
    private bool isBlood;
    /// <summary>
    /// Cleared on each swing and restored by EnableAttack after attackRepeatTime. Swings are
    /// therefore at least 0.5 s apart, on top of the waitTimeAfterAttack gap.
    /// </summary>
    private bool isAttackEnabled = true;
    private float attackRepeatTime = 0.5F;
    private bool isRotating;
    /// <summary>
    /// Player distance cached by canAttack and read by the chase branch of runTowardsPlayer in the
    /// same tick.
    /// </summary>
    private float distance;
    /// <summary>
    /// Set on the first attack, so the iTween turn toward the player runs only once per component.
    /// </summary>
    private bool isAttacking;
    /// <summary>
    /// True from a landed Linecast until attackIndication finishes dealing damage. Chasing is
    /// blocked while it is set.
    /// </summary>
    private bool moveBlock;
    private bool isMove;
    private float lastAttackTime;
    private bool isAttack;
    private bool isIdle;
    /// <summary>
    /// Marks that the second strike of a double attack has already been queued.
    /// </summary>
    private bool isDone;
    private vp_DamageHandler m_TargetDHandler;
    private void Start()
    {
    }
    /// <summary>
    /// Stores the enemy and its controller, sets the controller to ATTACK and starts polling.
    /// lastAttackTime starts at now, so the first swing waits waitTimeAfterAttack.
    /// </summary>
    public override void execute(GameObject enemy_)
    {
        this.enemy = enemy_;
        this.lastAttackTime = Time.time;
        this.enemyController = this.enemy.GetComponent<EnemyController>();
        this.enemyWave = this.enemyController.enemyWave;
        this.enemyController.State = EnemyEnums.States.ATTACK;
        this.StartCoroutine(this.doAttack());
    }
    /// <summary>
    /// Polls every 0.5 s. Once the controller's state leaves ATTACK, the loop ends and the
    /// component removes itself from the enemy.
    /// </summary>
    public IEnumerator doAttack()
    {
        while (this.enemyController.State == EnemyEnums.States.ATTACK && this.enemyController.State != EnemyEnums.States.DEAD)
        {
            this.runTowardsPlayer(this.enemyController, this.enemyWave);
            yield return new WaitForSeconds(0.5F);
        }
        if (this.enemyController.State != EnemyEnums.States.ATTACK)
        {
            GameObject.Destroy(this.enemy.gameObject.GetComponent("Attack"));
        }
        yield return null;
    }
    private void setMovebackTime()
    {
        this.enemyController.isMoveBack = true;
    }
    public void sendWaveMessage()
    {
        if (this.enemyController.isBoss && !this.enemyController.isDead)
        {
            this.enemyController.modeController.sendWaveMessage();
        }
    }
    public void setMoveBlock()
    {
    }
    /// <summary>
    /// Set when the CRAWL reaction runs. From then on the chase branch of runTowardsPlayer no
    /// longer starts.
    /// </summary>
    private bool isCrawling;
    /// <summary>
    /// Scheduled 0.85 s after a leg shot. Unless the enemy is dead, it switches to the crawl
    /// animation and CRAWLER movement at speed 0.4.
    /// </summary>
    private void startCrawl()
    {
        if (!this.enemyController.isDead)
        {
            this.state = EnemyEnums.States.CRAWL;
            this.enemyController.animate(this.state);
            this.enemyController.moveType = EnemyEnums.MoveType.CRAWLER;
            this.enemyController.Agent.speed = 0.4F;
        }
    }
    /// <summary>
    /// One tick of the attack state machine. Reaction states (BULLETHIT, LEGSHOT, IDLE, CRAWL) stop
    /// or slow the agent, play their animation and restart the timeToMove + waitTime delay. Every
    /// state except CRAWL then falls to the else branch in the same tick. There the enemy attacks
    /// when in range and not in its hit or idle animation; otherwise it chases when out of range
    /// and not blocked.
    /// </summary>
    public void runTowardsPlayer(EnemyController enemyController, EnemyWave enemyWave)
    {
        // Game over, story mode or death freezes the agent and clears hasRevived before any state
        // handling.
        if (GameManager.isGameOver || ModeController.isStoryModeActive || enemyController.isDead)
        {
            enemyController.hasRevived = false;
            enemyController.Agent.speed = 0.0F;
            return;
        }
        if (this.state == EnemyEnums.States.BULLETHIT)
        {
            enemyController.Agent.speed = 0.0F;
            enemyController.animate(this.state);
            this.state = EnemyEnums.States.ATTACK;
            this.timeToMove = Time.time;
            // A step-back hit sets a target 0.4 units behind the enemy, and isMoveBack is set 1.19
            // s later.
            if (enemyController.isStepBackHit)
            {
                enemyController.TargetPosition = enemyController.gameObject.transform.position - enemyController.gameObject.transform.forward * 0.4F;
                this.Invoke("setMovebackTime", 1.19F);
                enemyController.isStepBackHit = false;
            }
            // Normal hits recover after 1 s; other hit types use the controller's own
            // waitTimeAfterGetHit.
            if (enemyController.hitType == EnemyEnums.HitType.NORMAL)
            {
                this.waitTime = 1.0F;
            }
            else
            {
                this.waitTime = enemyController.waitTimeAfterGetHit;
            }
        }
        // LEGSHOT is left unchanged here, so each tick repeats it, resetting timeToMove and
        // scheduling startCrawl again, until startCrawl switches the state to CRAWL.
        if (this.state == EnemyEnums.States.LEGSHOT)
        {
            enemyController.Agent.speed = 0.0F;
            enemyController.animate(this.state);
            this.timeToMove = Time.time;
            this.Invoke("startCrawl", 0.85F);
            this.waitTime = 3.0F;
        }
        if (this.state == EnemyEnums.States.IDLE)
        {
            enemyController.Agent.speed = 0.0F;
            enemyController.randomNumber = 3;
            enemyController.animate(this.state);
            this.state = EnemyEnums.States.RUN;
            this.timeToMove = Time.time;
        }
        if (this.state == EnemyEnums.States.CRAWL)
        {
            enemyController.isMoveBack = false;
            enemyController.Agent.speed = 1.0F;
            enemyController.animate(this.state);
            this.state = EnemyEnums.States.RUN;
            this.timeToMove = Time.time;
            this.waitTime = 1.0F;
            this.isCrawling = true;
        }
        else
        {
            // Attacks only when canAttack reports the player in range, the reaction delay has
            // passed and the hit and idle animations are off. canAttack also refreshes distance
            // for the chase branch below.
            if (this.canAttack(enemyController) && Time.time >= this.timeToMove + this.waitTime && !enemyController.AnimController.getHit() && !enemyController.AnimController.getIdle())
            {
                if (!this.isAttacking)
                {
                    iTween.LookTo(this.gameObject, iTween.Hash("looktarget", enemyController.modeController.getActivePlayer().transform.position, "time", 1, "ignoretimescale", true));
                    this.isAttacking = true;
                }
                enemyController.Agent.speed = 0.0F;
                // A new swing needs waitTimeAfterAttack since the last one. In between, the
                // isAttack animation flag is cleared.
                if (Time.time >= this.lastAttackTime + enemyController.waitTimeAfterAttack)
                {
                    enemyController.isMoveBack = false;
                    // A crawler that reaches attack range switches back to SLOW movement.
                    if (enemyController.moveType == EnemyEnums.MoveType.CRAWLER)
                    {
                        enemyController.moveType = EnemyEnums.MoveType.SLOW;
                    }
                    if (!this.isAttackEnabled)
                    {
                        return;
                    }
                    this.isAttackEnabled = false;
                    this.Invoke("EnableAttack", this.attackRepeatTime);
                    this.state = EnemyEnums.States.ATTACK;
                    enemyController.enemyRaycastPoint.transform.LookAt(enemyController.modeController.getActivePlayer().transform);
                    RaycastHit hit;
                    // Damage is scheduled only when the line from the raycast point to the player
                    // hits a collider, and that collider, not necessarily the player, receives the
                    // damage. lastAttackTime and the animation update whether or not the line hit.
                    if (!GameManager.isGameComplete && Physics.Linecast(enemyController.enemyRaycastPoint.gameObject.transform.position, enemyController.modeController.getActivePlayer().transform.position, out hit))
                    {
                        this.moveBlock = true;
                        this.isDone = false;
                        this.StartCoroutine(this.attackIndication(hit));
                        enemyController.PlayAttackSound();
                    }
                    this.lastAttackTime = Time.time;
                    enemyController.animate(this.state);
                }
                else
                {
                    enemyController.AnimController.setAnimation("isAttack", false);
                }
            }
            else
            {
                // Chases only when all of these hold: out of range, not rotating, alive, not in
                // the hit animation, not during the last bullet, past the reaction delay, no
                // damage pending and not crawling. The path is reset and rebuilt toward the
                // player's current position on each such tick.
                if (this.distance > enemyController.EnemyAttackDistance && !this.isRotating && !enemyController.isDead && !enemyController.AnimController.getHit() && !MissionManager.LastBullet && Time.time >= this.timeToMove + this.waitTime && !this.moveBlock && !this.isCrawling)
                {
                    enemyController.PlayMoanSound();
                    enemyController.isMoveBack = false;
                    this.isAttackEnabled = true;
                    this.isBlood = false;
                    enemyController.Agent.enabled = true;
                    enemyController.Agent.ResetPath();
                    enemyController.Agent.angularSpeed = 400.0F;
                    enemyController.Destination = enemyController.modeController.getActivePlayer().transform;
                    enemyController.Agent.SetDestination(enemyController.Destination.transform.position);
                    // FAST uses runningSpeed and RUN, and SLOW uses walkingSpeed and WALK. Any
                    // other move type walks at walkingSpeed in the CRAWL state, which the next
                    // tick handles as the CRAWL reaction (speed 1, state RUN, isCrawling set).
                    if (enemyController.moveType == EnemyEnums.MoveType.FAST)
                    {
                        enemyController.Agent.speed = enemyController.runningSpeed;
                        this.state = EnemyEnums.States.RUN;
                    }
                    else
                    {
                        if (enemyController.moveType == EnemyEnums.MoveType.SLOW)
                        {
                            enemyController.Agent.speed = enemyController.walkingSpeed;
                            this.state = EnemyEnums.States.WALK;
                        }
                        else
                        {
                            enemyController.Agent.speed = enemyController.walkingSpeed;
                            this.state = EnemyEnums.States.CRAWL;
                        }
                    }
                    enemyController.animate(this.state);
                }
            }
        }
    }
    /// <summary>
    /// Hides the held weapon and spawns the throw object at the pivot, aimed at the player target.
    /// ActiveWeapon shows the held weapon again.
    /// </summary>
    public void throwBossWeapon()
    {
        if (enemyController.bossWeapon)
        {
            enemyController.bossWeapon.SetActive(false);
            GameObject instantiateWeapon = (GameObject)GameObject.Instantiate(enemyController.weaponThrowObject, enemyController.weaponThrowPivotPoint.transform.position, enemyController.weaponThrowPivotPoint.transform.rotation);
            instantiateWeapon.transform.LookAt(enemyController.modeController.getPlayerTarget().transform);
        }
    }
    public void ActiveWeapon()
    {
        if (enemyController.bossWeapon)
        {
            enemyController.bossWeapon.SetActive(true);
        }
    }
    public void playRoarSound()
    {
        if (enemyController.roar)
        {
            enemyController.soundSource.PlayOneShot(enemyController.roar);
        }
    }
    /// <summary>
    /// Plays the moan when sound is on, waits 5 s and starts itself again, so it repeats for as
    /// long as this component runs coroutines.
    /// </summary>
    public IEnumerator moanSound()
    {
        if (UserPrefs.isSoundEnabled)
        {
            enemyController.soundSource.PlayOneShot(enemyController.moanSound);
        }
        yield return new WaitForSeconds(5.0F);
        StartCoroutine(this.moanSound());
    }
    /// <summary>
    /// Plays a step sound and sends a stomp message, both only when sound is enabled.
    /// </summary>
    public void playStepSoundByEvent()
    {
        if (UserPrefs.isSoundEnabled)
        {
            enemyController.soundSource.PlayOneShot(enemyController.stepSound);
            enemyController.modeController.StompMessage();
        }
    }
    private void RestVarible()
    {
        this.isRotating = false;
    }
    private void EnableAttack()
    {
        this.isAttackEnabled = true;
    }
    /// <summary>
    /// Returns false when the enemy is dead or during the last bullet. Otherwise it measures the
    /// distance to the player and registers the enemy on the radar once, when it is closer than 40
    /// units and not visible. It returns true when the distance is within EnemyAttackDistance,
    /// inclusive.
    /// </summary>
    public bool canAttack(EnemyController enemyController)
    {
        if (enemyController.isDead || MissionManager.LastBullet)
        {
            return false;
        }
        this.distance = Vector3.Distance(enemyController.gameObject.transform.position, enemyController.modeController.getActivePlayer().transform.position);
        if (this.distance < 40.0F && !enemyController.isRegisterdInRadar && !enemyController.isVisible)
        {
            enemyController.isRegisterdInRadar = true;
            enemyController.enemyWave.minimission.radarNew.AddEnemy(enemyController.gameObject);
        }
        if (this.distance <= enemyController.EnemyAttackDistance)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Applies a swing's damage after DamageInvokeTime. Damage handlers take bullet-type damage,
    /// halved in mission 1 (30 becomes 15); any other collider gets a Damage message that may have
    /// no receiver. A hit indicator is then shown using the signed angle from
    /// calculateAngleBtwPoints.
    /// </summary>
    private IEnumerator attackIndication(RaycastHit hit)
    {
        yield return new WaitForSeconds(enemyController.DamageInvokeTime);

        this.m_TargetDHandler = vp_DamageHandler.GetDamageHandlerOfCollider(hit.collider);
        if (this.m_TargetDHandler != null)
        {
            if (UserPrefs.currentMissionNo == 1)
            {
                this.m_TargetDHandler.Damage(new vp_DamageInfo(enemyController.damage / 2.0F, base.transform, vp_DamageInfo.DamageType.Bullet));
            }
            else
            {
                this.m_TargetDHandler.Damage(new vp_DamageInfo(enemyController.damage, base.transform, vp_DamageInfo.DamageType.Bullet));
            }
        }
        else
        {
            hit.collider.SendMessage("Damage", enemyController.damage, SendMessageOptions.DontRequireReceiver);
        }
        // count persists across swings, so the 3rd, 6th and 9th strikes change the sound state to
        // PLAYER_HIT.
        count++;
        if (count % 3 == 0)
        {
            GameManager.Instance.ChangeState(GameManager.SoundState.PLAYER_HIT);
        }
        float angle = this.calculateAngleBtwPoints();
        if (enemyController.venomParticle != null)
        {
            MenuManager.Instance.VenomIndication(angle);
        }
        else
        {
            // Non-boss enemies and the one named BOSS show the blood indicator; other bosses show
            // none.
            if (!enemyController.isBoss || enemyController.name == EnemyEnums.Name.BOSS)
            {
                MenuManager.Instance.bloodIndication(enemyController.hitIndicatorType, angle);
            }
        }
        // A double attack runs this once more for a second delayed strike. moveBlock is cleared
        // only after the last strike, which releases the chase branch.
        if (enemyController.isDoubleAttack && !isDone)
        {
            isDone = true;
            StartCoroutine(attackIndication(hit));
        }
        else
        {
            moveBlock = false;
        }
    }
    /// <summary>
    /// Returns the signed angle in degrees between the player's facing and the direction from the
    /// player to this enemy. 0 is straight ahead and 180 is behind. The sign is positive on the
    /// player's right, since Cross(up, forward) gives the right vector, so an enemy directly to the
    /// right yields +90.
    /// </summary>
    private float calculateAngleBtwPoints()
    {
        Vector3 heading = this.transform.position - this.enemyController.modeController.getActivePlayer().transform.position;
        float angle = Vector3.Angle(heading, this.enemyController.modeController.getActivePlayer().transform.forward);
        Vector3 cross = Vector3.Cross(Vector3.up, this.enemyController.modeController.getActivePlayer().transform.forward);
        float sign = Mathf.Sign(Vector3.Dot(heading, cross));
        angle *= sign;
        return angle;
    }
    private void waitToChangeState()
    {
        this.state = EnemyEnums.States.RUN;
    }
}
/// <summary>
/// Processes one bullet hit in execute, then removes itself unless the last-bullet animation is
/// playing. Non-boss enemies first set reaction values from hitType, then health is reduced. A
/// surviving enemy gets its reaction written into its active state component by animate; a dead one
/// goes through the ragdoll and death bookkeeping.
/// </summary>
public class BulletHit : EnemyState
{
    private GameObject Enemy;
    private EnemyController enemyController;
    private EnemyWave enemyWave;
    public override void execute(GameObject enemy)
    {
        this.Enemy = enemy;
        this.enemyController = this.Enemy.GetComponent<EnemyController>();
        this.enemyController.setEscapeScenerio();
        this.enemyWave = this.enemyController.enemyWave;
        int RandNumber = UnityEngine.Random.Range(1, 75);
        if (!this.enemyController.isBoss)
        {
            // Reaction values per hit type: normal sets randomNumber 1 and invokeTime 0.3 s. The
            // first roar sets 2 and 2 s, and later roars use the normal values. Step back sets 3
            // and 2 s, plus isStepBackHit for Attack to read.
            if (this.enemyController.hitType == EnemyEnums.HitType.NORMAL)
            {
                this.enemyController.randomNumber = 1;
                this.enemyController.invokeTime = 0.3F;
            }
            else
            {
                if (this.enemyController.hitType == EnemyEnums.HitType.ROAR)
                {
                    if (!this.enemyController.hasRoared)
                    {
                        this.enemyController.randomNumber = 2;
                        this.enemyController.hasRoared = true;
                        this.enemyController.invokeTime = 2.0F;
                    }
                    else
                    {
                        this.enemyController.randomNumber = 1;
                        this.enemyController.invokeTime = 0.3F;
                    }
                    // Any roar-type hit switches movement to RUNNER.
                    this.enemyController.moveType = EnemyEnums.MoveType.RUNNER;
                }
                else
                {
                    if (this.enemyController.hitType == EnemyEnums.HitType.STEP_BACK)
                    {
                        this.enemyController.randomNumber = 3;
                        this.enemyController.invokeTime = 2.0F;
                        this.enemyController.isStepBackHit = true;
                    }
                }
            }
        }
        this.enemyController.health.subtractHealth();
        if (this.enemyController.health.health > 0F)
        {
            if (this.enemyController.isBoss)
            {
                MenuManager.Instance.setBossHealthBar(this.enemyController.health.health, this.enemyController.health.MAX_HEALTH);
                // Boss phase thresholds: when health falls to quaterlyHealth but stays above 200,
                // waves are called, the reaction with randomNumber 2 plays and the threshold drops
                // by quaterlyHealthFactor. For example, with a threshold of 750 and a factor of
                // 250, health 700 triggers it and the next threshold becomes 500.
                if (this.enemyController.health.health <= this.enemyController.quaterlyHealth && this.enemyController.health.health > 200F)
                {
                    this.enemyWave.minimission.CallZombieWaves_Boss();
                    this.enemyController.randomNumber = 2;
                    this.enemyController.invokeTime = 1.5F;
                    this.animate(enemyController.AnimController);
                    this.enemyController.ActiveBossParticleEffect();
                    this.enemyController.quaterlyHealth = this.enemyController.quaterlyHealth - this.enemyController.quaterlyHealthFactor;
                    enemyController.modeController.showGlowEffect();
                }
            }
            else
            {
                this.animate(enemyController.AnimController);
                if (UserPrefs.isSoundEnabled)
                {
                    this.enemyController.PlayHitSound();
                }
            }
        }
        else
        {
            if (this.enemyController.health.health <= 0F && !this.enemyController.isDead)
            {
                // The ragdoll replaces bones and meshes only when one exists, the enemy is not
                // crawling and the player is not being revived.
                if (enemyController.ragdoll != null && !enemyController.isCrawling && !MissionEndMenuManager.isRevivePlayer)
                {
                    this.enemyController.ragdoll.SetActive(true);
                    enemyController.Bones.SetActive(false);
                    for (int i = 0; i < enemyController.Meshes.Length; i++)
                    {
                        enemyController.Meshes[i].SetActive(false);
                    }
                    this.enemyController.setDeadForce();
                }
                // Exploder and burster types skip the death bookkeeping here. They still lose
                // their tag and radar entry below.
                if (this.enemyController.enemyType == EnemyEnums.Type.EXPLODER || this.enemyController.enemyType == EnemyEnums.Type.BURSTERS)
                {
                }
                else
                {
                    this.enemyController.State = EnemyEnums.States.DEAD;
                    this.enemyController.isDead = true;
                    this.enemyController.Agent.speed = 0F;
                    this.enemyController.Agent.enabled = false;
                    this.enemyController.Agent.avoidancePriority = 0;
                    this.enemyController.Agent.enabled = true;
                    // Disables every child capsule collider so later shots no longer hit this
                    // body.
                    CapsuleCollider[] collider = enemyController.gameObject.GetComponentsInChildren<CapsuleCollider>();
                    if (collider != null)
                    {
                        for (int i = 0; i < collider.Length; i++)
                        {
                            collider[i].enabled = false;
                        }
                    }
                    if (UserPrefs.isSoundEnabled)
                    {
                        this.enemyController.PlayDeathSound();
                    }
                    // The kill count and wave removal happen once per enemy, guarded by the isDead
                    // check above.
                    MissionManager.IncrimentTotalKills();
                    this.enemyWave.removeEnemy(enemy);
                    this.animate(enemyController.AnimController);
                }
                this.enemyController.gameObject.tag = "Untagged";
                this.enemyController.enemyWave.minimission.radarNew.RemoveEnemy(this.enemyController.gameObject);
            }
        }
        // During the last-bullet animation the component stays on the enemy. LastDeath can then
        // play the death animation, the info panel and the sound.
        if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION)
        {
            GameObject.Destroy(this.Enemy.gameObject.GetComponent("BulletHit"));
        }
    }
    private IEnumerator CameraShake()
    {
        yield return new WaitForSeconds(0.3F);
        enemyController.modeController.sendWaveMessage();
    }
    /// <summary>
    /// For a dead enemy, plays the death animation and shows the info panel for 7 s, or freezes the
    /// animator during the last-bullet animation. For a living enemy, writes the hit state into the
    /// first state component found, in the order MoveAround, Attack, Idle. A non-boss Attack gets
    /// LEGSHOT once per leg hit, which clears isLeg.
    /// </summary>
    public void animate(CharacterAnimationController.ICharacterAnimationController AnimController)
    {
        if (this.enemyController.isDead)
        {
            if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.LASTBULLETANIMATION)
            {
                AnimController.doDead(this.enemyController.animationSpeed);
                MenuManager.Instance.showDinoInfo(this.enemyController, 7.0F);
            }
            else
            {
                this.gameObject.GetComponent<Animator>().speed = 0F;
            }
        }
        else
        {
            if (!this.enemyController.isDead)
            {
                if (this.enemyController.GetComponent("MoveAround"))
                {
                    this.enemyController.GetComponent<MoveAround>().state = EnemyEnums.States.BULLETHIT;
                }
                else
                {
                    if (this.enemyController.GetComponent("Attack"))
                    {
                        if (this.enemyController.isLeg && !this.enemyController.isBoss)
                        {
                            this.enemyController.GetComponent<Attack>().state = EnemyEnums.States.LEGSHOT;
                            this.enemyController.isLeg = false;
                        }
                        else
                        {
                            this.enemyController.GetComponent<Attack>().state = EnemyEnums.States.BULLETHIT;
                        }
                    }
                    else
                    {
                        if (this.enemyController.GetComponent("Idle"))
                        {
                            this.enemyController.GetComponent<Idle>().state = EnemyEnums.States.BULLETHIT;
                        }
                    }
                }
            }
        }
    }
    private IEnumerator wait()
    {
        yield return new WaitForSeconds(4.0F);
    }
    public void LastDeath()
    {
        this.enemyController.AnimController.doDead(this.enemyController.animationSpeed);
        MenuManager.Instance.showDinoInfo(this.enemyController, 6.0F);
        if (UserPrefs.isSoundEnabled)
        {
            this.enemyController.PlayDeathSound();
        }
    }
}
/// <summary>
/// Stops navigation by disabling the agent, plays the DEAD animation and plays the death sound when
/// sound is enabled.
/// </summary>
public class Death : EnemyState
{
    private void Start()
    {
    }
    private void Update()
    {
    }
    public override void execute(GameObject enemy)
    {
        EnemyController enemyController = enemy.GetComponent<EnemyController>();
        enemyController.Agent.enabled = false;
        enemyController.animate(EnemyEnums.States.DEAD);
        if (UserPrefs.isSoundEnabled)
        {
            enemyController.soundSource.PlayOneShot(enemyController.deathSound);
        }
    }
}
