/// <summary>
/// Holds the static isRevivePlayer flag, which is shared game-wide.
/// </summary>
public class MissionEndMenuManager
{
    public static bool isRevivePlayer;
}
