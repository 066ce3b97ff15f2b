/*
 * Plain serializable data for the player's combat numbers and chosen attack styles; GameManager
 * keeps one of each, and its upgrade methods change these fields in place.
 */
using UnityEngine;

[System.Serializable]
public class CombatStats
{
    public int pierceCount = 0;
    public float meleeAtkSpd = 1f;
    public float meleeSize = 1f;
    public int meleeDmg = 3;
    public float bowAtkSpd = 1f;
    public float arrowSpd = 5f;
    public int bowDmg = 3;
    public float castingSpd = 1f;
    public float spellSize = 1f;
    public int spellDmg = 3;
    
 

}
[System.Serializable]
public class CombatModifiers
{ 
    public enum BowFireMode {Single, Spread3, Spread5, Burst}
    public enum SpellType {Fireball, LightningBolt, IceFan}
    public enum SlashType {Slash, Spin, Thrust}
    /// <summary>
    /// Each field holds a single mode, so choosing a new style replaces the old one.
    /// </summary>
    public BowFireMode bowFireMode = BowFireMode.Single;
    public SpellType spellType = SpellType.Fireball;
    public SlashType slashType = SlashType.Slash;
    
}
