/*
 * Game-wide flags and the current game state, plus one-shot sounds that are chosen by SoundState
 * and muted through UserPrefs.isSoundEnabled.
 */
using UnityEngine;
public class GameManager : SingeltonBase<GameManager>
{
    public enum GameState
    {
        PLAYING,
        LASTBULLETANIMATION
    }
    public enum SoundState
    {
        PLAYER_HIT,
        GLASS_BREAKING_SOUND
    }
    public static bool isGameOver;
    public static bool isGameComplete;
    public GameState currentGameState;
    // One clip for each SoundState, in its order.
    public AudioClip[] soundClips;
    public GameState GetCurrentGameState()
    {
        return this.currentGameState;
    }
    public void ChangeState(SoundState state)
    {
        if (UserPrefs.isSoundEnabled)
        {
            // The state's number indexes soundClips, so GLASS_BREAKING_SOUND, which is 1, plays
            // the second clip.
            this.GetComponent<AudioSource>().PlayOneShot(this.soundClips[(int)state]);
        }
    }
}
