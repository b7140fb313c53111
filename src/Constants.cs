/// <summary>
/// Power-up kinds, and the flag that makes Health take 1.5 times damage.
/// </summary>
public class Constants
{
    public enum POWER_UPS_ENUM
    {
        SLOW_MO,
        SHOCK_WAVE,
        HEALTH_30,
        DAMAGE_50
    }
    public static bool isFiftryPercentDamagePowerUp;
}
