/*
 * Runs one mission. It builds the scene and starts Dan, then for twenty seconds advances the
 * engine in tenths and retargets Dan whenever he reaches his target. Once a second it shoots the
 * nearest living zombie for 15 and prints the state.
 */
using System;
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;

// The start: one mission on the engine stand-in, a line a second.
public static class Program
{
    public static void Main()
    {
        MissionScene scene = MissionScene.Build();
        Engine.Run(0.02F);
        DanController dan = GameObject.FindGameObjectWithTag("DAN").GetComponent<DanController>();
        dan.startDan();
        vp_DamageHandler playerHealth = scene.modeController.getDamageHandler();
        for (int second = 1; second <= 20; second++)
        {
            for (int step = 0; step < 10; step++)
            {
                // Ten steps of 0.1 make up the one second that each printed line covers.
                Engine.Run(0.1F);
                // The behaviour tree's part: a new target once Dan reaches his.
                GameObject target = (GameObject)dan.GetComponent<BehaviorTree>().GetVariable("Target");
                // Within 0.1 units counts as arrived; the target is the GameObject stored as the
                // tree's Target variable.
                if (Vector3.Distance(dan.transform.position, target.transform.position) < 0.1F)
                {
                    dan.setTargetobjects();
                }
            }
            // The player's gun: a shot at the nearest living zombie.
            EnemyController aim = scene.zombies.Where(z => !z.isDead).OrderBy(z => Vector3.Distance(z.transform.position, scene.player.transform.position)).FirstOrDefault();
            if (aim != null)
            {
                // SendMessage on the zombie's object reaches EnemyController.Damage(15); in the
                // first second that is the MoveAround zombie, 0.5 from the player against 3.2.
                aim.GetComponent<CapsuleCollider>().SendMessage("Damage", 15.0F, SendMessageOptions.DontRequireReceiver);
            }
            Animator danAnimator = dan.GetComponent<Animator>();
            Console.WriteLine("t={0,3:F0}s  player health {1,5:F1}  Dan at {2} {3}  zombies: {4}  radar {5}  kills {6}",
                Time.time, playerHealth.CurrentHealth, dan.transform.position, danAnimator.GetBool("isRun") ? "running" : "walking",
                string.Join(", ", scene.zombies.Select(z => z.State)), scene.miniMission.radarNew.enemies.Count, MissionManager.totalKills);
        }
    }
}
