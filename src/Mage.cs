/*
 * An enemy that casts a spell at the player's position. It sets its range and cooldown after the
 * base Start runs. Each attack plays the magic sound and spawns a MageSpell that carries this
 * enemy's damage.
 */
using UnityEngine;

public class Mage : Enemy
{
    public GameObject spellPrefab;

    private SoundCreate sndCreate;
    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }
    protected override void Start()
    {
        base.Start();
        attackRange = 5f;
        atkCooldown = 3f;
    }

    protected override void PerformAttack()
    {
        if (spellPrefab == null || player == null)
            return;

        anim.SetTrigger("Attack");

        // Aimed half a unit below the player's position at cast time; the spell does not follow
        // the player afterwards.
        Vector2 targetPosition = new Vector2(player.position.x, player.position.y - 0.5f);
        
        sndCreate.CreateSound(sndCreate.magicSound);
        GameObject spellInstance = Instantiate(spellPrefab, targetPosition, Quaternion.identity);
        spellInstance.GetComponent<MageSpell>().dmg = damage;
    }
}
