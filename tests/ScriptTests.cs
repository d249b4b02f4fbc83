/*
 * Builds small scenes by hand, steps them with EngineLoop.RunFrame, and checks what the scripts
 * leave behind: Enemy health and goster, the ScoreManager total, clones found by name, transforms,
 * animation clip names and the quit flag. The constructor resets every static the stubs share, so
 * no test sees another's objects, input or stored ints. Make places a tagged box on the z axis,
 * Run steps frames, and Round builds a BasicAmmoRayCast with a hit prefab. Input and PlayerPrefs
 * are set before the first frame, so scripts see them from their first update.
 */
using ControlFreak2;
using UnityEngine;
using Xunit;

// The scene is static, so the tests stay in one class (run one at a time), each from an empty scene.
public class ScriptTests
{
    public ScriptTests()
    {
        // This also forgets touching pairs, so an overlap left from an earlier test cannot turn a
        // first contact into OnTriggerStay.
        EngineLoop.Clear();
        CF2Input.heldButtons.Clear();
        CF2Input.heldKeys.Clear();
        PlayerPrefs.DeleteAll();
        Application.quitRequested = false;
    }

    /// <summary>
    /// Solid by default, so raycasts can hit it, and a contact is reported only when the other box
    /// is a trigger.
    /// </summary>
    static GameObject Make(string tag, float z, bool trigger = false)
    {
        var made = new GameObject(tag) { tag = tag };
        made.transform.position = new Vector3(0f, 0f, z);
        made.AddComponent<Collider>().isTrigger = trigger;
        return made;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) EngineLoop.RunFrame();
    }

    static BasicAmmoRayCast Round()
    {
        // Placed at the origin with no rotation, so it faces +z toward the boxes Make puts on that
        // axis.
        var round = new GameObject().AddComponent<BasicAmmoRayCast>();
        round._hitPrefab = new GameObject("Hit");
        return round;
    }

    [Fact]
    public void MuzzleWearsAnEnemyDownThenDestroysItForScoreAndAnExplosion()
    {
        var manager = new GameObject("GameManager").AddComponent<ScoreManager>();
        new GameObject().AddComponent<muzzleHit>();
        var enemy = Make("Enemy", 10f).AddComponent<Enemy>();
        enemy.can = 20;
        CF2Input.heldButtons.Add("Fire1");
        Run(1);
        // With can 20, one frame of fire takes it to 0 but the enemy survives; the next frame
        // removes it.
        Assert.Equal((1, 0), (enemy.goster, enemy.can));
        Assert.NotNull(GameObject.Find("Enemy"));
        Run(1);
        Assert.Null(GameObject.Find("Enemy"));
        // Only a range is checked, so the exact gain is left open.
        Assert.InRange(manager.score, 1f, 900f);
        // The explosion clone appears where the enemy stood, at z 10.
        Assert.Equal(10f, GameObject.Find("Explosion 2(Clone)").transform.position.z);
    }

    [Theory]
    [InlineData(false, 10f, "Enemy")]
    [InlineData(true, 51f, "Enemy")]
    [InlineData(true, 10f, "Wall")]
    public void MuzzleSparesEnemiesWithFireUpBeyond50OrUnderOtherTags(bool fire, float z, string tag)
    {
        new GameObject().AddComponent<muzzleHit>();
        var enemy = Make(tag, z).AddComponent<Enemy>();
        if (fire) CF2Input.heldButtons.Add("Fire1");
        Run(1);
        Assert.Equal((0, 100), (enemy.goster, enemy.can));
    }

    [Fact]
    public void RoundHitsItsFirstEnemyOnlyWithAnEffectTurnedToTheSurfaceAndHandsItOn()
    {
        var round = Round();
        var enemy = Make("Enemy", 10f).AddComponent<Enemy>();
        Run(2);
        // Two frames still give a single 20-point hit.
        Assert.Equal((1, 80), (enemy.goster, enemy.can));
        var effect = GameObject.Find("Hit(Clone)").transform;
        // The ray from z 0 meets the unit box centred at z 10 at its near face, 10 - 0.5 = 9.5,
        // where the normal is (0, 0, -1), so the effect faces -z.
        Assert.Equal(9.5f, effect.position.z);
        Assert.Equal(-1f, effect.TransformDirection(Vector3.forward).z, 3);
        Assert.Same(enemy.gameObject, round.damagedTarget);
    }

    [Fact]
    public void RoundDestroysAnEnemyOutOfHealthForScoreAndAnExplosion()
    {
        var manager = new GameObject("GameManager").AddComponent<ScoreManager>();
        Round();
        // Health is already 0, so one frame is enough for the enemy to be destroyed.
        Make("Enemy", 10f).AddComponent<Enemy>().can = 0;
        Run(1);
        Assert.Null(GameObject.Find("Enemy"));
        Assert.InRange(manager.score, 1f, 900f);
        Assert.NotNull(GameObject.Find("Explosion 2(Clone)"));
    }

    [Theory]
    [InlineData(false, 10f)]
    [InlineData(true, 51f)]
    public void RoundCastsNothingWithoutHitPrefabOrBeyond50(bool prefab, float z)
    {
        var round = Round();
        if (!prefab) round._hitPrefab = null;
        var enemy = Make("Enemy", z).AddComponent<Enemy>();
        Run(1);
        Assert.Equal(100, enemy.can);
    }

    [Fact]
    public void ZombieFallsToTheGroundRunsAtThePlayerAndIdlesWhileTouching()
    {
        var ground = Make("Ground", 0f);
        // The ground's centre is at y -1 with a height of 1, so its top is at -0.5; Move snaps the
        // 1-high zombie to -0.5 + 0.5 = 0.
        ground.transform.position = new Vector3(0f, -1f, 0f);
        ground.GetComponent<Collider>().size = new Vector3(100f, 1f, 100f);
        Make("Player", 2f, true).transform.position = new Vector3(6f, 0f, 2f);
        var zombie = new GameObject();
        zombie.transform.position = new Vector3(0f, 3f, 10f);
        var animation = zombie.AddComponent<Animation>();
        zombie.AddComponent<Enemy1>();
        Assert.NotNull(zombie.GetComponent<DamageManager>());
        Run(40);
        Assert.True(zombie.GetComponent<CharacterController>().isGrounded);
        Assert.Equal(0f, zombie.transform.position.y, 2);
        Assert.InRange(zombie.transform.position.z, 5f, 9f);
        Assert.Equal("Run", animation.current);
        // From (0, y, 10) to the player at (6, y, 2) the flat direction is (6, -8), with length
        // 10, so the facing's x is 0.6.
        Assert.InRange(zombie.transform.TransformDirection(Vector3.forward).x, 0.5f, 0.7f);
        Run(200);
        Assert.InRange(zombie.transform.position.z, 1f, 3f);
        // Near the player at z 2 its solid box overlaps the player's trigger, and the script is
        // expected to idle while touching.
        Assert.Equal("Idle", animation.current);
    }

    [Theory]
    [InlineData("Bullet", 10000f)]
    [InlineData("Wall", 0f)]
    public void ZombieStruckByABulletScoresOncePerContact(string tag, float gain)
    {
        var manager = new GameObject("GameManager").AddComponent<ScoreManager>();
        Make("Zombie", 0f).AddComponent<ZombiHit>();
        // Both boxes sit at the same spot, so frame 1 sends OnTriggerEnter and frame 2
        // OnTriggerStay; a single 10000 shows only the first contact scores.
        Make(tag, 0f, true);
        Run(2);
        Assert.Equal(gain, manager.score);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EscapeQuits(bool held)
    {
        new GameObject().AddComponent<cikis>();
        if (held) CF2Input.heldKeys.Add(KeyCode.Escape);
        Run(1);
        Assert.Equal(held, Application.quitRequested);
    }

    [Fact]
    public void RotateTurnsHalfRoundOnlyOnce()
    {
        var turned = new GameObject().AddComponent<rotate>();
        Run(2);
        // After two frames the facing is -z, a half turn, so the turn was not applied a second
        // time.
        Assert.Equal(-1f, turned.transform.TransformDirection(Vector3.forward).z, 3);
    }

    [Theory]
    [InlineData(null, 0)]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    [InlineData(3, 3)]
    [InlineData(4, -1)]
    public void SelectShowsOnlyTheStoredCharacterAndLeavesOtherValues(int? stored, int shown)
    {
        if (stored.HasValue) PlayerPrefs.SetInt("ZombieSelect2", stored.Value);
        var select = new GameObject().AddComponent<select1>();
        var characters = new[] { select.obje1 = new GameObject(), select.obje2 = new GameObject(), select.obje3 = new GameObject(), select.obje4 = new GameObject() };
        // Each object starts in the opposite state from the one expected: with nothing stored,
        // GetInt gives 0, so object 0 starts hidden and must end as the only one shown; stored 4
        // expects all four to stay active.
        for (int i = 0; i < 4; i++) characters[i].SetActive(i != shown);
        Run(1);
        for (int i = 0; i < 4; i++) Assert.Equal(shown < 0 || i == shown, characters[i].activeSelf);
    }
}
