/*
 * Pulls an experience orb toward the player once it is within gatherRange. On contact it adds its
 * xpValue to GameManager.Exp, plays a sound and removes itself.
 */
using UnityEngine;

public class ExperienceOrb : MonoBehaviour
{
    public float gatherRange = 15f;
    public float speed = 5f;
    public int xpValue = 1;

    private SoundCreate sndCreate;
    private Transform player;

    private void Start()
    {
        player = GameManager.Instance.PlayerInstance.transform;
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
        // Read only here, so later player speed upgrades don't change orbs that already exist.
        speed = GameManager.Instance.PlayerInstance.GetComponent<PlayerController>().moveSpeed+1; // orb moves faster than the player
    }

    private void Update()
    {
        if (player == null)
        {
            return;
        }

        // Outside gatherRange the orb stays still. MoveTowards never overshoots, so the orb stops
        // on the player's position.
        if (Vector2.Distance(transform.position, player.position) < gatherRange)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            GameManager.Instance.Exp += xpValue;
            sndCreate.CreateSound(sndCreate.expSound);

            Destroy(gameObject);
        }
    }
}
