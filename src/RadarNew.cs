/*
 * The radar's enemy list; AddEnemy appends even duplicates, and RemoveEnemy drops only the first
 * match.
 */
using System.Collections.Generic;
using UnityEngine;
public class RadarNew : MonoBehaviour
{
    // The enemies shown on the radar.
    public List<GameObject> enemies;
    public void AddEnemy(GameObject enemy)
    {
        this.enemies.Add(enemy);
    }
    public void RemoveEnemy(GameObject enemy)
    {
        this.enemies.Remove(enemy);
    }
}
