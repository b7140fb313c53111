/// <summary>
/// One shared PlayerDataController, made on the first read of Instance, that holds the player's
/// PlayerData.
/// </summary>
public class PlayerDataController
{
    private static PlayerDataController instance;
    public PlayerData playerData = new PlayerData();
    public static PlayerDataController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerDataController();
            }
            return instance;
        }
    }
}
