/*
 * Moves a fired arrow in a straight line and applies hits according to the tag of what it touches.
 * Bow calls Init right after spawning it. Init fixes the direction and speed, Update moves the
 * arrow each frame, and OnTriggerEnter2D deals damage, plays a sound and counts pierced targets.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    private Vector2 moveDir;
    private float speed;
    private int piercedTargets = 0;
    private SoundCreate sndCreate;
    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }
    public void Init(Vector2 direction)
    {
        // Normalized so that arrowSpd alone sets the distance per second; speed is read only here,
        // so arrow speed upgrades affect only arrows fired afterwards.
        moveDir = direction.normalized;
        speed = GameManager.Instance.Stats.arrowSpd;

        // Rotate arrow to face travel direction
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // An arrow that hits nothing is removed after three seconds.
        Destroy(gameObject, 3.0f);
        // The sprite is turned 45 degrees clockwise from the travel angle, so a shot straight
        // right (angle 0) ends up at -45.
        transform.rotation = Quaternion.Euler(0, 0, angle-45f);
    }

    private void Update()
    {
        transform.position += (Vector3)(moveDir * speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Mage"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Arrow hit mage");
            enemy.TakeDamage(GameManager.Instance.Stats.bowDmg);
            sndCreate.CreateSound(sndCreate.bowHit);
            piercedTargets++;
            
        }
        if(other.CompareTag("Archer"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Arrow hit Archer");
            // Archers take a third of bowDmg and mages take the full amount; knights take nothing
            // but still count as a pierced target.
            enemy.TakeDamage(GameManager.Instance.Stats.bowDmg/3);
            sndCreate.CreateSound(sndCreate.bowHit);
            piercedTargets++;
        }
        if(other.CompareTag("Knight"))
        {
            Debug.Log("Arrow hit Knight");
            sndCreate.CreateSound(sndCreate.tink);
            piercedTargets++;
        }
        if(other.CompareTag("Wall"))
        {
            sndCreate.CreateSound(sndCreate.tink);
            Destroy(gameObject);
        }

        // A wall destroys the arrow at once. Otherwise it passes through pierceCount targets and
        // is destroyed on the next one, so with pierceCount 1 the second target hit ends it.
        if (piercedTargets > GameManager.Instance.Stats.pierceCount)
        {
            Destroy(gameObject);
        }
    }
}
