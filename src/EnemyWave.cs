/*
 * Keeps a wave's enemies: Awake links each EnemyController below it to the wave and lists its
 * object, and removeEnemy drops one.
 */
using System.Collections.Generic;
using UnityEngine;
public class EnemyWave : MonoBehaviour
{
    public MiniMission minimission;
    // The wave's live enemies.
    public List<GameObject> enemies;
    private void Awake()
    {
        foreach (EnemyController enemy in this.GetComponentsInChildren<EnemyController>())
        {
            enemy.enemyWave = this;
            this.enemies.Add(enemy.gameObject);
        }
    }
    public void removeEnemy(GameObject enemy)
    {
        this.enemies.Remove(enemy);
    }
}
