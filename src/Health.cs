/// <summary>
/// Hit points: subtractHealth takes the stored damage, or 1.5 times it while the power-up flag is
/// set, so a damage of 15 costs 22.5.
/// </summary>
public class Health
{
    public float MAX_HEALTH = 100.0F;
    public float health = 100.0F;
    // The damage of the shot being taken.
    public float damage;
    public void subtractHealth()
    {
        if (Constants.isFiftryPercentDamagePowerUp)
        {
            this.health = this.health - this.damage * 1.5F;
        }
        else
        {
            this.health = this.health - this.damage;
        }
    }
}
