/*
 * Walking state: execute sends the agent to Destination at walkingSpeed and plays the walk
 * animation. Update hands over to a new Attack once state is set to BULLETHIT from outside this
 * class.
 */
using UnityEngine;
public class MoveAround : EnemyState
{
    public EnemyEnums.States state;
    public override void execute(GameObject enemy)
    {
        EnemyController enemyController = enemy.GetComponent<EnemyController>();
        this.state = EnemyEnums.States.WALK;
        enemyController.State = this.state;
        enemyController.Agent.speed = enemyController.walkingSpeed;
        // Destination must be set before EnemyController.Start calls execute.
        enemyController.Agent.SetDestination(enemyController.Destination.position);
        enemyController.animate(this.state);
    }
    // Once shot, the zombie attacks.
    private void Update()
    {
        if (this.state == EnemyEnums.States.BULLETHIT)
        {
            Attack attack = this.gameObject.AddComponent<Attack>();
            attack.state = EnemyEnums.States.BULLETHIT;
            attack.execute(this.gameObject);
            UnityEngine.Object.Destroy(this);
        }
    }
}
