/*
 * Plays Level 1 through Play and checks movement, weapon choice, the damage each weapon deals to
 * each enemy type, weapon variants, attack rates, waves, enemy attacks, deaths and sound objects.
 * Most tests call Play.Level with the WaveManager off, spawn enemies from its prefabs at chosen
 * world points, and aim with Play.Aim. They hold keys or the mouse through Host commands, then
 * assert health, positions or object counts. Watch steps the engine itself to count objects that
 * appear during a window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static Enemy Spawn(GameObject prefab, float x, float y) => Play.Spawn(prefab, x, y).GetComponent<Enemy>();

    /// <summary>Runs frames and collects every new object of that name that appears meanwhile.</summary>
    static List<GameObject> Watch(string name, float seconds)
    {
        // seen begins with the objects already present, and before marks where newcomers start, so
        // the returned range leaves those out; an object once added stays counted even if it is
        // destroyed later.
        var seen = Play.All(name);
        int before = seen.Count;
        // Runs seconds / FrameTime frames, rounded, through Engine.Step; objects are looked for
        // only after each step, so one that appears and vanishes within a step is missed.
        for (int i = 0; i < System.Math.Round(seconds / Engine.FrameTime); i++)
        {
            Engine.Step();
            seen.AddRange(Play.All(name).Where(go => !seen.Contains(go)));
        }
        return seen.GetRange(before, seen.Count - before);
    }

    static GameObject[] Enemies() =>
        new[] { "Archer", "Mage", "Knight" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    [Fact]
    public void TutorialHoldsTheLevelUntilStart()
    {
        // Without the Start click that Play.Level makes, the tutorial holds: four seconds of D
        // neither move the player nor bring enemies.
        Play.Start("Level 1");
        Play.Run("down D", "wait 4", "up D");
        Assert.Empty(Enemies());
        Assert.Equal(0f, Play.Player.transform.position.x);

        Play.Run("click Start", "down D", "wait 0.5", "up D");
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Equal(1f, Play.Player.transform.position.x, 1);
    }

    [Fact]
    public void PlayerAppearsAtTheSpawnPointAndMovesFacingItsWay()
    {
        Play.Level();
        Assert.Equal(GameObject.Find("SpawnPoint").transform.position, Play.Player.transform.position);
        var sprite = Play.Player.GetComponent<SpriteRenderer>();

        Play.Run("down W", "wait 0.5", "up W", "down A", "wait 0.5");
        Assert.True(sprite.flipX);
        // Trace: W for 0.5 s gives y 1 and A for 0.5 s gives x -1. Then S and D together cover 1
        // unit on the diagonal, about 0.707 per axis, ending near (-0.293, 0.293).
        Play.Run("up A", "down S", "down D", "wait 0.5", "up S", "up D");
        Vector3 p = Play.Player.transform.position;
        Assert.Equal(-1f + 0.707f, p.x, 1);
        Assert.Equal(1f - 0.707f, p.y, 1);
        Assert.False(sprite.flipX);
    }

    [Fact]
    public void KeysOneTwoThreeChooseTheWeapon()
    {
        Play.Level();
        var controller = Play.Player.GetComponent<PlayerController>();
        Play.Run("press Alpha2");
        Assert.Equal(WeaponType.Bow, controller.currentWeapon);
        Play.Run("press Alpha3");
        Assert.Equal(WeaponType.Magic, controller.currentWeapon);
        Play.Run("press Alpha1");
        Assert.Equal(WeaponType.Sword, controller.currentWeapon);
    }

    [Fact]
    public void SwordHurtsArchersFullKnightsAThirdAndMagesNot()
    {
        var waves = Play.Level();
        // All three start with 3 health, 1.2 units from the player on different sides, so the aim
        // direction picks the target.
        var archer = Spawn(waves.archerPrefab, 1.2f, 0f);
        var knight = Spawn(waves.knightPrefab, -1.2f, 0f);
        var mage = Spawn(waves.magePrefab, 0f, 1.2f);

        Play.Aim(2f, 0f);
        // The button stays down across the Aim calls, so swinging goes on while only the direction
        // changes.
        Play.Run("down Mouse0", "wait 1.1");
        Assert.Equal(0, archer.currentHealth);
        Assert.Equal(3, knight.currentHealth);

        Play.Aim(-2f, 0f);
        Play.Run("wait 1");
        Assert.Equal(2, knight.currentHealth);
        Play.Aim(0f, 2f);
        Play.Run("wait 1", "up Mouse0");
        Assert.Equal(3, mage.currentHealth);
    }

    [Fact]
    public void SpinSlashHitsAllAroundAndThrustFliesAwayFromThePlayer()
    {
        var waves = Play.Level();
        // The left archer is behind the player while aiming right, so both dying from one hold
        // shows the spin hits all around.
        var left = Spawn(waves.archerPrefab, -0.8f, 0f);
        var right = Spawn(waves.archerPrefab, 1.2f, 0f);
        GameManager.Instance.UpgradeToSpinSlash();
        Play.Aim(2f, 0f);
        Play.Run("down Mouse0", "wait 1.3", "up Mouse0");
        Assert.Equal((0, 0), (left.currentHealth, right.currentHealth));

        GameManager.Instance.UpgradeToThrust();
        Play.Run("down Mouse0");
        // Exactly one sword appears in the first second; having no parent, it must then travel 1
        // unit right in 0.1 s, 10 units a second.
        var sword = Watch("Sword(Clone)", 1f).Single();
        Assert.Null(sword.transform.parent);
        float x = sword.transform.position.x;
        Play.Run("wait 0.1", "up Mouse0");
        Assert.Equal(x + 1f, sword.transform.position.x, 1);
    }

    [Fact]
    public void BowHurtsMagesFullArchersAThirdAndKnightsNot()
    {
        var waves = Play.Level();
        var mage = Spawn(waves.magePrefab, 3f, 0f);
        var archer = Spawn(waves.archerPrefab, -3f, 0f);
        Play.Run("press Alpha2");
        Play.Aim(3f, 0f);
        Play.Run("down Mouse0", "wait 1.6");
        Assert.Equal(0, mage.currentHealth);
        Play.Aim(-3f, 0f);
        Play.Run("wait 1", "up Mouse0");
        Assert.Equal(2, archer.currentHealth);

        var knight = Spawn(waves.knightPrefab, 0f, 1.2f);
        Play.Aim(0f, 2f);
        Play.Run("down Mouse0", "wait 1", "up Mouse0");
        Assert.Equal(3, knight.currentHealth);
        Assert.Equal(0, Play.Count("Arrow(Clone)"));
    }

    [Fact]
    public void FireballExplodesOnKnightsForFullDamageAndMagesForAThird()
    {
        var waves = Play.Level();
        // Exactly one Explosion exists right after the knight at 3 units dies.
        var knight = Spawn(waves.knightPrefab, 3f, 0f);
        var mage = Spawn(waves.magePrefab, -3f, 0f);
        var archer = Spawn(waves.archerPrefab, 0f, 3f);
        Play.Run("press Alpha3");
        Play.Aim(3f, 0f);
        Play.Run("down Mouse0", "wait 1.3");
        Assert.Equal(0, knight.currentHealth);
        Assert.Equal(1, Play.Count("Explosion(Clone)"));

        Play.Aim(-3f, 0f);
        Play.Run("wait 1.2");
        Assert.Equal(1, mage.currentHealth); // a third from the fireball, a third from its explosion
        Play.Aim(0f, 3f);
        Play.Run("wait 1", "up Mouse0");
        Assert.Equal(3, archer.currentHealth);
    }

    [Fact]
    public void WavesOfNinePlusThreeComeFromTheSpawnPointsWithHealthDoubledAtTheFifth()
    {
        var waves = Play.Level(waves: true);
        var spawnPoints = waves.spawnPoints.Select(t => (Vector2)t.position).ToArray();
        // After 2.9 s with no enemy, 50 single steps record where each new enemy first appears: 9
        // must come, each within 0.1 of a spawn point.
        Play.Run("wait 2.9");
        Assert.Empty(Enemies());
        var first = new Dictionary<GameObject, Vector2>();
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            foreach (var enemy in Enemies())
                if (!first.ContainsKey(enemy))
                    first[enemy] = enemy.transform.position;
        }
        Assert.Equal(9, first.Count);
        Assert.All(first.Values, p => Assert.Contains(spawnPoints, s => Vector2.Distance(s, p) < 0.1f));
        Assert.All(Enemies(), e => Assert.Equal(1, e.GetComponent<Enemy>().scoreGiven));

        for (int wave = 2; wave <= 5; wave++)
        {
            foreach (var enemy in Enemies())
                Object.Destroy(enemy);
            Play.Run("wait 0.4");
            Assert.Empty(Enemies());
            // Waits 0.1 s per enemy of the wave: wave 2 waits 0.1 times 15 = 1.5 s and expects 12,
            // and wave 5 waits 2.4 s and expects 21. Invariant culture keeps the decimal point in
            // the command.
            Play.Run("wait " + (0.1f * (9 + 3 * wave)).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(9 + 3 * (wave - 1), Enemies().Length);
            Assert.Equal(wave, GameManager.Instance.waveCount);
        }
        // Wave 5 enemies carry 6 health, double the 3 the earlier tests start from.
        Assert.Equal(6, GameManager.Instance.enemyHealth);
        Assert.All(Enemies(), e => Assert.Equal(6, e.GetComponent<Enemy>().currentHealth));
    }

    [Fact]
    public void KnightArcherAndMageEachHurtThePlayer()
    {
        var waves = Play.Level();
        Play.Run("press F3", "press F3");
        // Each attacker is spawned alone and the one before is destroyed, so each lost point of
        // health comes from one type: knight, then archer, then mage.
        var knight = Spawn(waves.knightPrefab, 6f, 0f);
        Play.Run("wait 0.5");
        Assert.InRange(Vector2.Distance(new Vector2(6f, 0f), knight.transform.position), 1.9f, 2.1f); // the player's speed, 4
        Play.Run("wait 2");
        Assert.Equal(3, GameManager.Instance.CurrentHealth);
        Object.Destroy(knight.gameObject);

        var archer = Spawn(waves.archerPrefab, 3f, 0f);
        Play.Run("wait 4.6");
        Assert.Equal(2, GameManager.Instance.CurrentHealth);
        Object.Destroy(archer.gameObject);

        Spawn(waves.magePrefab, -3f, 0f);
        Play.Run("wait 3.7");
        Assert.Equal(1, GameManager.Instance.CurrentHealth);
    }

    [Fact]
    public void DeadEnemyScoresLeavesAnOrbAndGoesAfterItsDeathAnimation()
    {
        Play.Level(waves: true);
        Play.Run("wait 4");
        var enemy = Enemies()[0].GetComponent<Enemy>();
        // Three damage kills at once, scoring 1 and dropping one orb; the component's bool test
        // then shows the body stays 0.5 s and is gone by 0.7 s.
        enemy.TakeDamage(3);
        Assert.Equal(1, GameManager.Instance.Score);
        Assert.Equal(1, Play.Count("XP Orb(Clone)"));
        Play.Run("wait 0.5");
        Assert.True(enemy);
        Play.Run("wait 0.2");
        Assert.False(enemy);
    }

    [Fact]
    public void SoundObjectAppearsForAnEventAndGoesWhenItsClipEnds()
    {
        Play.Level();
        // The sound object appears as soon as the hit is taken and lasts past 0.4 s but not 0.6 s.
        GameManager.Instance.TakeDamage(1);
        Assert.Equal(1, Play.Count("playerHitSound(Clone)"));
        Play.Run("wait 0.4");
        Assert.Equal(1, Play.Count("playerHitSound(Clone)"));
        Play.Run("wait 0.2");
        Assert.Equal(0, Play.Count("playerHitSound(Clone)"));
    }

    [Fact]
    public void WeaponCooldownsAreTheBaseDividedByTheirSpeedStat()
    {
        Play.Level();
        var stats = GameManager.Instance.Stats;
        Play.Aim(2f, 0f);
        Play.Run("down Mouse0");
        // At speed 1 two swords appear in 2.05 s; the extra 0.05 s lets a swing due at the 2 s
        // mark count. Doubling meleeAtkSpd then gives 4 in 2 s, so the wait halves.
        Assert.Equal(2, Watch("Sword(Clone)", 2.05f).Count);
        stats.meleeAtkSpd = 2f;
        Assert.Equal(4, Watch("Sword(Clone)", 2f).Count);

        Play.Run("press Alpha2");
        stats.bowAtkSpd = 2f;
        Assert.Equal(4, Watch("Bow(Clone)", 2f).Count);
        Play.Run("press Alpha3");
        // castingSpd 0.5 doubles the spell wait, so only one fireball appears in 2.05 s.
        stats.castingSpd = 0.5f;
        Assert.Single(Watch("Fireball(Clone)", 2.05f));
    }

    [Fact]
    public void BowFireModesFireTheirArrowCounts()
    {
        Play.Level();
        Play.Run("press Alpha2");
        Play.Aim(2f, 0f);
        Play.Run("down Mouse0");
        Assert.Single(Watch("Arrow(Clone)", 1.05f));
        GameManager.Instance.UpgradeBowSpreadShot();
        Assert.Equal(3, Watch("Arrow(Clone)", 1f).Count);
        GameManager.Instance.UpgradeBowSpreadShotPlus();
        Assert.Equal(5, Watch("Arrow(Clone)", 1f).Count);
        GameManager.Instance.UpgradeBowBurstFire();
        Assert.Equal(3, Watch("Arrow(Clone)", 1.5f).Count);
    }

    [Fact]
    public void ArrowsPassThroughAsManyTargetsAsThePierceCount()
    {
        var waves = Play.Level();
        var near = Spawn(waves.magePrefab, 2f, 0f);
        var far = Spawn(waves.magePrefab, 4f, 0f);
        // With bowDmg 1 each arrow takes one point from a mage, so health counts hits: before
        // pierce only the near mage is hit, and after it the far one is hit too.
        GameManager.Instance.Stats.bowDmg = 1;
        Play.Run("press Alpha2");
        Play.Aim(2f, 0f);
        Play.Run("down Mouse0", "wait 1.8", "up Mouse0");
        Assert.Equal(2, near.currentHealth);
        Assert.Equal(3, far.currentHealth);

        GameManager.Instance.UpgradeBowPierce();
        Play.Run("down Mouse0", "wait 1.2", "up Mouse0");
        Assert.Equal(1, near.currentHealth);
        Assert.Equal(2, far.currentHealth);
    }

    [Fact]
    public void LightningBoltAndIceFanHurtKnightsFullMagesAThirdArchersNot()
    {
        var waves = Play.Level();
        // The lightning aimed 2 units out also kills the knight at 4, past the mage and archer,
        // while the mage loses one of its 3.
        var knight = Spawn(waves.knightPrefab, 4f, 0f);
        var mage = Spawn(waves.magePrefab, 2f, 0f);
        var archer = Spawn(waves.archerPrefab, 2f, 0f);
        GameManager.Instance.ChangeSpellLightningBolt();
        Play.Run("press Alpha3");
        Play.Aim(2f, 0f);
        Play.Run("down Mouse0", "wait 1.1", "up Mouse0");
        Assert.Equal(new[] { 0, 2, 3 }, new[] { knight.currentHealth, mage.currentHealth, archer.currentHealth });

        var iced = Spawn(waves.knightPrefab, 2.5f, 0f);
        GameManager.Instance.ChangeSpellIceFan();
        Play.Run("down Mouse0", "wait 1.2", "up Mouse0");
        Assert.Equal(0, iced.currentHealth);
        Assert.True(mage.currentHealth < 2);
        Assert.Equal(3, archer.currentHealth);
    }
}
