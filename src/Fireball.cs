/*
 * Moves a fireball in a straight line, damages the enemy it touches and explodes when it is
 * removed. Init must run after spawning: it sets the heading, schedules removal after travelTime,
 * scales sprite and collider by the spell size, and starts the coroutine that switches the
 * collider on. Hits destroy the fireball, and OnDestroy turns every removal, the timeout included,
 * into an explosion.
 */
using System.Collections;
using UnityEngine;

public class Fireball : MonoBehaviour
{
    public float speed = 8f;
    public float travelTime = 1.5f;
    public GameObject explosionPrefab;

    private Vector2 direction;
    private SoundCreate sndCreate;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
        // The collider stays off until ColliderOn runs 0.1 s after Init, so nothing is hit in that
        // first moment.
        GetComponent<CircleCollider2D>().enabled = false;
    }

    public void Init(Vector2 dir)
    {
        // Normalizing keeps the movement at speed units per second whatever the length of dir.
        direction = dir.normalized;
        Destroy(gameObject, travelTime);

        float spellScale = GameManager.Instance.Stats.spellSize;
        transform.localScale = new Vector3(spellScale, spellScale, 1);
        StartCoroutine(ColliderOn());
        ScaleCollider(spellScale);
        sndCreate.CreateSound(sndCreate.fireSound);
    }

    private void Update()
    {
        transform.position += (Vector3)(direction * speed * Time.deltaTime);
    }

    private IEnumerator ColliderOn()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<CircleCollider2D>().enabled = true;
    }

    private void ScaleCollider(float scale)
    {
        CircleCollider2D col = GetComponent<CircleCollider2D>();
        if (col != null)
        {
            // Grows the radius by a two-hundredth of the spell size on top of the prefab's radius:
            // a size of 2 adds 0.01.
            col.radius += scale / 200;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Mage"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Fireball hit mage");
            // Mages take a third of spellDmg and knights the full amount; archers take none and
            // only play the block sound.
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg / 3);
            Destroy(gameObject);
            sndCreate.CreateSound(sndCreate.fireHitSound);
        }

        if (other.CompareTag("Archer"))
        {
            Debug.Log("Fireball hit Archer");
            Destroy(gameObject);
            sndCreate.CreateSound(sndCreate.magicBlockSound);
        }

        if (other.CompareTag("Knight"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Fireball hit Knight");
            enemy.TakeDamage(GameManager.Instance.Stats.spellDmg);
            Destroy(gameObject);
            sndCreate.CreateSound(sndCreate.fireHitSound);
        }

        if (other.CompareTag("Wall"))
        {
            sndCreate.CreateSound(sndCreate.fireHitSound);
            Destroy(gameObject);
        }
    }
    private void OnDestroy()
    {
        Explode();
    }

    private void Explode()
    {
        if (explosionPrefab)
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
    }
}
