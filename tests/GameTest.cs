using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: the tests run one at a time, each from a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        UserPrefs.slowMoUse = false;
        UserPrefs.isSoundEnabled = true;
        UserPrefs.currentMissionNo = 1;
        Constants.isFiftryPercentDamagePowerUp = false;
        GameManager.isGameOver = false;
        GameManager.isGameComplete = false;
        ModeController.isStoryModeActive = false;
        MissionManager.LastBullet = false;
        MissionManager.totalKills = 0;
        MissionEndMenuManager.isRevivePlayer = false;
    }

    // The nearest collider of the zombie gets the shot, as the player's gun does it.
    protected static void Shoot(EnemyController zombie, float damage)
    {
        zombie.GetComponent<CapsuleCollider>().SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
    }
}
