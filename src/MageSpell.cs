/*
 * Holds the hit area of a mage spell. Its circle collider starts disabled; EnableHitbox opens it,
 * and DisableHitbox closes it and destroys the object 0.2 seconds later.
 */
using UnityEngine;

public class MageSpell : MonoBehaviour
{
    public int dmg;
    public CircleCollider2D hitbox;
    private bool hasHit;

    private void Awake()
    {
        hitbox = GetComponent<CircleCollider2D>();
        
        if (hitbox != null)
        {
            hitbox.enabled = false; // Start off
        }
    }
    public void EnableHitbox()
    {
        if (hitbox != null)
        {
            hitbox.enabled = true;
            hasHit = false;
        }
    }

    public void DisableHitbox()
    {
        if (hitbox != null)
        {
            hitbox.enabled = false;
        }

        Destroy(gameObject, 0.2f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // hasHit limits each EnableHitbox window to one instance of damage, even if the player
        // leaves and re-enters the circle.
        if (hasHit)
            return;

        if (other.CompareTag("Player"))
        {
            GameManager.Instance.TakeDamage(dmg);
            
            hasHit = true;
        }
    }
}
