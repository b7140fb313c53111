/// <summary>
/// Which of the four power-ups the player has available.
/// </summary>
public class PlayerData
{
    public bool isSlomoAvailable;
    public bool isShockWavAvailable;
    public bool is30HealthAvailable;
    public bool is50DamageAvailable;
}
