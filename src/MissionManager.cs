/// <summary>
/// Static last-bullet flag, and the kill count that IncrimentTotalKills raises by one.
/// </summary>
public class MissionManager
{
    public static bool LastBullet;
    public static int totalKills;
    public static void IncrimentTotalKills()
    {
        totalKills++;
    }
}
