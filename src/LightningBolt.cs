/*
 * Spawns a stationary lightning strike that damages each mage or knight entering its collider and
 * vanishes after duration seconds. Init must be called after spawning: it scales sprite and
 * collider by the spell size, plays the cast sound and schedules removal.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
    public float duration = 0.15f;
    private SoundCreate sndCreate;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }

    public void Init()
    {
        float spellScale = GameManager.Instance.Stats.spellSize;
        transform.localScale = new Vector3(spellScale, spellScale, 1);
        ScaleCollider(spellScale);
        sndCreate.CreateSound(sndCreate.lightningSound);
        Destroy(gameObject, duration);
    }

    private void ScaleCollider(float scale)
    {
        CapsuleCollider2D col = GetComponent<CapsuleCollider2D>();
        if (col != null)
        {
            // Adds a seventh of the spell size to width and a sixth to height: a size of 1.4 adds
            // 0.2 and about 0.23.
            col.size += new Vector2(scale / 7, scale / 6);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Nothing here destroys the bolt, so each enemy entering during its short life is hit;
        // walls are ignored.
        if (other.CompareTag("Mage"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Lightning Bolt hit mage");
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg / 3);
            sndCreate.CreateSound(sndCreate.lightnHitSound);
        }

        if (other.CompareTag("Archer"))
        {
            Debug.Log("Lightning Bolt hit Archer");
            sndCreate.CreateSound(sndCreate.magicBlockSound);
        }

        if (other.CompareTag("Knight"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Lightning Bolt hit Knight");
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg);
            sndCreate.CreateSound(sndCreate.lightnHitSound);
        }
    }
}
