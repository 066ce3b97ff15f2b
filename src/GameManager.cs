/*
 * Keeps the run's player state in one singleton that survives scene loads: health, score,
 * experience and level, plus the combat stats and modifiers that other scripts read. Public
 * changes go through property setters, and each setter raises a UnityEvent with the new value so
 * listeners can follow it. TakeDamage respects a timed invincibility window and lowers
 * CurrentHealth, whose setter calls Die at zero or below. A level-up pauses time and spawns the
 * reward screen, and the choice made there calls the upgrade methods here. Methods that touch the
 * player need InstantiatePlayer to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.Events;
public class GameManager : MonoBehaviour
{
    [SerializeField] private CombatStats stats = new CombatStats();
    [SerializeField] private CombatModifiers combatModifiers = new CombatModifiers();

    // Sounds
    private SoundCreate sndCreate;
    /// <summary>
    /// Set by the first GameManager to wake; any later copy destroys its own GameObject.
    /// </summary>
    private static GameManager _instance;
    public static GameManager Instance => _instance;
    public CombatStats Stats { get => stats; } 
    public CombatModifiers CombatModifiers { get => combatModifiers;}

    /// <summary>
    /// Each event passes the new value of its quantity, and the score, health and exp events fire
    /// on every set, even when the value is unchanged.
    /// </summary>
    public UnityEvent<int> OnLifeValueChanged;
    public UnityEvent<int> OnMaxLifeGained;
    public UnityEvent<int> OnExpGained;
    public UnityEvent<int> OnLevelUp;
    public UnityEvent<int> OnScoreGained;

    // Player Prefab
    [SerializeField] private GameObject playerPrefab;
    private GameObject _playerInstance;
    public GameObject PlayerInstance => _playerInstance;
    
    // Health
    private int StartingHealth = 4;
    private int _maxHealth = 4;
    private int _currentHealth = 4;
    private int _score = 0;
    /// <summary>
    /// True for IFrameDuration seconds after each hit that lands; TakeDamage ignores hits during
    /// that time.
    /// </summary>
    private bool isInvincible = false;
    [SerializeField] private float IFrameDuration = 1.5f;
    /// <summary>
    /// Set by Die so the death sequence runs only once; no code in this class resets it.
    /// </summary>
    public bool isDead = false;
    [SerializeField]  private GameObject rewardUIPrefab;

    // Leveling
    private int _level = 1;
    private int _exp = 0;
    /// <summary>
    /// Experience needed for the next level; it grows by 3 at each level-up, so the targets run 12,
    /// 15, 18 and so on.
    /// </summary>
    private int xpToLevel = 12;

    // Spawning
    public int enemyHealth = 3;
    public int waveCount = 0;
    public int MaxHealth
    {
        get
        {
            return _maxHealth;
        }
        // Raises OnMaxLifeGained but leaves current health alone, so lowering the max does not
        // trim CurrentHealth until its next set.
        set
        {
            _maxHealth = value;
            // update max health in screenUI
            OnMaxLifeGained?.Invoke(_maxHealth);
        }
    }

    public int CurrentHealth 
    {
        get
        {
            return _currentHealth;
        }
        // Zero or below stores the raw value and calls Die, which acts only the first time.
        // Positive values are capped at MaxHealth.
        set
        {

            if (value <= 0)
            {

                _currentHealth = value;
                 OnLifeValueChanged?.Invoke(_currentHealth);
                //do death stuff
                Die();
                Debug.LogWarning("Player Dead");
                
            }
            else
            {

                _currentHealth = value;
                if (_currentHealth > MaxHealth)
                {
                    _currentHealth = MaxHealth;
                }
                OnLifeValueChanged?.Invoke(_currentHealth);

            }

        }
    }
    public int Score
    {
        get
        {
            return _score;
        }
        // Fires OnScoreGained with the full new total, not the amount added.
        set
        {
            _score = value;
            Debug.Log(Score);
            OnScoreGained?.Invoke(_score);

        }
    }
    public int Level => _level;
    public int XPToLevel => xpToLevel;

    public int Exp
    {
        get => _exp;
        // At most one level is granted per set. With a target of 12 and 10 stored, adding 5 gives
        // 15, which leaves 3 exp, level 2 and a new target of 15. A remainder still at or above
        // the new target waits for the next set.
        set
        {
            _exp = value;
            if (_exp >= xpToLevel)
            {
                _exp -= xpToLevel;
                _level += 1;
                // bump the XP‐target
                xpToLevel += 3;
                OnLevelUp?.Invoke(_level);
                // Play level‐up sound
                sndCreate.CreateSound(sndCreate.levelUpSound);
                // The spawned reward screen stays up while the next line freezes scaled time;
                // RewardUI.Apply sets timeScale back to 1.
                Instantiate(rewardUIPrefab);
                Time.timeScale = 0;
            }

            // Reports the remainder after any level-up, so in the example above the UI sees 3
            // rather than 15.
            OnExpGained?.Invoke(_exp);
        }
    }

    private void Awake()
    {
        if (!_instance)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
        // Sounds
        sndCreate = GameObject
            .FindGameObjectWithTag("SoundCreator")
            .GetComponent<SoundCreate>();
    }

    private void Start()
    {
        // Goes through the setter, so OnLifeValueChanged fires with the starting value.
        if(CurrentHealth <= 0)
        {
            CurrentHealth = StartingHealth;
        }

    }

    public event System.Action<GameObject> OnPlayerSpawned;

        public void InstantiatePlayer(Transform spawnLocation)
    {
        // Stored before the event fires, so listeners and later calls to TakeDamage, Die and
        // UpgradePlayerSpeed can reach the player.
        _playerInstance = Instantiate(playerPrefab, spawnLocation.position, Quaternion.identity);
        OnPlayerSpawned?.Invoke(_playerInstance);
    }

    public void TakeDamage(int amount)
    {
        if (isInvincible)
        {
            return;
        }
        else
        {
            // May drop health to zero or below, in which case the setter runs Die before the hurt
            // sound and animation below.
            CurrentHealth -= amount;
            sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
            sndCreate.CreateSound(sndCreate.playerHitSound);

            PlayerInstance.GetComponent<PlayerController>().anim.SetTrigger("Hurt");

            // WaitForSeconds uses scaled time, so the invincibility window does not count down
            // while timeScale is 0.
            StartCoroutine(IFrames());
        }    
    }
    
    IEnumerator IFrames()
    {
        isInvincible = true;
        yield return new WaitForSeconds(IFrameDuration);
        isInvincible = false;
    }

    private void Die()
    {
        if (isDead)
            return;
        isDead = true;
        PlayerInstance.GetComponent<PlayerController>().anim.SetTrigger("Death");
        sndCreate.CreateSound(sndCreate.deathSound);
        // The wait uses scaled time, so a paused game holds back the scene change.
        StartCoroutine(DeathDelayRoutine());
    }

    private IEnumerator DeathDelayRoutine()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("End Game");
    }

    public void UpgradePlayerSpeed(int amount)
    {
        _playerInstance.GetComponent<PlayerController>().moveSpeed += amount;
    }

    public void UpgradePlayerHealth(int amount)
    {
        // Max rises first so the health gain is not capped by the old max: at 4/4, a gain of 1
        // gives 5/5.
        MaxHealth += amount;
        CurrentHealth += amount;
    }

    public void HealPlayer()
    {
        // Adding the full max and letting the setter clamp gives a full heal: 1 of 4 becomes 5,
        // then is capped to 4.
        CurrentHealth += MaxHealth;
    }

    public void UpgradeMeleeAttackSpeed(float amount)
    {
        stats.meleeAtkSpd += amount;
    }

    public void UpgradeMeleeAttackSize(float amount)
    {
        stats.meleeSize += amount;
    }
    public void UpgradeMeleeDamage(int amount)
    {
        stats.meleeDmg += amount;
    }

    public void UpgradeToSpinSlash()
    {
        combatModifiers.slashType = CombatModifiers.SlashType.Spin;
    }

    public void UpgradeToThrust()
    {
        combatModifiers.slashType = CombatModifiers.SlashType.Thrust;
    }

    public void UpgradeToSlash()
    {
        combatModifiers.slashType = CombatModifiers.SlashType.Slash;

    }
    public void UpgradeBowAttackSpeed(float amount)
    {
        stats.bowAtkSpd += amount;
    }

    public void UpgradeArrowSpeed(float amount)
    {
        stats.arrowSpd += amount;
    }

    public void UpgradeBowDamage(int amount)
    {
        stats.bowDmg += amount;
    }
    public void UpgradeBowPierce()
    {
        stats.pierceCount += 1;
    }

    public void UpgradeBowBurstFire()
    {
        combatModifiers.bowFireMode = CombatModifiers.BowFireMode.Burst;
    }

    public void UpgradeBowSpreadShot()
    {
        combatModifiers.bowFireMode = CombatModifiers.BowFireMode.Spread3;
    }

        public void UpgradeBowSpreadShotPlus()
    {
        combatModifiers.bowFireMode = CombatModifiers.BowFireMode.Spread5;
    }
    
    public void UpgradeCastingSpeed(float amount)
    {
        stats.castingSpd += amount;
    }
    public void UpgradeSpellSize(float amount)
    {
        stats.spellSize += amount;
    }
    public void UpgradeSpellDamage(int amount)
    {
        stats.spellDmg += amount;
    }
    public void ChangeSpellLightningBolt()
    {
        combatModifiers.spellType = CombatModifiers.SpellType.LightningBolt;
    }
    public void ChangeSpellIceFan()
    {
        combatModifiers.spellType = CombatModifiers.SpellType.IceFan;
    }
    public void ChangeSpellFireBall()
    {
        combatModifiers.spellType = CombatModifiers.SpellType.Fireball;
    }


}
