using UnityEngine;
public class MiniMission : MonoBehaviour
{
    public RadarNew radarNew;
    // Inactive waves that a boss calls in, in order.
    public GameObject[] bossWaves;
    private int nextBossWave;
    public void CallZombieWaves_Boss()
    {
        if (this.nextBossWave < this.bossWaves.Length)
        {
            this.bossWaves[this.nextBossWave].SetActive(true);
            this.nextBossWave++;
        }
    }
}
