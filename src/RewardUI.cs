/*
 * Builds the level-up reward screen from a fixed table of upgrades, drawing three by weighted
 * random choice without repeats and showing them on the option buttons. Each upgrade carries a
 * delegate that calls a GameManager method, so picking a button changes the shared stats, restores
 * timeScale and destroys the screen. The table is built in Awake, which runs before Start; Start
 * fills the buttons and keeps them disabled for 0.3 real seconds. Style-changing upgrades switch
 * mode when a different one is active and otherwise raise the matching group of stats.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RewardUI : MonoBehaviour
{
    /// <summary>
    /// One offer: text for its button, a color, the action run when it is chosen, and a relative
    /// draw weight that defaults to 1.
    /// </summary>
    [System.Serializable]
    public class Upgrade
    {
        public string name;
        public string description;
        public Color buttonColor;
        public System.Action applyUpgrade;
        /// <summary>
        /// Relative rather than a percentage: on each draw, an entry's chance is its weight divided
        /// by the sum of the weights still in the pool.
        /// </summary>
        public float weight = 1f; // Optional weighting system
    }
    /// <summary>
    /// Matched by index with optionTitles and optionDescriptions. Start fills one slot per button
    /// from three drawn upgrades, so these arrays need the same length and at most three entries.
    /// </summary>
    [SerializeField] public Button[] optionButtons;
    [SerializeField] public TextMeshProUGUI[] optionTitles;
    [SerializeField] public TextMeshProUGUI[] optionDescriptions;

    /// <summary>
    /// Built once in Awake and never altered; each draw works on a copy.
    /// </summary>
    private List<Upgrade> allUpgrades;

    // Sound
    private SoundCreate sndCreate;
    
    private void Awake()
    {
        // Found by tag, so an object tagged SoundCreator must exist when this component wakes.
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator")
                               .GetComponent<SoundCreate>();
        // Twenty-two entries in four color groups. Their weights total 57, so on the first draw
        // Heal, at 7, has about a 12% chance and SpreadShot+, at 0.5, under 1%.
        allUpgrades = new List<Upgrade>
        {
            new Upgrade {
                // Damage picks add 3, speed picks 0.2 and size picks 0.5; the style entries reuse
                // these same amounts as their repeat bonus.
                name = "Melee Damage+", description = "Increases your melee damage.",
                applyUpgrade = () => GameManager.Instance.UpgradeMeleeDamage(3),
                buttonColor = new Color32(49, 196, 243, 255), weight = 2f

            },
            new Upgrade
            {   name = "Melee Attack Speed+", description = "Increases the rate at which you can attack with your sword.",
                applyUpgrade = () => GameManager.Instance.UpgradeMeleeAttackSpeed(0.2f),
                buttonColor = new Color32(49, 196, 243, 255), weight = 4f

            },
            new Upgrade
            {   name = "Sword Size+", description = "Increases the size of your sword.",
                applyUpgrade = () => GameManager.Instance.UpgradeMeleeAttackSize(0.5f),
                buttonColor = new Color32(49, 196, 243, 255), weight = 5f

            },
            new Upgrade
            {
                name = "Spin Slash", description = "Change your sword style to spin slash, if it is already spin slash, upgrade all melee stats.",
                applyUpgrade = () =>
                {
                    // Switches to Spin only when another style is active; choosing it while Spin
                    // is active boosts melee stats instead.
                    if (GameManager.Instance.CombatModifiers.slashType != CombatModifiers.SlashType.Spin)
                        GameManager.Instance.UpgradeToSpinSlash();
                    else
                    {
                        // Applies all three single melee upgrades at once: +3 damage, +0.2 attack
                        // speed and +0.5 size.
                        GameManager.Instance.UpgradeMeleeDamage(3);
                        GameManager.Instance.UpgradeMeleeAttackSpeed(0.2f);
                        GameManager.Instance.UpgradeMeleeAttackSize(0.5f);
                    }       
                },
                buttonColor = new Color32(49, 196, 243, 255), weight = 3f
            },
            new Upgrade
            {
                name = "Thrust", description = "Change your sword style to thrust, if it is already thrust, upgrade all melee stats.",
                applyUpgrade = () =>
                {
                    // Same switch-or-boost rule as Spin Slash, keyed on Thrust.
                    if (GameManager.Instance.CombatModifiers.slashType != CombatModifiers.SlashType.Thrust)
                        GameManager.Instance.UpgradeToThrust();
                    else
                    {
                        GameManager.Instance.UpgradeMeleeDamage(3);
                        GameManager.Instance.UpgradeMeleeAttackSpeed(0.2f);
                        GameManager.Instance.UpgradeMeleeAttackSize(0.5f);
                    }       
                },
                buttonColor = new Color32(49, 196, 243, 255), weight = 3f
            },
             new Upgrade
            {
                name = "Slash", description = "Change your sword style to slash, if it is already slash, upgrade all melee stats.",
                applyUpgrade = () =>
                {
                    // Slash is the starting style, so while it is still active, picking this entry
                    // boosts melee stats instead of switching.
                    if (GameManager.Instance.CombatModifiers.slashType != CombatModifiers.SlashType.Slash)
                        GameManager.Instance.UpgradeToSlash();
                    else
                    {
                        GameManager.Instance.UpgradeMeleeDamage(3);
                        GameManager.Instance.UpgradeMeleeAttackSpeed(0.2f);
                        GameManager.Instance.UpgradeMeleeAttackSize(0.5f);
                    }                      
                },
                buttonColor = new Color32(49, 196, 243, 255), weight = 3f
            },
            

            new Upgrade { 
                name = "Bow Attack Speed+", description = "Increase the rate at which you can attack with your bow.",
                applyUpgrade = () => GameManager.Instance.UpgradeBowAttackSpeed(0.2f),
                buttonColor = new Color32(66, 226, 22, 255), weight = 4f

            },
            new Upgrade { 
                name = "Bow Damage+", description = "Increases the damage your arrows inflict.",
                applyUpgrade = () => GameManager.Instance.UpgradeBowDamage(3),
                buttonColor = new Color32(66, 226, 22, 255), weight = 2f

            },
            new Upgrade { 
                name = "Arrow Speed+", description = "Increases the rate at which your arrows travel.",
                applyUpgrade = () => GameManager.Instance.UpgradeArrowSpeed(0.5f),
                buttonColor = new Color32(66, 226, 22, 255), weight = 3f

            },
            new Upgrade { 
                name = "Pierce+", description = "Increase the number of targets your arrows will pierce",
                applyUpgrade = () => GameManager.Instance.UpgradeBowPierce(),
                buttonColor = new Color32(66, 226, 22, 255), weight = 1.5f

            },
            new Upgrade 
            { 
                name = "Burst Fire", description = "Change your bows firemode to burst fire, if your firemode is already burstfire, upgrade all bow stats.",
                applyUpgrade = () =>
                {
                    // Switches to Burst unless it is already active; a repeat pick adds the bow
                    // damage, attack speed and arrow speed bonuses together.
                    if (GameManager.Instance.CombatModifiers.bowFireMode != CombatModifiers.BowFireMode.Burst)
                        GameManager.Instance.UpgradeBowBurstFire();
                    else
                    {
                        GameManager.Instance.UpgradeBowDamage(3);
                        GameManager.Instance.UpgradeBowAttackSpeed(0.2f);
                        GameManager.Instance.UpgradeArrowSpeed(0.5f);
                    }
                       
                },
                buttonColor = new Color32(66, 226, 22, 255), weight = 2f
            },
                        new Upgrade
            {
                name = "SpreadShot", description = "Change your bows firemode to spreadshot, if your firemode is already spreadshot, upgrade all bow stats.",
                applyUpgrade = () =>
                {
                    // SpreadShot and SpreadShot+ share one field, so taking SpreadShot while
                    // Spread5 is active replaces it with Spread3 rather than boosting.
                    if (GameManager.Instance.CombatModifiers.bowFireMode != CombatModifiers.BowFireMode.Spread3)
                        GameManager.Instance.UpgradeBowSpreadShot();
                    else
                    {
                        GameManager.Instance.UpgradeBowDamage(3);
                        GameManager.Instance.UpgradeBowAttackSpeed(0.2f);
                        GameManager.Instance.UpgradeArrowSpeed(0.5f);
                    }   
                },
                buttonColor = new Color32(66, 226, 22, 255), weight = 1f
            },
                                    new Upgrade
            {
                name = "SpreadShot+", description = "Change your bows firemode to spreadshot+, if your firemode is already spreadshot+, upgrade all bow stats.",
                applyUpgrade = () =>
                {
                    // Replaces any other fire mode, including Burst and Spread3, with Spread5.
                    if (GameManager.Instance.CombatModifiers.bowFireMode != CombatModifiers.BowFireMode.Spread5)
                        GameManager.Instance.UpgradeBowSpreadShotPlus();
                    else
                    {
                        GameManager.Instance.UpgradeBowDamage(3);
                        GameManager.Instance.UpgradeBowAttackSpeed(0.2f);
                        GameManager.Instance.UpgradeArrowSpeed(0.5f);
                    }                       
                },
                buttonColor = new Color32(66, 226, 22, 255), weight = .5f
            },
            

            new Upgrade { 
                name = "Casting Speed+", description = "Increases the rate at which spells can be cast.",
                applyUpgrade = () => GameManager.Instance.UpgradeCastingSpeed(0.2f),
                buttonColor = new Color32(127, 40, 190, 255), weight = 4f

            },
            new Upgrade { 
                name = "Spell Damage+", description = "Increases the damage of your spell.",
                applyUpgrade = () => GameManager.Instance.UpgradeSpellDamage(3),
                buttonColor = new Color32(127, 40, 190, 255), weight = 2f

            },
            new Upgrade { 
                name = "Spell Size+", description = "Increases the size of your spell.",
                applyUpgrade = () => GameManager.Instance.UpgradeSpellSize(0.25f),
                buttonColor = new Color32(127, 40, 190, 255), weight = 3f

            },
            new Upgrade 
            { 
                name = "Lightning Bolt", description = "Changes current spell to Lightning Bolt, if current spell is already Lightning Bolt, upgrade all spell stats.",
                applyUpgrade = () =>
                {
                  // Fireball is the default spell, so Lightning Bolt and Ice Fan switch the spell
                  // on their first pick while Fireball boosts damage, size and casting speed.
                  if (GameManager.Instance.CombatModifiers.spellType != CombatModifiers.SpellType.LightningBolt)
                    GameManager.Instance.ChangeSpellLightningBolt();
                  else
                  {
                    GameManager.Instance.UpgradeSpellDamage(3);
                    GameManager.Instance.UpgradeSpellSize(0.25f);
                    GameManager.Instance.UpgradeCastingSpeed(0.2f);
                  }    
                },
                buttonColor = new Color32(127, 40, 190, 255), weight = 1f
            },
            
            new Upgrade 
            { 
                name = "Ice Fan", description = "Changes current spell to Ice Fan, if current spell is already Ice Fan, upgrade all spell stats.",
                applyUpgrade = () =>
                {
                  // Same switch-or-boost rule, keyed on IceFan.
                  if (GameManager.Instance.CombatModifiers.spellType != CombatModifiers.SpellType.IceFan)
                    GameManager.Instance.ChangeSpellIceFan();
                   else
                  {
                    GameManager.Instance.UpgradeSpellDamage(3);
                    GameManager.Instance.UpgradeSpellSize(0.25f);
                    GameManager.Instance.UpgradeCastingSpeed(0.2f);
                  }     
                },
                buttonColor = new Color32(127, 40, 190, 255), weight = 1f
            },
            new Upgrade 
            { 
                name = "Fireball", description = "Changes current spell to Fireball, if current spell is already Fireball, upgrade all spell stats.",
                applyUpgrade = () =>
                {
                    // Picking Fireball while another spell is active switches back with no stat
                    // gain.
                    if (GameManager.Instance.CombatModifiers.spellType != CombatModifiers.SpellType.Fireball)
                        GameManager.Instance.ChangeSpellFireBall();
                    else
                    {
                    GameManager.Instance.UpgradeSpellDamage(3);
                    GameManager.Instance.UpgradeSpellSize(0.25f);
                    GameManager.Instance.UpgradeCastingSpeed(0.2f);
                    }      
                },
                buttonColor = new Color32(127, 40, 190, 255), weight = 1f
            },

            new Upgrade 
            { 
                name = "Move Speed+", description = "Increase your movement speed.",
                applyUpgrade = () => GameManager.Instance.UpgradePlayerSpeed(1),
                buttonColor = new Color32(181, 67, 54, 255), weight = 2f

            },
            new Upgrade 
            { 
                name = "Health+", description = "Increase your maximum health.",
                applyUpgrade = () => GameManager.Instance.UpgradePlayerHealth(1),
                buttonColor = new Color32(181, 67, 54, 255), weight = 2f

            },
            new Upgrade 
            { 
                name = "Heal", description = "Fully heal yourself.",
                applyUpgrade = () => GameManager.Instance.HealPlayer(),
                buttonColor = new Color32(181, 67, 54, 255), weight = 7f

            },
        };
    }

    /// <summary>
    /// Runs after Awake, so allUpgrades is ready; three distinct upgrades are drawn once for each
    /// screen.
    /// </summary>
    void Start()
    {
        // Show 3 random upgrade options

        List<Upgrade> chosenUpgrades = GetWeightedUpgrades(allUpgrades, 3);

        for (int i = 0; i < optionButtons.Length; i++)
        {
            // Declared inside the loop so each button's listener captures its own upgrade rather
            // than the last one.
            Upgrade upgrade = chosenUpgrades[i];
            optionTitles[i].text        = upgrade.name;
            optionDescriptions[i].text  = upgrade.description;

            // color the button
            Button btn = optionButtons[i];
            btn.GetComponent<Image>().color = upgrade.buttonColor;

            // clear + assign the new listener
            optionButtons[i].onClick.RemoveAllListeners();
            // Listeners run in order, so the upgrade applies first and the select sound plays
            // second. Destroy in Apply is deferred to the end of the frame, so the sound call
            // still runs.
            optionButtons[i].onClick.AddListener(() => Apply(upgrade));
            optionButtons[i].onClick.AddListener(() => sndCreate.CreateSound(sndCreate.UpgradeSelect));

            // disable temporarily
            btn.interactable = false;
        }
        // The buttons unlock only after the delay, so a click in the first 0.3 seconds is ignored.
        StartCoroutine(EnableButtons(0.3f));
    }

    private IEnumerator EnableButtons(float delay)
    {
        // Uses a realtime wait because GameManager sets timeScale to 0 before this screen starts,
        // and a scaled wait would never finish while the game is paused.
        yield return new WaitForSecondsRealtime(delay);
        foreach (var btn in optionButtons)
            btn.interactable = true;
    }

    private void Apply(Upgrade upgrade)
    {
        // A null action is skipped; the pause still ends and the screen still closes.
        upgrade.applyUpgrade?.Invoke();
        Time.timeScale = 1;
        // Removes the parent object and everything under it, this screen included, at the end of
        // the frame.
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Roulette-wheel draw without replacement. Each round picks a random point within the pool's
    /// total weight, walks the running sum to the first entry that reaches it, and removes that
    /// entry. With weights 2, 4 and 5 the total is 11, and a point of 6.5 passes 2 and 6 and lands
    /// at 11, picking the third.
    /// </summary>
    private List<Upgrade> GetWeightedUpgrades(List<Upgrade> upgrades, int count)
    {
        List<Upgrade> selected = new List<Upgrade>();
        // A copy, so removals never touch allUpgrades.
        List<Upgrade> pool = new List<Upgrade>(upgrades);

        // If count exceeds the pool, later rounds see a total of 0 and find no entry, so the list
        // comes back shorter.
        for (int i = 0; i < count; i++)
        {
            float totalWeight = pool.Sum(upg => upg.weight);
            // Both ends are inclusive for the float overload of Random.Range, so the point can
            // equal the total and land on the last entry.
            float randomValue = Random.Range(0f, totalWeight);
            float cumulative = 0f;

            foreach (var upg in pool)
            {
                cumulative += upg.weight;
                if (randomValue <= cumulative)
                {
                    selected.Add(upg);
                    // Removing during foreach works here because the break follows at once, before
                    // the enumerator moves again.
                    pool.Remove(upg);
                    break;
                }
            }
        }

        return selected;
    }

}
