/*
 * A melee Enemy that moves at the player's speed and strikes with its capsule collider. Each
 * attack plays the animation and waits, then plays a sound and turns the capsule on. It checks the
 * capsule area once and damages the player, and the enabled trigger can also deal damage until the
 * capsule is switched off 0.25 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Knight : Enemy
{
    CapsuleCollider2D hitCircle;

    private SoundCreate sndCreate;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }

    protected override void Start()
    {
        // This is set before base.Start because base.Start copies moveSpeed into AIPath.maxSpeed.
        moveSpeed = GameManager.Instance.PlayerInstance.GetComponent<PlayerController>().moveSpeed;
        base.Start();

        hitCircle = GetComponent<CapsuleCollider2D>();
        // The capsule stays off between swings, so it only hits during an attack.
        hitCircle.enabled = false;

        attackRange = 1.5f;
        atkCooldown = 0.75f;
    }

    protected override void PerformAttack()
    {

        if (player == null)
        {
            return;
        }
        StartCoroutine(MeleeAttack());
    }

    private IEnumerator MeleeAttack()
    {

        //use melee Animation
        anim.SetTrigger("Attack");

        // The 0.4 second pause separates the Attack trigger from the moment the hit is checked.
        yield return new WaitForSeconds(0.4f);

        sndCreate.CreateSound(sndCreate.flailSound);

        //Enable the hit circle
        hitCircle.enabled = true;

        Collider2D[] hits = Physics2D.OverlapCapsuleAll(transform.position + (Vector3)hitCircle.offset, hitCircle.size, hitCircle.direction == CapsuleDirection2D.Vertical ? CapsuleDirection2D.Vertical : CapsuleDirection2D.Horizontal, 0);
        foreach (Collider2D hit in hits)
        {
            if (hit.CompareTag("Player"))
            {
                GameManager.Instance.TakeDamage(damage);
                // Switching the capsule off on a hit keeps its trigger from landing a second hit
                // in the same swing.
                hitCircle.enabled = false;
                break;    // get out of the loop since we hit the player
            }
        }
        
        yield return new WaitForSeconds(0.25f);

        hitCircle.enabled = false;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            hitCircle.enabled = false;

            GameManager.Instance.TakeDamage(damage);
        }
    }
}
