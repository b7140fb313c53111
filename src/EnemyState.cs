/*
 * Base of the zombie states, whose execute EnemyController.Start calls.
 */
using UnityEngine;
public abstract class EnemyState : MonoBehaviour
{
    public abstract void execute(GameObject enemy);
}
