/*
 * On touching a Player-tagged collider, the arrow deals dmg through GameManager and is destroyed.
 * A Wall only destroys it, and any other collider is ignored.
 */
using UnityEngine;

public class EArrow : MonoBehaviour
{
    public int dmg;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GameManager.Instance.TakeDamage(dmg);
            Destroy(gameObject);
        }
        if (other.CompareTag("Wall"))
        {
            Destroy(gameObject);
        }
    }
}
