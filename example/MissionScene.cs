/*
 * Builds a mission scene in code. Empty makes an inactive root that holds the player and the
 * managers, already wired to each other. AddZombie and AddDan hang the enemies and Dan under that
 * root, and Build adds the map and the menu and only then activates the root. The root stays
 * inactive until every part is in place, because EnemyWave.Awake gathers the zombies under it and
 * EnemyController.Start reads fields such as Destination once the root is active. Children come
 * from Part, and effects come from Effect, which leaves them inactive.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

// The host's part: one mission scene built from the scripts as a level holds them, under an
// inactive root that is then activated, as a scene loads.
public class MissionScene
{
    public GameObject root;
    public GameObject player;
    public ModeController modeController;
    public GameManager gameManager;
    public MenuManager menuManager;
    public MiniMission miniMission;
    public EnemyWave enemyWave;
    public DanCreater danCreater;
    /// <summary>
    /// Every zombie made by AddZombie, in order; its Count also numbers the next zombie's name, so
    /// the first one is Zombie0.
    /// </summary>
    public List<EnemyController> zombies = new List<EnemyController>();

    // The whole mission: player, managers, a wave of two zombies, Dan, the map and the menu.
    public static MissionScene Build()
    {
        MissionScene scene = Empty();
        // The Attack zombie stands 3.2 units from the player at the origin and the MoveAround one
        // stands 0.5, so Program's nearest-zombie shot hits the walker first.
        scene.AddZombie<Attack>(new Vector3(0.0F, 0.0F, 3.2F));
        // Destination is set before the root is activated, because MoveAround.execute reads it
        // when EnemyController.Start runs.
        scene.AddZombie<MoveAround>(new Vector3(0.0F, 0.0F, -0.5F)).Destination = Part("ZombieGoal", scene.root, new Vector3(0.0F, 0.0F, -0.8F)).transform;
        // Dan's creator spawns at the first point, and the four corners after it become
        // DanWavePoints.
        scene.AddDan(new Vector3(-10.0F, 0.0F, -10.0F), new Vector3(-10.0F, 0.0F, 15.0F), new Vector3(10.0F, 0.0F, 15.0F), new Vector3(10.0F, 0.0F, -10.0F));
        GameObject map = Part("Map", scene.root, Vector3.zero);
        MapStateController mapState = map.AddComponent<MapStateController>();
        mapState.isActiveStateInLevelNo = new bool[] { true, false, true, true, true, true, true, true, true, true };
        mapState.map = Part("MapView", map, Vector3.zero);
        GameObject menu = Part("MissionMenu", scene.root, Vector3.zero);
        ButtonNextLast buttons = menu.AddComponent<ButtonNextLast>();
        buttons.leftButton = Part("Left", menu, Vector3.zero);
        buttons.rightButton = Part("Right", menu, Vector3.zero);
        // Activation comes last, after both zombies are under EnemyWave, so its Awake lists both
        // of them.
        scene.root.SetActive(true);
        return scene;
    }

    // The player and the managers under the inactive root, with an empty wave.
    public static MissionScene Empty()
    {
        MissionScene scene = new MissionScene();
        scene.root = new GameObject("Mission");
        scene.root.SetActive(false);
        scene.player = Part("Player", scene.root, Vector3.zero);
        scene.player.AddComponent<CapsuleCollider>();
        scene.player.AddComponent<vp_DamageHandler>();
        GameObject mode = Part("ModeController", scene.root, Vector3.zero);
        scene.modeController = mode.AddComponent<ModeController>();
        scene.modeController.player = scene.player;
        scene.modeController.playerTarget = Part("PlayerTarget", scene.player, new Vector3(0.0F, 1.0F, 0.0F));
        scene.modeController.waveEffect = Effect("Wave", mode);
        scene.modeController.stompEffect = Effect("Stomp", mode);
        scene.modeController.glowEffect = Effect("Glow", mode);
        GameObject game = Part("GameManager", scene.root, Vector3.zero);
        game.AddComponent<AudioSource>();
        scene.gameManager = game.AddComponent<GameManager>();
        // The clips follow GameManager.SoundState: index 0 is for PLAYER_HIT and index 1 is for
        // GLASS_BREAKING_SOUND.
        scene.gameManager.soundClips = new AudioClip[] { new AudioClip { name = "PlayerHit" }, new AudioClip { name = "GlassBreaking" } };
        GameObject menu = Part("MenuManager", scene.root, Vector3.zero);
        scene.menuManager = menu.AddComponent<MenuManager>();
        // Indexed by an enemy's hitIndicatorType, so only types 0 and 1 have an indicator.
        scene.menuManager.bloodIndicators = new GameObject[] { Effect("Blood0", menu), Effect("Blood1", menu) };
        scene.menuManager.venomIndicator = Effect("Venom", menu);
        scene.menuManager.bossHealthBar = Part("BossBar", menu, Vector3.zero).AddComponent<UISprite>();
        scene.menuManager.infoPanel = Effect("Info", menu);
        scene.menuManager.infoLabel = scene.menuManager.infoPanel.AddComponent<UILabel>();
        GameObject mission = Part("MiniMission", scene.root, Vector3.zero);
        scene.miniMission = mission.AddComponent<MiniMission>();
        scene.miniMission.radarNew = mission.AddComponent<RadarNew>();
        // The radar list is made empty here, because RadarNew only adds to it and removes from it.
        scene.miniMission.radarNew.enemies = new List<GameObject>();
        scene.miniMission.bossWaves = new GameObject[] { Effect("BossWave", mission) };
        scene.enemyWave = Part("EnemyWave", scene.root, Vector3.zero).AddComponent<EnemyWave>();
        // Must exist before activation, because EnemyWave.Awake adds to this list without creating
        // it.
        scene.enemyWave.enemies = new List<GameObject>();
        scene.enemyWave.minimission = scene.miniMission;
        return scene;
    }

    // A zombie of the wave, with the parts that its scripts use; TState is how it begins.
    public EnemyController AddZombie<TState>(Vector3 position) where TState : EnemyState, new()
    {
        // Parented to the wave object so that EnemyWave.Awake finds the zombie among its children.
        GameObject zombie = Part("Zombie" + this.zombies.Count, this.enemyWave.gameObject, position);
        zombie.tag = "Zombie";
        zombie.AddComponent<CapsuleCollider>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<CharacterAnimationController>();
        EnemyController enemy = zombie.AddComponent<EnemyController>();
        enemy.soundSource = zombie.AddComponent<AudioSource>();
        enemy.hitSound = new AudioClip { name = "Hit" };
        enemy.attackSound = new AudioClip { name = "Attack" };
        enemy.moanSound = new AudioClip { name = "Moan" };
        enemy.deathSound = new AudioClip { name = "Death" };
        // Part sets world positions, so the point lies one unit above the zombie.
        enemy.enemyRaycastPoint = Part("RaycastPoint", zombie, position + new Vector3(0.0F, 1.0F, 0.0F));
        enemy.ragdoll = Effect("Ragdoll", zombie);
        enemy.ragdoll.AddComponent<Rigidbody>();
        enemy.Bones = Part("Bones", zombie, position);
        enemy.Meshes = new GameObject[] { Part("Mesh", zombie, position) };
        MaterialController materials = zombie.AddComponent<MaterialController>();
        // The live mesh and the ragdoll each get their own renderer for MaterialController.
        materials.meshRendrer = enemy.Meshes[0].AddComponent<SkinnedMeshRenderer>();
        materials.meshRendrerRagdoll = enemy.ragdoll.AddComponent<SkinnedMeshRenderer>();
        materials.zombieMaterials = new Material[] { new Material { name = "Skin0" }, new Material { name = "Skin1" } };
        // Added last, once every part it may use is present; EnemyController.Start runs the first
        // EnemyState it finds, so each zombie gets exactly one.
        zombie.AddComponent<TState>();
        this.zombies.Add(enemy);
        return enemy;
    }

    // The DAN prefab in Resources, and its creator at spawn with a DanWavePoint at each point.
    public DanCreater AddDan(Vector3 spawn, params Vector3[] wavePoints)
    {
        GameObject dan = Part("DAN", this.root, Vector3.zero);
        dan.tag = "DAN";
        dan.AddComponent<Animator>();
        dan.AddComponent<NavMeshAgent>();
        dan.AddComponent<BehaviorTree>();
        dan.AddComponent<StaminaController>();
        dan.AddComponent<DanController>();
        Resources.Add("DAN", dan);
        GameObject creater = Part("DanCreater", this.root, spawn);
        creater.AddComponent<MeshRenderer>();
        this.danCreater = creater.AddComponent<DanCreater>();
        // Starts empty; the wave points made below only get a reference back to this creator.
        this.danCreater.destinationPosList = new List<GameObject>();
        foreach (Vector3 point in wavePoints)
        {
            GameObject wavePoint = Part("DanWavePoint", this.root, point);
            wavePoint.AddComponent<MeshRenderer>();
            // Each point is a child of the root, not of the creator, and knows its creator through
            // danCeater.
            wavePoint.AddComponent<DanWavePoint>().danCeater = this.danCreater;
        }
        return this.danCreater;
    }

    /// <summary>
    /// Makes a named child of parent at a world position: the position is set before the parent,
    /// and Unity keeps an object's world position when it is reparented.
    /// </summary>
    public static GameObject Part(string name, GameObject parent, Vector3 position)
    {
        GameObject part = new GameObject(name);
        part.transform.position = position;
        part.transform.parent = parent.transform;
        return part;
    }

    // An inactive child, shown when the game plays it.
    private static GameObject Effect(string name, GameObject parent)
    {
        // Starts at the parent's world position and inactive, so nothing it holds runs until the
        // game activates it.
        GameObject effect = Part(name, parent, parent.transform.position);
        effect.SetActive(false);
        return effect;
    }
}
