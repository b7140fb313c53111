// Stand-in for UFPS's vp_DamageHandler: the health of what can be damaged.
using UnityEngine;

public class vp_DamageHandler : MonoBehaviour
{
    public float MaxHealth = 100.0F;
    public float CurrentHealth;

    protected virtual void Awake()
    {
        this.CurrentHealth = this.MaxHealth;
    }

    public virtual void Damage(vp_DamageInfo damageInfo)
    {
        this.CurrentHealth = this.CurrentHealth - damageInfo.Damage;
    }

    // The handler on the collider's object or its nearest parent.
    public static vp_DamageHandler GetDamageHandlerOfCollider(Collider col)
    {
        for (Transform t = col.transform; t != null; t = t.parent)
        {
            vp_DamageHandler handler = t.GetComponent<vp_DamageHandler>();
            if (handler != null)
            {
                return handler;
            }
        }
        return null;
    }
}
