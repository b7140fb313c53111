/*
 * Each test builds an empty mission with MissionScene, adds Dan through a creater object and three
 * waypoints, activates the scene root and plays one frame before it fetches the DanController on
 * the object tagged DAN. The tests then advance the clock with Engine.Run, which plays whole
 * frames of 0.02 s. They check Dan's animator flags, the NavMeshAgent speed and the BehaviorTree
 * variables read through Variable. Some tests set the static UserPrefs.slowMoUse or
 * UserPrefs.currentMissionNo, which outlive the test that sets them.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class DanTests : GameTest
{
    private MissionScene scene;

    // A mission with Dan spawned at (20, 0, -10) and three waypoints, after its first frame.
    private DanController SpawnDan()
    {
        this.scene = MissionScene.Empty();
        this.scene.AddDan(new Vector3(20.0F, 0.0F, -10.0F), new Vector3(20.0F, 0.0F, 0.0F), new Vector3(20.0F, 0.0F, 15.0F), new Vector3(35.0F, 0.0F, 0.0F));
        // A 90 degree turn about up maps forward (0, 0, 1) to (1, 0, 0), so the forward check in
        // the first test compares a direction that differs from the default.
        this.scene.danCreater.transform.rotation = Quaternion.AngleAxis(90.0F, Vector3.up);
        this.scene.root.SetActive(true);
        // Run(0.02F) is exactly one frame, in which pending Start calls run; the tag lookup after
        // it expects that frame to have produced the DAN object.
        Engine.Run(0.02F);
        return GameObject.FindGameObjectWithTag("DAN").GetComponent<DanController>();
    }

    private static object Variable(DanController dan, string name)
    {
        return dan.GetComponent<BehaviorTree>().GetVariable(name);
    }

    [Fact]
    public void CreaterHidesItsMarkerAndSpawnsDanThereWithItsWaypoints()
    {
        DanController dan = this.SpawnDan();
        Assert.False(this.scene.danCreater.GetComponent<Renderer>().enabled);
        // Assert.Equal on Vector3 goes through Equals and the stub's ==, so positions match when
        // they are less than 0.001 apart.
        Assert.Equal(new Vector3(20.0F, 0.0F, -10.0F), dan.transform.position);
        Assert.Equal(this.scene.danCreater.transform.forward, dan.transform.forward);
        Assert.Same(this.scene.danCreater.destinationPosList, dan.destinationPosList);
        Assert.Equal(3, dan.destinationPosList.Count);
        Assert.All(dan.destinationPosList, point => Assert.False(point.GetComponent<Renderer>().enabled));
    }

    [Fact]
    public void DanRunsUntilStaminaIsSpentThenWalksUntilItIsFullAgain()
    {
        DanController dan = this.SpawnDan();
        // With a stamina of 2, Run(1.9F) plays 95 frames and Dan must still be running; 10 more
        // frames, to 2.1 s, must have switched him to walking.
        dan.GetComponent<StaminaController>().maxStamina = 2.0F;
        dan.startDan();
        Assert.True(dan.danAnimator.GetBool("isRun"));
        Assert.Equal(dan.runSpeed, Variable(dan, "WalkSpeed"));
        Engine.Run(1.9F);
        Assert.True(dan.danAnimator.GetBool("isRun"));
        Engine.Run(0.2F);
        Assert.True(dan.danAnimator.GetBool("isWalk"));
        Assert.False(dan.danAnimator.GetBool("isRun"));
        Assert.Equal(dan.walkSpeed, dan.Agent.speed);
        // 100 more frames of walking are expected to refill the stamina and bring back running at
        // runSpeed.
        Engine.Run(2.0F);
        Assert.True(dan.danAnimator.GetBool("isRun"));
        Assert.Equal(dan.runSpeed, dan.Agent.speed);
        // The checks expect slow motion to cut the agent speed in steps: 0.5 after 50 frames, then
        // 0.1 after another 100.
        UserPrefs.slowMoUse = true;
        Engine.Run(1.0F);
        Assert.Equal(0.5F, dan.Agent.speed);
        Engine.Run(2.0F);
        Assert.Equal(0.1F, dan.Agent.speed);
    }

    [Fact]
    public void NewTargetIsAnotherWaypointWithNoZombieOnTheWay()
    {
        DanController dan = this.SpawnDan();
        GameObject zombie = new GameObject("Zombie");
        zombie.tag = "Zombie";
        // The zombie at z = 8, with the default collider radius of 0.5, lies on the line from the
        // first waypoint (20, 0, 0) to the second (20, 0, 15) but far from the line to the third
        // (35, 0, 0), so from the first waypoint only the third is clear.
        zombie.transform.position = new Vector3(20.0F, 0.0F, 8.0F);
        zombie.AddComponent<CapsuleCollider>();
        GameObject first = dan.destinationPosList[0];
        dan.startDan();
        // Twenty picks in a row: each must differ from the target before it, and any pick made
        // while the target is the first waypoint must be the third.
        for (int i = 0; i < 20; i++)
        {
            GameObject before = (GameObject)Variable(dan, "Target");
            dan.setTargetobjects();
            GameObject after = (GameObject)Variable(dan, "Target");
            Assert.NotSame(before, after);
            if (before == first)
            {
                Assert.Same(dan.destinationPosList[2], after);
            }
        }
        Assert.Equal(false, Variable(dan, "enableCheck"));
        // The check flag is expected to be off right after the picks and back on after 150 frames.
        Engine.Run(3.0F);
        Assert.Equal(true, Variable(dan, "enableCheck"));
        dan.setTargetobjects();
        Assert.Equal(dan.runSpeed, dan.Agent.speed);
        // The stub agent moves straight at its target at its speed, so 200 frames at runSpeed are
        // expected to bring Dan onto the target within 0.001.
        Engine.Run(4.0F);
        Assert.Equal(((GameObject)Variable(dan, "Target")).transform.position, dan.transform.position);
    }

    [Fact]
    public void HitSlowsDanForAMomentAndKeepsTheSlowMotionSpeed()
    {
        DanController dan = this.SpawnDan();
        dan.startDan();
        dan.animateHit();
        Assert.True(dan.danAnimator.GetBool("isHit"));
        Assert.Equal(0.01F, dan.Agent.speed);
        // The hit must hold the speed at 0.01 through 75 frames and release it to runSpeed by 85
        // frames.
        Engine.Run(1.5F);
        Assert.Equal(0.01F, dan.Agent.speed);
        Engine.Run(0.2F);
        Assert.Equal(dan.runSpeed, dan.Agent.speed);
        UserPrefs.slowMoUse = true;
        dan.slowMotion();
        dan.animateHit();
        // After a hit in slow motion, the animator speed must be 0.2 to four decimal places and
        // running must resume.
        Engine.Run(1.61F);
        Assert.Equal(0.2F, dan.danAnimator.speed, 4);
        Assert.True(dan.danAnimator.GetBool("isRun"));
    }

    [Fact]
    public void DeadDanStaysStillUntilRevived()
    {
        DanController dan = this.SpawnDan();
        dan.startDan();
        dan.animateHit();
        dan.animateDeath();
        // Death after a hit must keep the speed at 0 through 100 frames, past the point where a
        // hit alone would have let Dan run again.
        Engine.Run(2.0F);
        Assert.True(dan.danAnimator.GetBool("isDead"));
        Assert.Equal(0.0F, dan.Agent.speed);
        dan.Revive();
        Assert.True(dan.hasRevived);
        Assert.True(dan.danAnimator.GetBool("isRun"));
        Assert.Equal(dan.runSpeed, dan.Agent.speed);
    }

    [Fact]
    public void DanPassesDamageToThePlayerFromMissionTwo()
    {
        DanController dan = this.SpawnDan();
        vp_DamageHandler player = this.scene.modeController.getDamageHandler();
        // The first hit is expected to leave the player at 100; only with currentMissionNo set to
        // 2 do the 10 points reach the player's health.
        dan.doDamage(10.0F);
        Assert.Equal(100.0F, player.CurrentHealth);
        UserPrefs.currentMissionNo = 2;
        dan.doDamage(10.0F);
        Assert.Equal(90.0F, player.CurrentHealth);
    }
}
