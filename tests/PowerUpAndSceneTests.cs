/*
 * Exercises the power-up buttons, breakable glass, the mission menu arrows and map, and zombie
 * materials inside a mission scene built by MissionScene. Each test adds its parts under the scene
 * root while the root is inactive, then activates the root and advances time with Engine.Run, so
 * start-up code runs before anything is checked. A power-up starts when its button object becomes
 * active, so a test sets the matching availability flag in the player data first and then
 * activates the button. The GameTest constructor resets the static flags that the power-ups change
 * before each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpAndSceneTests : GameTest
{
    private readonly MissionScene scene;

    public PowerUpAndSceneTests()
    {
        this.scene = MissionScene.Empty();
        // Dan is built from these three points; StartDan later finds him by the "DAN" tag.
        this.scene.AddDan(new Vector3(20.0F, 0.0F, -10.0F), new Vector3(20.0F, 0.0F, 0.0F), new Vector3(35.0F, 0.0F, 0.0F));
    }

    // An inactive power-up of the mission, as the power-up button finds it.
    private CountDownScript PowerUp(Constants.POWER_UPS_ENUM power, bool instant)
    {
        GameObject button = MissionScene.Part(power.ToString(), this.scene.root, Vector3.zero);
        // The button stays inactive here so that a later SetActive(true) is what starts the
        // power-up.
        button.SetActive(false);
        CountDownScript countDown = button.AddComponent<CountDownScript>();
        countDown.progressSpirte = button.AddComponent<UISprite>();
        countDown.powerName = power;
        countDown.isInstantPower = instant;
        // The effect object is registered under power + "Effect", e.g. "SLOW_MOEffect", so loading
        // by that name finds it, and it is tagged Effect so tests can find its copies.
        countDown.powerPrefab = new GameObject(power + "Effect");
        countDown.powerPrefab.tag = "Effect";
        Resources.Add(power + "Effect", countDown.powerPrefab);
        return countDown;
    }

    private DanController StartDan()
    {
        this.scene.root.SetActive(true);
        // One 0.02 s frame runs the start-up code before Dan is looked up and started.
        Engine.Run(0.02F);
        DanController dan = GameObject.FindGameObjectWithTag("DAN").GetComponent<DanController>();
        dan.startDan();
        return dan;
    }

    [Fact]
    public void SlowMotionSlowsDanAndZombiesForTenSeconds()
    {
        EnemyController zombie = this.scene.AddZombie<Attack>(new Vector3(0.0F, 0.0F, 30.0F));
        CountDownScript slowMo = this.PowerUp(Constants.POWER_UPS_ENUM.SLOW_MO, false);
        DanController dan = this.StartDan();
        PlayerDataController.Instance.playerData.isSlomoAvailable = true;
        slowMo.gameObject.SetActive(true);
        // Slow motion sets the flag and scales Dan's and the zombie's animators and the zombie's
        // walking speed to 0.2.
        Assert.True(UserPrefs.slowMoUse);
        Assert.Equal(0.2F, dan.danAnimator.speed, 4);
        Assert.Equal(0.2F, zombie.GetComponent<Animator>().speed, 4);
        Assert.Equal(0.2F, zombie.walkingSpeed, 4);
        Engine.Run(2.5F);
        // The bar drains over ten seconds: after 2.5 s the fill is 1 - 2.5 / 10 = 0.75.
        Assert.Equal(0.75F, slowMo.progressSpirte.fillAmount, 2);
        // 7.6 s more makes 10.1 s in all, just past the end, when the speeds return to 1, the flag
        // and the availability clear, and the button hides with a full bar.
        Engine.Run(7.6F);
        Assert.False(UserPrefs.slowMoUse);
        Assert.False(PlayerDataController.Instance.playerData.isSlomoAvailable);
        Assert.False(slowMo.gameObject.activeSelf);
        Assert.Equal(1.0F, slowMo.progressSpirte.fillAmount);
        Assert.Equal(1.0F, dan.danAnimator.speed);
        Assert.Equal(1.0F, zombie.walkingSpeed, 4);
    }

    [Fact]
    public void InstantShockWaveAndHealthMakeTheirEffectsAgainEachTime()
    {
        CountDownScript shockWave = this.PowerUp(Constants.POWER_UPS_ENUM.SHOCK_WAVE, true);
        CountDownScript health = this.PowerUp(Constants.POWER_UPS_ENUM.HEALTH_30, true);
        DanController dan = this.StartDan();
        PlayerDataController.Instance.playerData.isShockWavAvailable = true;
        // An instant power-up fires at once: its button deactivates itself and clears the
        // availability flag, yet activating it again still makes a second effect.
        shockWave.gameObject.SetActive(true);
        Assert.False(shockWave.gameObject.activeSelf);
        Assert.False(PlayerDataController.Instance.playerData.isShockWavAvailable);
        shockWave.gameObject.SetActive(true);
        health.gameObject.SetActive(true);
        GameObject[] effects = GameObject.FindGameObjectsWithTag("Effect");
        // Effects appear in the order of use, and the first shock wave is placed at Dan's
        // position.
        Assert.Equal(new[] { "SHOCK_WAVEEffect", "SHOCK_WAVEEffect", "HEALTH_30Effect" }, effects.Select(effect => effect.name));
        Assert.Equal(dan.transform.position, effects[0].transform.position);
    }

    [Fact]
    public void FiftyPercentDamageLastsUntilTheBarIsEmptyAndAppliesAgainOnTheNextUse()
    {
        CountDownScript damage = this.PowerUp(Constants.POWER_UPS_ENUM.DAMAGE_50, false);
        this.StartDan();
        PlayerDataController.Instance.playerData.is50DamageAvailable = true;
        damage.gameObject.SetActive(true);
        // After 9.9 s the bonus still holds and at 10.1 s it is gone, so it ends with the
        // ten-second bar.
        Engine.Run(9.9F);
        Assert.True(Constants.isFiftryPercentDamagePowerUp);
        Engine.Run(0.2F);
        Assert.False(Constants.isFiftryPercentDamagePowerUp);
        Assert.False(PlayerDataController.Instance.playerData.is50DamageAvailable);
        // Reactivating turns the bonus on again even though the availability flag was cleared.
        damage.gameObject.SetActive(true);
        Assert.True(Constants.isFiftryPercentDamagePowerUp);
    }

    private static GameObject[] Pieces()
    {
        // Broken pieces are told apart from other untagged objects by the "Triangle" name prefix.
        return GameObject.FindGameObjectsWithTag("Untagged").Where(go => go.name.StartsWith("Triangle")).ToArray();
    }

    // A pane whose mesh has 32 triangles (96 indices).
    private GameObject Pane()
    {
        GameObject pane = MissionScene.Part("Glass", this.scene.root, new Vector3(0.0F, 1.0F, 5.0F));
        Mesh mesh = new Mesh();
        // Vertex i sits at x = i and the indices run 0 to 95 in order, so a piece's first vertex
        // shows the index it started at.
        mesh.vertices = Enumerable.Range(0, 96).Select(i => new Vector3(i, 0.0F, 0.0F)).ToArray();
        mesh.normals = new Vector3[96];
        mesh.uv = new Vector2[96];
        mesh.triangles = Enumerable.Range(0, 96).ToArray();
        pane.AddComponent<MeshFilter>().mesh = mesh;
        pane.AddComponent<MeshRenderer>().material = new Material();
        pane.AddComponent<BrakeMesh>();
        return pane;
    }

    [Fact]
    public void BulletBreaksTheGlassOnceIntoFallingPieces()
    {
        GameObject pane = this.Pane();
        GameObject forced = this.Pane();
        this.scene.root.SetActive(true);
        Engine.Run(0.02F);
        Collision collision = new Collision { gameObject = new GameObject("Bullet") };
        collision.gameObject.tag = "Bullet";
        // timeScale is lowered so the test can see the break put it back to 1.
        Time.timeScale = 0.5F;
        pane.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
        // The second hit on the same pane must not break it again.
        pane.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
        // 4 pieces from 96 indices is 24 indices, 8 triangles, each; the second piece starts at
        // index 24, hence its first vertex (24, 0, 0).
        Assert.Equal(4, Pieces().Length);
        Assert.Equal(new Vector3(24.0F, 0.0F, 0.0F), Pieces()[1].GetComponent<MeshFilter>().mesh.vertices[0]);
        Assert.NotNull(Pieces()[0].GetComponent<Rigidbody>());
        Assert.False(pane.GetComponent<Renderer>().enabled);
        Assert.Single(this.scene.gameManager.GetComponent<AudioSource>().played);
        // A forced break adds 4 more pieces but plays no second sound.
        forced.GetComponent<BrakeMesh>().brakeMeshByForce();
        Assert.Equal(8, Pieces().Length);
        Assert.Single(this.scene.gameManager.GetComponent<AudioSource>().played);
        Engine.Run(0.9F);
        Assert.Equal(1.0F, Time.timeScale);
        // A destroyed Unity object converts to false, so this checks the pane is destroyed within
        // 0.9 s.
        Assert.False(pane);
        Engine.Run(4.0F);
        // The pieces are removed within the next 4 s.
        Assert.Empty(Pieces());
    }

    [Fact]
    public void MenuArrowsHideAtTheFirstAndLastMissionAndTheMapShowsByMission()
    {
        GameObject menu = MissionScene.Part("Menu", this.scene.root, Vector3.zero);
        ButtonNextLast buttons = menu.AddComponent<ButtonNextLast>();
        buttons.leftButton = MissionScene.Part("Left", menu, Vector3.zero);
        buttons.rightButton = MissionScene.Part("Right", menu, Vector3.zero);
        MapStateController map = menu.AddComponent<MapStateController>();
        // The entry at mission - 1 decides the map: mission 2 reads false and hides it, mission 1
        // reads true and shows it.
        map.isActiveStateInLevelNo = new bool[] { true, false };
        map.map = MissionScene.Part("Map", menu, Vector3.zero);
        UserPrefs.currentMissionNo = 2;
        this.scene.root.SetActive(true);
        Assert.False(map.map.activeSelf);
        // The left arrow hides at mission 1 and the right arrow at mission 10; a frame runs after
        // each change so the arrows update.
        foreach (int mission in new[] { 1, 5, 10 })
        {
            UserPrefs.currentMissionNo = mission;
            Engine.Run(0.02F);
            Assert.Equal(mission > 1, buttons.leftButton.activeSelf);
            Assert.Equal(mission < 10, buttons.rightButton.activeSelf);
        }
        GameObject other = MissionScene.Part("OtherMap", this.scene.root, Vector3.zero);
        other.SetActive(false);
        MapStateController shown = other.AddComponent<MapStateController>();
        shown.isActiveStateInLevelNo = map.isActiveStateInLevelNo;
        shown.map = MissionScene.Part("Map", other, Vector3.zero);
        // The mission number is set before the second map is activated, because the map reads it
        // on activation, here index 0.
        UserPrefs.currentMissionNo = 1;
        other.SetActive(true);
        Assert.True(shown.map.activeSelf);
    }

    [Fact]
    public void EachNewZombieTakesTheNextMaterial()
    {
        // Three zombies one unit apart, so they are created in a known order.
        EnemyController[] zombies = Enumerable.Range(0, 3).Select(i => this.scene.AddZombie<Idle>(new Vector3(i, 0.0F, 20.0F))).ToArray();
        this.scene.root.SetActive(true);
        Engine.Run(0.02F);
        string[] names = zombies.Select(z => z.GetComponent<MaterialController>().meshRendrer.material.name).ToArray();
        // Consecutive zombies get different materials and the third repeats the first, and each
        // ragdoll shares its body's material.
        Assert.NotEqual(names[0], names[1]);
        Assert.Equal(names[0], names[2]);
        Assert.All(zombies, z => Assert.Equal(z.GetComponent<MaterialController>().meshRendrer.material, z.GetComponent<MaterialController>().meshRendrerRagdoll.material));
    }
}
