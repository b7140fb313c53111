/*
 * Drives zombies through the Attack, Idle and MoveAround state components inside a MissionScene
 * and checks chasing, swings at the player, hit reactions, deaths and boss behaviour. Each test
 * places zombies with Zombie, activates the scene root and advances time with Engine.Run; shots
 * arrive through GameTest.Shoot as a Damage message on the capsule collider, and boss animation
 * events arrive through SendMessage. Results are read from the player's health through the mode
 * controller's damage handler, from animator parameters and agent speed, and from the menu
 * manager, the mission radar and the clips the audio sources record.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
    private readonly MissionScene scene;

    public ZombieTests()
    {
        this.scene = MissionScene.Empty();
    }

    private EnemyController Zombie<TState>(float x, float z) where TState : EnemyState, new()
    {
        // TState is the state component the zombie starts in, and every zombie stands at y = 0.
        return this.scene.AddZombie<TState>(new Vector3(x, 0.0F, z));
    }

    private float PlayerHealth
    {
        // Player health reads 100 before any hit in these tests.
        get { return this.scene.modeController.getDamageHandler().CurrentHealth; }
    }

    [Fact]
    public void AttackingZombieReachesThePlayerAndHurtsHimByHalfInMissionOne()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 6.0F);
        // FAST makes the zombie chase at runningSpeed, as the next test shows.
        zombie.moveType = EnemyEnums.MoveType.FAST;
        this.scene.root.SetActive(true);
        Engine.Run(1.0F);
        // Starting 6 units away, the zombie has not landed a hit after one second.
        Assert.Equal(100.0F, this.PlayerHealth);
        Engine.Run(2.0F);
        Assert.True(Vector3.Distance(zombie.transform.position, this.scene.player.transform.position) <= zombie.EnemyAttackDistance);
        // In mission one a hit costs half the zombie's damage: with damage 20 the player is left
        // with 90.
        Assert.Equal(100.0F - zombie.damage / 2.0F, this.PlayerHealth);
    }

    [Fact]
    public void ZombieChasesAtItsMoveTypeSpeedAndDoesNothingWhileTheGameIsOverOrInStory()
    {
        EnemyController runner = this.Zombie<Attack>(0.0F, 10.0F);
        runner.moveType = EnemyEnums.MoveType.FAST;
        // The walker keeps its default move type, which chases at walkingSpeed with isWalk set.
        EnemyController walker = this.Zombie<Attack>(10.0F, 0.0F);
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        Assert.Equal(runner.runningSpeed, runner.Agent.speed);
        Assert.True(runner.GetComponent<Animator>().GetBool("isRun"));
        Assert.Equal(walker.walkingSpeed, walker.Agent.speed);
        Assert.True(walker.GetComponent<Animator>().GetBool("isWalk"));
        // Each flag alone stops the agent, because game over is cleared before story mode is set.
        GameManager.isGameOver = true;
        Engine.Run(0.5F);
        Assert.Equal(0.0F, runner.Agent.speed);
        GameManager.isGameOver = false;
        ModeController.isStoryModeActive = true;
        Engine.Run(0.5F);
        Assert.Equal(0.0F, runner.Agent.speed);
    }

    [Fact]
    public void SwingDamagesLaterEveryThirdHitSoundsAndTheBloodIndicatorTurns()
    {
        // Mission 2, so the swing deals full damage, unlike mission one.
        UserPrefs.currentMissionNo = 2;
        // 1.9 units away is already within reach, so the zombie swings without walking.
        EnemyController zombie = this.Zombie<Attack>(1.9F, 0.0F);
        this.scene.root.SetActive(true);
        Engine.Run(1.5F);
        Assert.Equal(100.0F, this.PlayerHealth);
        // The first hit lands between 1.5 s and 1.6 s.
        Engine.Run(0.1F);
        Assert.Equal(100.0F - zombie.damage, this.PlayerHealth);
        // The blood indicator is chosen by the zombie's hitIndicatorType and turned by where the
        // zombie stands: with the zombie on +x, its up axis points along -x.
        GameObject blood = this.scene.menuManager.bloodIndicators[zombie.hitIndicatorType];
        Assert.True(blood.activeSelf);
        Assert.Equal(new Vector3(-1.0F, 0.0F, 0.0F), blood.transform.rotation * Vector3.up);
        // The first hit is silent.
        Assert.Empty(this.scene.gameManager.GetComponent<AudioSource>().played);
        Engine.Run(2.0F);
        Assert.Equal(100.0F - 3.0F * zombie.damage, this.PlayerHealth);
        // By 3.6 s three hits have landed and one sound, clip 0 of the game manager, has played,
        // so a sound comes on every third hit.
        Assert.Equal(new[] { this.scene.gameManager.soundClips[0] }, this.scene.gameManager.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void DoubleVenomAttackDamagesTwiceAndShowsTheVenomIndicator()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 1.9F);
        zombie.isDoubleAttack = true;
        zombie.venomParticle = new GameObject("Venom");
        this.scene.root.SetActive(true);
        // By 2.1 s the player has lost one damage in total, and the venom indicator shows instead
        // of blood indicator 0.
        Engine.Run(2.1F);
        Assert.Equal(100.0F - zombie.damage, this.PlayerHealth);
        Assert.True(this.scene.menuManager.venomIndicator.activeSelf);
        Assert.False(this.scene.menuManager.bloodIndicators[0].activeSelf);
    }

    [Fact]
    public void SwingDamagesTheFirstColliderOnTheLineWithTheDamageMessage()
    {
        EnemyController attacker = this.Zombie<Attack>(0.0F, 1.8F);
        EnemyController blocker = this.Zombie<Idle>(0.0F, 0.65F);
        // The idle blocker is raised to y = 0.5 between the attacker at z = 1.8 and the player, so
        // the swing's line meets its collider first.
        blocker.transform.position = new Vector3(0.0F, 0.5F, 0.65F);
        this.scene.root.SetActive(true);
        Engine.Run(1.6F);
        Assert.Equal(100.0F, this.PlayerHealth);
        // The blocker starts at 100 health, so it is left with 100 - damage while the player is
        // untouched.
        Assert.Equal(100.0F - attacker.damage, blocker.health.health);
    }

    [Fact]
    public void UnseenZombieWithinFortyUnitsIsPutOnTheRadarOnce()
    {
        // Only a zombie that is not visible and lies within 40 units is put on the radar: near at
        // 30 qualifies, far at 50 is too far, and seen is visible.
        EnemyController near = this.Zombie<Attack>(0.0F, 30.0F);
        EnemyController far = this.Zombie<Attack>(0.0F, -50.0F);
        EnemyController seen = this.Zombie<Attack>(30.0F, 0.0F);
        seen.isVisible = true;
        this.scene.root.SetActive(true);
        Engine.Run(2.0F);
        // Two seconds of updates still leave one entry, so a zombie is added only once.
        Assert.Equal(new[] { near.gameObject }, this.scene.miniMission.radarNew.enemies);
    }

    [Fact]
    public void NormalHitHoldsTheZombieForASecond()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        zombie.moveType = EnemyEnums.MoveType.FAST;
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        Shoot(zombie, 10.0F);
        Engine.Run(0.5F);
        // Shot at 0.1 s, the zombie plays the hit by 0.6 s.
        Assert.True(zombie.AnimController.getHit());
        Engine.Run(0.8F);
        Assert.False(zombie.AnimController.getHit());
        // At 1.4 s the hit has ended but the agent still stands; by 1.7 s it runs again at
        // runningSpeed.
        Assert.Equal(0.0F, zombie.Agent.speed);
        Engine.Run(0.3F);
        Assert.Equal(zombie.runningSpeed, zombie.Agent.speed);
    }

    [Fact]
    public void RoarHitRoarsOnceAndMakesARunner()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        zombie.hitType = EnemyEnums.HitType.ROAR;
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        Shoot(zombie, 10.0F);
        // The first ROAR hit sets randomNumber to 2 and makes the zombie a RUNNER; the animator
        // receives the 2 within 0.5 s.
        Assert.Equal(2, zombie.randomNumber);
        Assert.Equal(EnemyEnums.MoveType.RUNNER, zombie.moveType);
        Engine.Run(0.5F);
        Assert.Equal(2, zombie.GetComponent<Animator>().GetInteger("randomNumber"));
        Shoot(zombie, 10.0F);
        // A second hit gives 1, so the roar comes only once.
        Assert.Equal(1, zombie.randomNumber);
    }

    [Fact]
    public void StepBackHitStepsBackLaterAndANewHitEndsTheEarlierStepBack()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        zombie.hitType = EnemyEnums.HitType.STEP_BACK;
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        Shoot(zombie, 10.0F);
        Engine.Run(1.7F);
        // The step back begins some time after the hit and is under way by 1.8 s.
        Assert.True(zombie.isMoveBack);
        Shoot(zombie, 10.0F);
        // A new shot clears isMoveBack at once.
        Assert.False(zombie.isMoveBack);
        Vector3 before = zombie.transform.position;
        Engine.Run(2.0F);
        // Over the next 2 s the zombie ends 0.4 units lower on z than where the second hit found
        // it.
        Assert.Equal(before - new Vector3(0.0F, 0.0F, 0.4F), zombie.transform.position);
    }

    [Fact]
    public void LegShotZombieFallsThenCrawls()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        // isLeg marks the coming shot as a leg shot.
        zombie.isLeg = true;
        Shoot(zombie, 10.0F);
        Engine.Run(0.5F);
        Assert.True(zombie.GetComponent<Animator>().GetBool("isLegShot"));
        // At 0.6 s the zombie falls and its agent stops.
        Assert.Equal(0.0F, zombie.Agent.speed);
        Engine.Run(0.85F);
        Assert.True(zombie.GetComponent<Animator>().GetBool("isCrawl"));
        Assert.Equal(EnemyEnums.MoveType.CRAWLER, zombie.moveType);
        // By 1.45 s it crawls as a CRAWLER at 0.4, and by 1.6 s its speed is 1.
        Assert.Equal(0.4F, zombie.Agent.speed);
        Engine.Run(0.15F);
        Assert.Equal(1.0F, zombie.Agent.speed);
    }

    [Fact]
    public void WanderingOrIdleZombieThatIsShotAttacks()
    {
        EnemyController wanderer = this.Zombie<MoveAround>(10.0F, 10.0F);
        wanderer.Destination = MissionScene.Part("Goal", this.scene.root, new Vector3(20.0F, 0.0F, 10.0F)).transform;
        EnemyController idle = this.Zombie<Idle>(-10.0F, 10.0F);
        this.scene.root.SetActive(true);
        Engine.Run(1.0F);
        Assert.Equal(EnemyEnums.States.WALK, wanderer.State);
        // The wanderer walks toward its goal at one unit per second: x goes from 10 to 11 in one
        // second.
        Assert.Equal(new Vector3(11.0F, 0.0F, 10.0F), wanderer.transform.position);
        Assert.Equal(EnemyEnums.States.IDLE, idle.State);
        Assert.True(idle.GetComponent<Animator>().GetBool("isIdle"));
        Shoot(wanderer, 10.0F);
        Shoot(idle, 10.0F);
        Engine.Run(0.1F);
        foreach (EnemyController zombie in new[] { wanderer, idle })
        {
            // A shot switches either zombie to ATTACK within 0.1 s, adding Attack and removing its
            // old state component.
            Assert.Equal(EnemyEnums.States.ATTACK, zombie.State);
            Assert.NotNull(zombie.GetComponent<Attack>());
            Assert.Null(zombie.GetComponent<MoveAround>());
            Assert.Null(zombie.GetComponent<Idle>());
        }
    }

    [Fact]
    public void ShotsTakeHealthUntilTheZombieDiesFallsAsARagdollAndIsCounted()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        Constants.isFiftryPercentDamagePowerUp = true;
        Shoot(zombie, 40.0F);
        // With the fifty percent power-up a 40 shot takes 60: 100 - 40 * 1.5 = 40 left.
        Assert.Equal(40.0F, zombie.health.health);
        Constants.isFiftryPercentDamagePowerUp = false;
        Engine.Run(0.1F);
        // Without the power-up the next 40 takes the last 40 health and kills.
        Shoot(zombie, 40.0F);
        Assert.Equal(EnemyEnums.States.DEAD, zombie.State);
        Assert.True(zombie.GetComponent<Animator>().GetBool("isDead"));
        // The dead zombie loses its collider and its body is hidden while the ragdoll is shown,
        // moving toward +z.
        Assert.False(zombie.GetComponent<CapsuleCollider>().enabled);
        Assert.True(zombie.ragdoll.activeSelf);
        Assert.False(zombie.Bones.activeSelf || zombie.Meshes[0].activeSelf);
        Assert.True(zombie.ragdoll.GetComponent<Rigidbody>().velocity.z > 0.0F);
        // The kill is counted once and the zombie leaves the wave and the radar, loses its tag,
        // plays its death sound and names itself "ZOMBIE" on the info panel.
        Assert.Equal(1, MissionManager.totalKills);
        Assert.Empty(this.scene.enemyWave.enemies);
        Assert.Empty(this.scene.miniMission.radarNew.enemies);
        Assert.Equal("Untagged", zombie.gameObject.tag);
        Assert.Contains(zombie.deathSound, zombie.soundSource.played);
        Assert.Equal("ZOMBIE", this.scene.menuManager.infoLabel.text);
        Assert.True(this.scene.menuManager.infoPanel.activeSelf);
        Engine.Run(7.0F);
        // Within 7 s the info panel closes and the BulletHit component is removed.
        Assert.False(this.scene.menuManager.infoPanel.activeSelf);
        Assert.Null(zombie.GetComponent<BulletHit>());
    }

    [Fact]
    public void ExploderLeavesTheRadarWithoutTheKillCount()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        zombie.enemyType = EnemyEnums.Type.EXPLODER;
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        // 100 damage is lethal from full health, yet an exploder is not counted and not put into
        // DEAD; it still loses its tag and leaves the radar.
        Shoot(zombie, 100.0F);
        Assert.Equal(0, MissionManager.totalKills);
        Assert.NotEqual(EnemyEnums.States.DEAD, zombie.State);
        Assert.Equal("Untagged", zombie.gameObject.tag);
        Assert.Empty(this.scene.miniMission.radarNew.enemies);
    }

    [Fact]
    public void LastBulletKillFreezesTheAnimatorUntilLastDeathPlaysIt()
    {
        EnemyController zombie = this.Zombie<Attack>(0.0F, 10.0F);
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        // In the last-bullet state a kill holds back its death.
        this.scene.gameManager.currentGameState = GameManager.GameState.LASTBULLETANIMATION;
        Shoot(zombie, 100.0F);
        Engine.Run(0.1F);
        Animator animator = zombie.GetComponent<Animator>();
        // The killed zombie's animator is frozen and no info panel shows.
        Assert.Equal(0.0F, animator.speed);
        Assert.False(this.scene.menuManager.infoPanel.activeSelf);
        // LastDeath plays the held death: isDead is set, animationSpeed is restored and the panel
        // shows.
        zombie.GetComponent<BulletHit>().LastDeath();
        Assert.True(animator.GetBool("isDead"));
        Assert.Equal(zombie.animationSpeed, animator.speed);
        Assert.True(this.scene.menuManager.infoPanel.activeSelf);
        // The death sound plays twice, once at the kill and once in LastDeath.
        Assert.Equal(2, zombie.soundSource.played.Count(clip => clip == zombie.deathSound));
        Engine.Run(6.0F);
        // The panel closes within 6 s.
        Assert.False(this.scene.menuManager.infoPanel.activeSelf);
    }

    [Fact]
    public void DeathStateTurnsTheAgentOffAndPlaysTheDeath()
    {
        EnemyController zombie = this.Zombie<Idle>(0.0F, 10.0F);
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        // Death is executed directly, with no shot: the agent turns off, isDead is set and the
        // death sound plays.
        zombie.gameObject.AddComponent<Death>().execute(zombie.gameObject);
        Assert.False(zombie.Agent.enabled);
        Assert.True(zombie.GetComponent<Animator>().GetBool("isDead"));
        Assert.Contains(zombie.deathSound, zombie.soundSource.played);
    }

    [Fact]
    public void BossShotsSetTheBarAndEachQuarterCallsAWaveAndRoarsAboveTwoHundred()
    {
        EnemyController boss = this.Zombie<Attack>(0.0F, 10.0F);
        boss.isBoss = true;
        boss.health.MAX_HEALTH = 1000.0F;
        // The boss starts with 1000 of 1000 health.
        boss.health.health = 1000.0F;
        boss.bossParticleEffect = MissionScene.Part("BossEffect", boss.gameObject, Vector3.zero);
        boss.bossParticleEffect.SetActive(false);
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        Shoot(boss, 300.0F);
        // 300 damage leaves 700, so the bar reads 700 / 1000 = 0.7; the first boss wave, the boss
        // particles and the glow effect turn on.
        Assert.Equal(0.7F, this.scene.menuManager.bossHealthBar.fillAmount, 3);
        Assert.True(this.scene.miniMission.bossWaves[0].activeSelf);
        Assert.True(boss.bossParticleEffect.activeSelf);
        Assert.True(this.scene.modeController.glowEffect.activeSelf);
        Engine.Run(0.5F);
        // Within 0.5 s the boss roars, randomNumber 2, and plays the hit.
        Assert.Equal(2, boss.GetComponent<Animator>().GetInteger("randomNumber"));
        Assert.True(boss.AnimController.getHit());
        Shoot(boss, 500.0F);
        // 500 more leaves 200, a bar of 0.2, and quaterlyHealth reads 500.
        Assert.Equal(0.2F, this.scene.menuManager.bossHealthBar.fillAmount, 3);
        Assert.Equal(500.0F, boss.quaterlyHealth);
    }

    [Fact]
    public void BossAnimationEventsThrowTheWeaponRoarStompAndShake()
    {
        EnemyController boss = this.Zombie<Attack>(0.0F, 10.0F);
        boss.isBoss = true;
        boss.bossWeapon = MissionScene.Part("Weapon", boss.gameObject, Vector3.zero);
        boss.weaponThrowPivotPoint = MissionScene.Part("Pivot", boss.gameObject, new Vector3(0.0F, 1.0F, 11.0F));
        boss.weaponThrowObject = new GameObject("Thrown");
        boss.weaponThrowObject.tag = "Weapon";
        // The thrown weapon is registered under "Thrown" so the throw can load it, and tagged
        // Weapon so the copy can be found.
        Resources.Add("Thrown", boss.weaponThrowObject);
        boss.roar = new AudioClip();
        boss.stepSound = new AudioClip();
        this.scene.root.SetActive(true);
        Engine.Run(0.1F);
        boss.SendMessage("throwBossWeapon", null, SendMessageOptions.DontRequireReceiver);
        // throwBossWeapon hides the hand weapon and makes a copy at the pivot facing along -z.
        Assert.False(boss.bossWeapon.activeSelf);
        Transform thrown = GameObject.FindGameObjectWithTag("Weapon").transform;
        Assert.Equal(boss.weaponThrowPivotPoint.transform.position, thrown.position);
        Assert.Equal(new Vector3(0.0F, 0.0F, -1.0F), thrown.forward);
        boss.SendMessage("ActiveWeapon", null, SendMessageOptions.DontRequireReceiver);
        // ActiveWeapon shows the hand weapon again.
        Assert.True(boss.bossWeapon.activeSelf);
        boss.SendMessage("playRoarSound", null, SendMessageOptions.DontRequireReceiver);
        boss.SendMessage("playStepSoundByEvent", null, SendMessageOptions.DontRequireReceiver);
        // The roar and step events play on the boss's own sound source, and the step also turns on
        // the stomp effect.
        Assert.Contains(boss.roar, boss.soundSource.played);
        Assert.Contains(boss.stepSound, boss.soundSource.played);
        Assert.True(this.scene.modeController.stompEffect.activeSelf);
        boss.SendMessage("sendWaveMessage", null, SendMessageOptions.DontRequireReceiver);
        // sendWaveMessage turns on the wave effect.
        Assert.True(this.scene.modeController.waveEffect.activeSelf);
    }
}
