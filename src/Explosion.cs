/*
 * Applies the area effect of a spell explosion. On Start it scales itself by spellSize, enlarges
 * its hit circle, plays the explosion sound and is destroyed after duration. Anything entering it
 * during that time is handled by its tag.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float duration = 0.3f;
    private SoundCreate sndCreate;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }

    private void Start()
    {
        float scale = GameManager.Instance.Stats.spellSize;
        transform.localScale = new Vector3(scale, scale, 1f);
        ScaleCollider(scale);

        sndCreate.CreateSound(sndCreate.explosionSound);

        Destroy(gameObject, duration);
    }
    //extra scale on the hit box
    private void ScaleCollider(float scale)
    {
        // Adds scale/200 to the prefab's radius in local units, so the transform scale multiplies
        // it as well; spellSize 2 adds 0.01. An explosion without a CircleCollider2D is left
        // unchanged.
        CircleCollider2D col = GetComponent<CircleCollider2D>();
        if (col != null)
        {
            col.radius += scale/200f;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Mage"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Fireball hit mage");
            // Mages take a third of spellDmg and knights the full amount; archers take no damage
            // and play the block sound instead.
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg/3);
            sndCreate.CreateSound(sndCreate.fireHitSound);
            
        }
        if(other.CompareTag("Archer"))
        {
            Debug.Log("Fireball hit Archer");
            sndCreate.CreateSound(sndCreate.magicBlockSound);
        }
        if(other.CompareTag("Knight"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Fireball hit Knight");
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg);
            sndCreate.CreateSound(sndCreate.fireHitSound);
        }
    }
}
