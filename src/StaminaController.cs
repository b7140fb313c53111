using UnityEngine;
public class StaminaController : MonoBehaviour
{
    public float maxStamina = 10.0F;
    public float stamina;
    // Seconds between two stamina checks.
    public float waitTime = 1.0F;
    [HideInInspector]
    public float lastTimeCheckStamina;
    [HideInInspector]
    public bool isStaminaNill;
    public void SetStartParrameters()
    {
        this.stamina = this.maxStamina;
        this.isStaminaNill = false;
        this.lastTimeCheckStamina = Time.time;
    }
    // Running spends waitTime of stamina and walking wins it back. Once it is spent Dan walks
    // until it is full again.
    public void setStamina()
    {
        if (this.isStaminaNill)
        {
            this.stamina = this.stamina + this.waitTime;
            if (this.stamina >= this.maxStamina)
            {
                this.stamina = this.maxStamina;
                this.isStaminaNill = false;
            }
        }
        else
        {
            this.stamina = this.stamina - this.waitTime;
            if (this.stamina <= 0.0F)
            {
                this.stamina = 0.0F;
                this.isStaminaNill = true;
            }
        }
    }
}
