/*
 * An Enemy subclass that attacks from range. When the base Update calls PerformAttack, a coroutine
 * plays the Attack animation and waits. It then spawns an arrow aimed at the player, plays the bow
 * sound, and gives the arrow this enemy's damage and a fixed speed.
 */
using UnityEngine;
using System.Collections;


public class Archer : Enemy
{
    public GameObject arrowPrefab;

    private SoundCreate sndCreate;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }
    protected override void Start()
    {
        base.Start();

        // These are set after base.Start, so they replace the inspector values: the archer fires
        // within 5 units, at most once every 3 seconds.
        attackRange = 5f;
        atkCooldown = 3f;
    }

    protected override void PerformAttack()
    {
        if (arrowPrefab == null || player == null)
        {
            return;
        }
        StartCoroutine(ArcherFire());
    }

    private IEnumerator ArcherFire()
    {
        anim.SetTrigger("Attack");

        yield return new WaitForSeconds(0.85f);

        // The aim is taken after the delay, so the arrow heads to where the player is when it is
        // released.
        Vector2 direction = (player.position - transform.position).normalized;

        //Rotate arrow
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // For example, a direction of (0, 1) gives 90 degrees, which turns the arrow to point up.
        Quaternion rotation = Quaternion.Euler(0, 0, angle);

        //Spawn arrow and set its direction
        // The arrow spawns from the sprite's visual centre rather than the transform pivot.
        Vector2 spawnPos = GetComponent<SpriteRenderer>().bounds.center;

        GameObject arrow = Instantiate(arrowPrefab, spawnPos, rotation);

        sndCreate.CreateSound(sndCreate.bowSound);

        Rigidbody2D rb = arrow.GetComponent<Rigidbody2D>();
        EArrow proj = arrow.GetComponent<EArrow>();
        if (rb != null)
        {
            // The damage is handed over only when the arrow has a Rigidbody2D to move it.
            proj.dmg = damage;
            float arrowSpeed = 5f;
            rb.linearVelocity = direction * arrowSpeed;
        }
    }
}
