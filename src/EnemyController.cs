/*
 * Runs one zombie. Start finds its agent, its animation controller and the scene's ModeController,
 * then runs its first EnemyState, which sets State, speed and animation through animate. A shot
 * arrives as Damage, which stores the amount in health and adds a BulletHit to take it. Update
 * only drives the step back that Attack starts, and the sound, force and motion methods serve the
 * state scripts.
 */
using UnityEngine;
public class EnemyController : MonoBehaviour
{
    // The animator bool of each state up to CRAWL, in the order of EnemyEnums.States.
    private static readonly string[] stateBools = new string[] { "isIdle", "isWalk", "isRun", "isAttack", "isHit", "isLegShot", "isCrawl" };
    public new EnemyEnums.Name name;
    public EnemyEnums.Type enemyType;
    public EnemyEnums.MoveType moveType;
    public EnemyEnums.HitType hitType;
    public Health health = new Health();
    public float damage = 10.0F;
    public float walkingSpeed = 1.0F;
    public float runningSpeed = 4.0F;
    public float animationSpeed = 1.0F;
    public float EnemyAttackDistance = 1.5F;
    public float DamageInvokeTime = 0.5F;
    public float waitTimeAfterAttack = 1.0F;
    public float waitTimeAfterGetHit = 2.0F;
    public int hitIndicatorType;
    public bool isBoss;
    public bool isDoubleAttack;
    public float quaterlyHealth = 750.0F;
    public float quaterlyHealthFactor = 250.0F;
    public Transform Destination;
    public GameObject enemyRaycastPoint;
    public GameObject ragdoll;
    public GameObject Bones;
    public GameObject[] Meshes;
    public GameObject venomParticle;
    public GameObject bossParticleEffect;
    public GameObject bossWeapon;
    public GameObject weaponThrowObject;
    public GameObject weaponThrowPivotPoint;
    public AudioSource soundSource;
    public AudioClip hitSound;
    public AudioClip attackSound;
    public AudioClip moanSound;
    public AudioClip deathSound;
    public AudioClip roar;
    public AudioClip stepSound;
    [HideInInspector]
    public EnemyEnums.States State;
    [HideInInspector]
    public UnityEngine.NavMeshAgent Agent;
    [HideInInspector]
    public CharacterAnimationController.ICharacterAnimationController AnimController;
    [HideInInspector]
    public ModeController modeController;
    [HideInInspector]
    public EnemyWave enemyWave;
    [HideInInspector]
    public int randomNumber;
    [HideInInspector]
    public float invokeTime;
    [HideInInspector]
    public bool isDead;
    [HideInInspector]
    public bool hasRevived;
    [HideInInspector]
    public bool hasRoared;
    [HideInInspector]
    public bool isLeg;
    [HideInInspector]
    public bool isCrawling;
    [HideInInspector]
    public bool isStepBackHit;
    [HideInInspector]
    public bool isMoveBack;
    [HideInInspector]
    public Vector3 TargetPosition;
    [HideInInspector]
    public bool isRegisterdInRadar;
    [HideInInspector]
    public bool isVisible;
    private bool isMoaning;
    private void Start()
    {
        // Agent and AnimController are found before the state runs, because Idle and MoveAround
        // set Agent.speed and animate uses AnimController.
        this.Agent = this.GetComponent<UnityEngine.NavMeshAgent>();
        this.AnimController = this.GetComponent<CharacterAnimationController>();
        this.modeController = UnityEngine.Object.FindObjectOfType(typeof(ModeController)) as ModeController;
        // Needs an EnemyState on the object; if there is more than one, only the first found runs.
        this.GetComponent<EnemyState>().execute(this.gameObject);
    }
    // A shot: its damage is taken through a BulletHit.
    public void Damage(float damage)
    {
        this.health.damage = damage;
        // A new BulletHit is added on every shot, after the damage is stored in health.
        this.gameObject.AddComponent<BulletHit>().execute(this.gameObject);
    }
    public void animate(EnemyEnums.States state)
    {
        // DEAD, index 7, has no bool in stateBools, so it goes to doDead instead.
        if (state == EnemyEnums.States.DEAD)
        {
            this.AnimController.doDead(this.animationSpeed);
            return;
        }
        this.GetComponent<Animator>().SetInteger("randomNumber", this.randomNumber);
        // Exactly one bool ends up true: for RUN, index 2, isRun is set and the other six are
        // cleared.
        for (int i = 0; i < stateBools.Length; i++)
        {
            this.AnimController.setAnimation(stateBools[i], i == (int)state);
        }
        if (state == EnemyEnums.States.BULLETHIT)
        {
            this.Invoke("endHit", this.invokeTime);
        }
    }
    private void endHit()
    {
        this.AnimController.setAnimation("isHit", false);
    }
    // The step back of a STEP_BACK hit, once Attack sets isMoveBack.
    private void Update()
    {
        if (this.isMoveBack)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, this.TargetPosition, this.walkingSpeed * Time.deltaTime);
            // MoveTowards never passes the target, so the step back ends once the zombie lands on
            // TargetPosition; at walkingSpeed 1, a 0.5 step takes half a second.
            this.isMoveBack = this.transform.position != this.TargetPosition;
        }
    }
    public void setEscapeScenerio()
    {
        this.isMoveBack = false;
    }
    public void ActiveBossParticleEffect()
    {
        this.bossParticleEffect.SetActive(false);
        this.bossParticleEffect.SetActive(true);
    }
    public void PlayHitSound()
    {
        this.soundSource.PlayOneShot(this.hitSound);
    }
    public void PlayDeathSound()
    {
        this.soundSource.PlayOneShot(this.deathSound);
    }
    public void PlayAttackSound()
    {
        if (UserPrefs.isSoundEnabled)
        {
            this.soundSource.PlayOneShot(this.attackSound);
        }
    }
    // Starts the Attack's moan loop once.
    public void PlayMoanSound()
    {
        // The flag stops a second moan coroutine from starting; nothing here clears it, so the
        // loop starts only once per zombie.
        if (!this.isMoaning)
        {
            this.isMoaning = true;
            // Needs an Attack on the same object, since the coroutine is that Attack's moanSound.
            Attack attack = this.GetComponent<Attack>();
            attack.StartCoroutine(attack.moanSound());
        }
    }
    // Pushes the ragdoll's rigidbodies away from the player.
    public void setDeadForce()
    {
        Vector3 player = this.modeController.getActivePlayer().transform.position;
        foreach (Rigidbody body in this.ragdoll.GetComponentsInChildren<Rigidbody>())
        {
            // Each body gets a force of 10 along the line from the player, whatever the distance:
            // a body at (0,0,3) with the player at the origin gets (0,0,10).
            body.AddForce((body.transform.position - player).normalized * 10.0F);
        }
    }
    // Keeps 20% of the speeds; resetMotion gives them back.
    public void slowMotion()
    {
        this.setMotion(0.2F);
    }
    public void resetMotion()
    {
        // The factor 5 undoes slowMotion's 0.2, so a running speed of 4 goes to 0.8 and back to 4;
        // two slowMotion calls would need two resets.
        this.setMotion(1.0F / 0.2F);
    }
    private void setMotion(float factor)
    {
        // Every speed is scaled, including the agent's and the animator's, so a state script that
        // later sets Agent.speed from walkingSpeed uses the scaled value.
        this.runningSpeed = this.runningSpeed * factor;
        this.walkingSpeed = this.walkingSpeed * factor;
        this.Agent.speed = this.Agent.speed * factor;
        this.GetComponent<Animator>().speed = this.GetComponent<Animator>().speed * factor;
    }
}
