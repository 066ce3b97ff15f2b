/*
 * Checks progression in Level 1: pickups, hits and death, the HUD, level-up cards, the pause menu,
 * game over, spikes, debug keys and the health cap. Tests act mostly on GameManager.Instance,
 * setting Exp or CurrentHealth or calling its methods, then run frames and read scene objects by
 * name. Upgrades joins every value a card may change into one string, so two snapshots tell
 * whether a chosen card did anything.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
    static GameManager Game => GameManager.Instance;

    static Enemy Spawn(GameObject prefab, float x, float y) => Play.Spawn(prefab, x, y).GetComponent<Enemy>();

    static string[] Cards() => Enumerable.Range(1, 3).Select(i => Play.Get<TextMeshProUGUI>("Option " + i + " Title").text).ToArray();

    /// <summary>Everything an upgrade card can change.</summary>
    static string Upgrades()
    {
        var stats = Game.Stats;
        return string.Join(" ", typeof(CombatStats).GetFields().Select(f => f.GetValue(stats)))
            + " " + string.Join(" ", typeof(CombatModifiers).GetFields().Select(f => f.GetValue(Game.CombatModifiers)))
            + " " + Game.MaxHealth + " " + Game.CurrentHealth + " " + Play.Player.GetComponent<PlayerController>().moveSpeed;
    }

    [Fact]
    public void XpOrbDriftsToThePlayerAndHealthPickupHealsOne()
    {
        // The orb drifts from x 3 to 1.5 in 0.5 s, 3 units a second toward the player at the
        // origin, and is collected within another 0.5 s, giving 1 Exp.
        var waves = Play.Level();
        var archer = Spawn(waves.archerPrefab, 3f, 0f);
        Play.Run("wait 0.02");
        archer.TakeDamage(3);
        var orb = GameObject.Find("XP Orb(Clone)");
        Play.Run("wait 0.5");
        Assert.Equal(1.5f, orb.transform.position.x, 1);
        Play.Run("wait 0.5");
        Assert.False(orb);
        Assert.Equal(1, Game.Exp);

        Game.CurrentHealth = 2;
        var knight = Spawn(waves.knightPrefab, 0f, 0f);
        // healthDropChance 1 makes the drop certain; killing the knight on the player's spot lets
        // the pickup heal 2 to 3 and vanish within 0.1 s.
        knight.healthDropChance = 1f;
        Play.Run("wait 0.02");
        knight.TakeDamage(3);
        Play.Run("wait 0.1");
        Assert.Equal(3, Game.CurrentHealth);
        Assert.Equal(0, Play.Count("Health Pickup(Clone)"));
    }

    [Fact]
    public void HitsTakeOneWithInvincibilityAndDeathLoadsEndGameAfterThreeSeconds()
    {
        Play.Level();
        // The second hit right after the first is ignored, so health is 3, not 2; 1.5 s later a
        // hit counts again.
        Game.TakeDamage(1);
        Game.TakeDamage(1);
        Assert.Equal(3, Game.CurrentHealth);
        Play.Run("wait 1.5");
        Game.TakeDamage(1);
        Assert.Equal(2, Game.CurrentHealth);

        Play.Run("wait 1.5");
        Game.TakeDamage(2);
        Assert.True(Game.isDead);
        // After the lethal hit, holding D for 2.9 s leaves the player at the origin and Level 1
        // still loaded; End Game comes between 2.9 and 3.1 s.
        Play.Run("down D", "wait 2.9");
        Assert.Equal(Vector3.zero, Play.Player.transform.position);
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        Play.Run("wait 0.2");
        Assert.Equal("End Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HudShowsAHeartPerMaxHealthFullUpToHealthAndTheXpFill()
    {
        Play.Level();
        // One letter per heart, the first of its sprite name: a hit turns FFFF into FFFE, and one
        // more max health also adds a point of health, giving FFFFE.
        string Hearts() => string.Concat(Play.All("Heart(Clone)").Select(h => h.GetComponent<Image>().sprite.name[0]));
        Assert.Equal("FFFF", Hearts());
        Game.TakeDamage(1);
        Assert.Equal("FFFE", Hearts());
        Game.UpgradePlayerHealth(1);
        Assert.Equal("FFFFE", Hearts());
        Game.Exp += 6;
        Assert.Equal(0.5f, Play.Get<Image>("XP Bar").fillAmount);
    }

    [Fact]
    public void LevelUpPausesOffersThreeCardsAndAppliesTheChosenOne()
    {
        Play.Level();
        // Health 1 leaves room for a card that heals to show in Upgrades. Adding 12 Exp reaches
        // level 2 and sets timeScale to 0. At 0.1 s three distinct cards are up but Option 2 is
        // not yet interactable, and the click comes at 0.4 s.
        Game.CurrentHealth = 1;
        Game.Exp += 12;
        Assert.Equal(2, Game.Level);
        Assert.Equal(0f, Time.timeScale);
        Play.Run("wait 0.1");
        Assert.Equal(3, Cards().Distinct().Count());
        Assert.False(Play.Get<Button>("Option 2").interactable);

        string before = Upgrades();
        Play.Run("wait 0.3", "click Option 2");
        Assert.NotEqual(before, Upgrades());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Play.Count("Reward UI(Clone)"));
        Assert.Equal(15, Game.XPToLevel);
    }

    [Fact]
    public void EscapePausesAndThePauseMenuResumesOpensSettingsOrLeaves()
    {
        Play.Level();
        var first = Game;
        Play.Run("press Escape");
        Assert.Equal(0f, Time.timeScale);
        Play.Run("click Pause Settings");
        Assert.NotNull(GameObject.Find("Pause Settings Panel"));
        Assert.Null(GameObject.Find("Pause Menu"));
        Play.Run("click Pause Settings Back", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("Pause Menu"));

        // Leaving through the pause menu must restore timeScale to 1, and starting again builds a
        // new GameManager rather than keeping the old one.
        Play.Run("press Escape", "click Main Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Play.Run("click Start Game", "wait 0.1");
        Assert.NotSame(first, Game);
    }

    [Fact]
    public void GameOverShowsWaveAndScoreAndStartsAfresh()
    {
        Play.Level(waves: true);
        var firstController = Play.Player.GetComponent<PlayerController>();
        Play.Run("wait 4");
        GameObject.FindGameObjectsWithTag("Knight").Concat(GameObject.FindGameObjectsWithTag("Mage"))
            .First().GetComponent<Enemy>().TakeDamage(3);
        Game.CurrentHealth = 0;
        Play.Run("wait 3.1");
        Assert.Equal("You Survived Until Wave 1", Play.Get<TextMeshProUGUI>("Wave Text").text);
        Assert.Equal("Score: 1", Play.Get<TextMeshProUGUI>("Score Text").text);

        Play.Run("click Try Again", "wait 0.1");
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Game.Score);
        Assert.Equal(4, Game.CurrentHealth);
        Assert.False(Game.isDead);

        Play.Run("click Start", "press Alpha2");
        Assert.Equal(WeaponType.Bow, Play.Player.GetComponent<PlayerController>().currentWeapon);
        // The first player's controller keeps Sword while the new one switches to Bow, so Try
        // Again brings a new player object.
        Assert.Equal(WeaponType.Sword, firstController.currentWeapon);
        Game.CurrentHealth = 0;
        Play.Run("wait 3.1", "click Main Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Game == null);
    }

    [Fact]
    public void ActiveSpikesHurtAPlayerOnThemOnce()
    {
        Play.Level();
        // On the spikes no damage comes by 1.4 s, one point by 1.6 s, none more by 3.1 s and a
        // second by 3.6 s.
        Play.Player.transform.position = GameObject.Find("Spikes").transform.position;
        Play.Run("wait 1.4");
        Assert.Equal(4, Game.CurrentHealth);
        Play.Run("wait 0.2");
        Assert.Equal(3, Game.CurrentHealth);
        Play.Run("wait 1.5");
        Assert.Equal(3, Game.CurrentHealth);
        Play.Run("wait 0.5");
        Assert.Equal(2, Game.CurrentHealth);
    }

    [Fact]
    public void DebugKeysApplyTheirUpgrades()
    {
        Play.Level();
        foreach (var key in "F1 F3 F4 F5 F6 E R T V B N".Split(' '))
            Play.Run("press " + key);
        var s = Game.Stats;
        Assert.Equal(5, Game.MaxHealth);
        Assert.Equal(3f, Play.Player.GetComponent<PlayerController>().moveSpeed);
        Assert.Equal((6, 1.5f, 1.25f), (s.meleeDmg, s.meleeSize, s.meleeAtkSpd));
        Assert.Equal((6, 5.5f, 1.2f), (s.bowDmg, s.arrowSpd, s.bowAtkSpd));
        Assert.Equal((6, 1.25f, 1.2f), (s.spellDmg, s.spellSize, s.castingSpd));

        Game.CurrentHealth = 3;
        Play.Run("press F2");
        Assert.Equal(4, Game.CurrentHealth);
        // m is fetched once before the presses, so each assert needs the keys to change that same
        // object.
        var m = Game.CombatModifiers;
        foreach (var (key, value) in new[] { ("F7", "Spin"), ("F8", "Thrust"), ("F9", "Slash") })
        {
            Play.Run("press " + key);
            Assert.Equal(value, m.slashType.ToString());
        }
        foreach (var (key, value) in new[] { ("F10", "Burst"), ("F11", "Spread3"), ("F12", "Spread5") })
        {
            Play.Run("press " + key);
            Assert.Equal(value, m.bowFireMode.ToString());
        }
        foreach (var (key, value) in new[] { ("X", "LightningBolt"), ("C", "IceFan"), ("Z", "Fireball") })
        {
            Play.Run("press " + key);
            Assert.Equal(value, m.spellType.ToString());
        }
        Play.Run("press L");
        Assert.Equal((2, 21), (Game.Level, Game.Exp));
    }

    [Fact]
    public void HealthIsCappedAtTheMaximumAndHealingFillsIt()
    {
        Play.Level();
        Game.CurrentHealth = 10;
        Assert.Equal(4, Game.CurrentHealth);
        Game.CurrentHealth = 1;
        Game.HealPlayer();
        Assert.Equal(4, Game.CurrentHealth);
    }

    [Fact]
    public void CardDrawNeverRepeatsACardAndAStyleCardBoostsTheStyleAlreadyChosen()
    {
        Play.Level();
        bool boosted = false;
        for (int level = 0; level < 40 && !boosted; level++)
        {
            // Each pass adds exactly the Exp the current level needs, waits 0.4 s so the cards can
            // be clicked, and checks three distinct titles; up to 40 draws are allowed to find
            // Slash.
            Game.Exp += Game.XPToLevel;
            Play.Run("wait 0.4");
            var cards = Cards();
            Assert.Equal(3, cards.Distinct().Count());
            int slash = System.Array.IndexOf(cards, "Slash");
            if (slash >= 0)
            {
                // UpgradeToSlash first makes Slash the chosen style, so clicking the Slash card
                // must add 3 melee damage, 0.2 attack speed and 0.5 size while keeping Slash.
                Game.UpgradeToSlash();
                var s = Game.Stats;
                var before = (s.meleeDmg, s.meleeAtkSpd, s.meleeSize);
                Play.Run("click Option " + (slash + 1));
                Assert.Equal((before.meleeDmg + 3, before.meleeAtkSpd + 0.2f, before.meleeSize + 0.5f), (s.meleeDmg, s.meleeAtkSpd, s.meleeSize));
                Assert.Equal(CombatModifiers.SlashType.Slash, Game.CombatModifiers.slashType);
                boosted = true;
            }
            else
            {
                Play.Run("click Option 1");
            }
        }
        Assert.True(boosted);
    }
}
