using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
    [Fact]
    public void AttackingZombieReachesThePlayerAndHurtsHimByHalfInMissionOne()
    {
        MissionScene scene = MissionScene.Empty();
        EnemyController zombie = scene.AddZombie<Attack>(new Vector3(0.0F, 0.0F, 6.0F));
        zombie.moveType = EnemyEnums.MoveType.FAST;
        scene.root.SetActive(true);
        vp_DamageHandler player = scene.modeController.getDamageHandler();
        Engine.Run(1.0F);
        Assert.Equal(100.0F, player.CurrentHealth);
        Engine.Run(2.0F);
        Assert.True(Vector3.Distance(zombie.transform.position, scene.player.transform.position) <= zombie.EnemyAttackDistance);
        Assert.Equal(100.0F - zombie.damage / 2.0F, player.CurrentHealth);
    }
}
