/*
 * Provides keyboard shortcuts that apply each upgrade and weapon change through GameManager and
 * log the resulting value, so stats can be tried without earning them. Every check uses
 * GetKeyDown, so holding a key applies its change once per press; separate keys can still fire in
 * the same frame.
 */
using UnityEngine;

public class DebugTestingUpgrades : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            // L adds 33 experience straight to GameManager.Exp, the same counter that
            // ExperienceOrb raises by its xpValue.
            GameManager.Instance.Exp += 33;
        }
        if (Input.GetKeyDown(KeyCode.F1))
        {
            GameManager.Instance.UpgradePlayerHealth(1);
            Debug.Log("Player Health increased by 1 to " + GameManager.Instance.MaxHealth);
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            Debug.Log("Player Health was " + GameManager.Instance.CurrentHealth);
            // Heals 1; the CurrentHealth setter caps it at MaxHealth.
            GameManager.Instance.CurrentHealth += 1;
            Debug.Log("Player healed for 1, new current HP " + GameManager.Instance.CurrentHealth);
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            GameManager.Instance.UpgradePlayerSpeed(1);
            // The log reads moveSpeed from the spawned player's PlayerController, which is the
            // value it multiplies movement input by. Orbs copy it only in their Start, so orbs
            // that already exist keep their old speed.
            Debug.Log("Player speed increased by 1 to " + GameManager.Instance.PlayerInstance.GetComponent<PlayerController>().moveSpeed);
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            GameManager.Instance.UpgradeMeleeDamage(3);
            Debug.Log("Player melee attack damage increased by 3 to " + GameManager.Instance.Stats.meleeDmg);
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            GameManager.Instance.UpgradeMeleeAttackSize(0.5f);
            // This changes meleeSize, which PlayerCombat uses as the sword scale.
            Debug.Log("Player melee attack size increased by 0.5 to " + GameManager.Instance.Stats.meleeSize);
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            GameManager.Instance.UpgradeMeleeAttackSpeed(0.25f);
            // meleeAtkSpd divides the base melee cooldown in PlayerCombat and is also passed to
            // Sword.Init. Raising it from 1 to 1.25 shortens a 1 second cooldown to 0.8.
            Debug.Log("Player melee attack speed by 0.25 to " + GameManager.Instance.Stats.meleeAtkSpd);
        }
        if (Input.GetKeyDown(KeyCode.F7))
        {
            // F7 to F9 set the slash type that PlayerCombat.FireSword reads; any type other than
            // Thrust makes the sword follow the player.
            GameManager.Instance.UpgradeToSpinSlash();
            Debug.Log("Player melee attack style changed to spin slash " + GameManager.Instance.CombatModifiers.slashType);
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            GameManager.Instance.UpgradeToThrust();
            Debug.Log("Player melee attack style changed to thrust " + GameManager.Instance.CombatModifiers.slashType);
        }
        if (Input.GetKeyDown(KeyCode.F9))
        {
            GameManager.Instance.UpgradeToSlash();
            Debug.Log("Player melee attack style changed to slash " + GameManager.Instance.CombatModifiers.slashType);
        }
        if (Input.GetKeyDown(KeyCode.F10))
        {
            // F10 to F12 set the fire mode that Bow.FireArrows switches on for the next shot.
            GameManager.Instance.UpgradeBowBurstFire();
            Debug.Log("Player bow type changed to burst fire " + GameManager.Instance.CombatModifiers.bowFireMode);
        }
        if (Input.GetKeyDown(KeyCode.F11))
        {
            GameManager.Instance.UpgradeBowSpreadShot();
            Debug.Log("Player bow type changed to spread shot " + GameManager.Instance.CombatModifiers.bowFireMode);
        }
        if (Input.GetKeyDown(KeyCode.F12))
        {
            GameManager.Instance.UpgradeBowSpreadShotPlus();
            Debug.Log("Player bow type changed to spread shot+ " + GameManager.Instance.CombatModifiers.bowFireMode);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            // bowDmg hits mages in full and archers at a third.
            GameManager.Instance.UpgradeBowDamage(3);
            Debug.Log("Player bow dmg +3 " + GameManager.Instance.Stats.bowDmg);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Arrows read arrowSpd in Init, so only arrows fired afterwards move faster.
            GameManager.Instance.UpgradeArrowSpeed(0.5f);
            Debug.Log("Player arrow speed +0.5 " + GameManager.Instance.Stats.arrowSpd);
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            // bowAtkSpd divides the base bow cooldown: raising it from 1 to 1.2 turns a 1 second
            // cooldown into about 0.83.
            GameManager.Instance.UpgradeBowAttackSpeed(0.2f);
            Debug.Log("Player bow atk spd +0.2 " + GameManager.Instance.Stats.bowAtkSpd);
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // Z, X and C pick which branch PlayerCombat.CastSpell spawns on the next cast.
            GameManager.Instance.ChangeSpellFireBall();
            Debug.Log("Player spell changed to fireball " + GameManager.Instance.CombatModifiers.spellType);
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            GameManager.Instance.ChangeSpellLightningBolt();
            Debug.Log("Player spell changed to lightning bolt " + GameManager.Instance.CombatModifiers.spellType);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            GameManager.Instance.ChangeSpellIceFan();
            Debug.Log("Player spell changed to ice fan " + GameManager.Instance.CombatModifiers.spellType);
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            // Explosions deal spellDmg to knights and a third of it to mages; archers take none.
            GameManager.Instance.UpgradeSpellDamage(3);
            Debug.Log("Player spell dmg +3 " + GameManager.Instance.Stats.spellDmg);
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            // spellSize sets an explosion's scale and widens its collider radius by spellSize/200.
            GameManager.Instance.UpgradeSpellSize(0.25f);
            Debug.Log("Player spell size +0.25 " + GameManager.Instance.Stats.spellSize);
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            // castingSpd divides the base spell cooldown in the same way the other attack speeds
            // divide theirs.
            GameManager.Instance.UpgradeCastingSpeed(0.2f);
            Debug.Log("Player spell casting speed +0.2 " + GameManager.Instance.Stats.castingSpd);
        }
    }
}
