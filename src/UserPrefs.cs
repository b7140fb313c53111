public static class UserPrefs
{
    public static bool slowMoUse;
    public static bool isSoundEnabled = true;
    public static int currentMissionNo = 1;
    public static int currentEnvironmentNo = 0;
    // The number of missions in each environment.
    public static int[] totalMissions = new int[] { 10 };
}
