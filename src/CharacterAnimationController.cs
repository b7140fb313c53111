/*
 * Plays a character's Animator through its bool parameters, behind the interface that
 * EnemyController uses; each call looks the Animator up again.
 */
using UnityEngine;
public class CharacterAnimationController : MonoBehaviour, CharacterAnimationController.ICharacterAnimationController
{
    public interface ICharacterAnimationController
    {
        void doDead(float speed);
        bool getHit();
        bool getIdle();
        void setAnimation(string name, bool value);
    }
    public void doDead(float speed)
    {
        Animator animator = this.GetComponent<Animator>();
        // Speed is set first so that the death plays at the caller's rate, which is animationSpeed
        // from EnemyController.
        animator.speed = speed;
        animator.SetBool("isDead", true);
    }
    public bool getHit()
    {
        return this.GetComponent<Animator>().GetBool("isHit");
    }
    public bool getIdle()
    {
        return this.GetComponent<Animator>().GetBool("isIdle");
    }
    public void setAnimation(string name, bool value)
    {
        this.GetComponent<Animator>().SetBool(name, value);
    }
}
