/*
 * Deals damage from a trap collider that is enabled only for activeDuration after ActivateDamage
 * is called. A hit on the player disables the collider at once, so each activation damages the
 * player at most once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spikes : MonoBehaviour
{
    [SerializeField] private BoxCollider2D damageCollider;
    [SerializeField] private float activeDuration = 0.1f;
    [SerializeField] private int damage = 1;

    private void Awake()
    {
        if (damageCollider != null)
            damageCollider.enabled = false; // start off
    }

    public void ActivateDamage()
    {
        StartCoroutine(DamageRoutine());
    }

    private IEnumerator DamageRoutine()
    {
        damageCollider.enabled = true;
        yield return new WaitForSeconds(activeDuration);
        damageCollider.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //only do damage if active
        if (!damageCollider.enabled)
            return;

        if (other.CompareTag("Player"))
        {
            // Closing the collider here stops further hits before the routine's timer would close
            // it.
            damageCollider.enabled = false;
            GameManager.Instance.TakeDamage(damage);
            
        }
    }
}
