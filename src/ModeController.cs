/*
 * Gives enemy scripts the player, its damage handler and its aim target, and replays the wave,
 * stomp and glow effects when asked.
 */
using UnityEngine;
public class ModeController : MonoBehaviour
{
    public static bool isStoryModeActive;
    public GameObject player;
    // The spot that bosses throw their weapons at.
    public GameObject playerTarget;
    public GameObject waveEffect;
    public GameObject stompEffect;
    public GameObject glowEffect;
    public GameObject getActivePlayer()
    {
        return this.player;
    }
    public GameObject getPlayerTarget()
    {
        return this.playerTarget;
    }
    public vp_DamageHandler getDamageHandler()
    {
        return this.player.GetComponent<vp_DamageHandler>();
    }
    public void sendWaveMessage()
    {
        this.playAgain(this.waveEffect);
    }
    public void StompMessage()
    {
        this.playAgain(this.stompEffect);
    }
    public void showGlowEffect()
    {
        this.playAgain(this.glowEffect);
    }
    private void playAgain(GameObject effect)
    {
        // Turning the effect off first restarts it even while it is already showing, so each call
        // plays it again.
        effect.SetActive(false);
        effect.SetActive(true);
    }
}
