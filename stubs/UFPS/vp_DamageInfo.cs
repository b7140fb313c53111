// Stand-in for UFPS's vp_DamageInfo: how much damage, from where, of which kind.
using UnityEngine;

public class vp_DamageInfo
{
    public enum DamageType
    {
        Bullet,
        Explosion
    }

    public float Damage;
    public Transform Source;
    public DamageType Type;

    public vp_DamageInfo(float damage, Transform source, DamageType type)
    {
        this.Damage = damage;
        this.Source = source;
        this.Type = type;
    }
}
