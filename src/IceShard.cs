/*
 * Flies an ice shard straight along its aim, damaging each enemy it passes through and stopping
 * only at walls. Init sets the heading, turns the sprite to face it, scales sprite and collider by
 * the spell size and schedules removal after lifespan; Awake also schedules a 2.5 s removal, and
 * the earlier of the two takes effect.
 */
using UnityEngine;

public class IceShard : MonoBehaviour
{
    public float speed = 10f;
    public float lifespan = 2f;

    private Vector2 direction;
    private SoundCreate sndCreate;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
        Destroy(gameObject, 2.5f);
    }

    public void Init(Vector2 dir)
    {
        direction = dir.normalized;
        Destroy(gameObject, lifespan);
        transform.right = direction;
        float spellScale = GameManager.Instance.Stats.spellSize;
        transform.localScale = new Vector3(spellScale, spellScale, 1);
        ScaleCollider(spellScale);
    }

    private void Update()
    {
        transform.position += (Vector3)(direction * speed * Time.deltaTime);
    }

    private void ScaleCollider(float scale)
    {
        CapsuleCollider2D col = GetComponent<CapsuleCollider2D>();
        if (col != null)
        {
            // Width grows by a tenth and height by a fifteenth of the spell size: a size of 1.5
            // adds 0.15 and 0.1.
            col.size += new Vector2(scale / 10, scale / 15);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Damage follows the fireball's split: a third of spellDmg for mages, the full amount for
        // knights, none for archers.
        if (other.CompareTag("Mage"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Ice Shard hit mage");
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg / 3);
            sndCreate.CreateSound(sndCreate.iceHitSound);
        }

        if (other.CompareTag("Archer"))
        {
            Debug.Log("Ice Shard hit Archer");
            sndCreate.CreateSound(sndCreate.magicBlockSound);
        }

        if (other.CompareTag("Knight"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Ice Shard hit Knight");
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg);
            sndCreate.CreateSound(sndCreate.iceHitSound);
        }

        if (other.CompareTag("Wall"))
        {
            sndCreate.CreateSound(sndCreate.iceHitSound);
            Destroy(gameObject);
        }
    }
}
