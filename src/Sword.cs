/*
 * Runs one melee attack in one of three forms chosen by Init: a slash that sweeps an arc, a spin
 * that turns a full circle, or a thrust that flies straight. Update animates slash and spin,
 * rotating the sword from startAngle across sweepAngle over swingDuration and destroying it at the
 * end; thrust moves through its Rigidbody2D and is removed after 0.5 s.
 */
using UnityEngine;

public class Sword : MonoBehaviour
{
    public float swingDuration = 0.2f;

    private float startAngle;
    private float sweepAngle;
    private CombatModifiers.SlashType slashType;
    private float elapsed;
    private SoundCreate sndCreate;
    private float speed = 10f;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }

    public void Init(Vector2 dir, CombatModifiers.SlashType type, float atkSpd)
    {
        slashType = type;

        switch (slashType)
        {
            case CombatModifiers.SlashType.Slash:
                // Slash: 120° sweep starting 90° before the aim direction
                startAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
                sweepAngle = 120f;
                // atkSpd divides the base time: at 2 a slash lasts 0.1 s and a spin 0.25 s.
                swingDuration = 0.2f / atkSpd;
                transform.rotation = Quaternion.Euler(0, 0, startAngle);
                break;

            case CombatModifiers.SlashType.Spin:
                // Spin: full 360° sweep around center
                startAngle = 0f;
                sweepAngle = 360f;
                swingDuration = 0.5f / atkSpd;
                transform.rotation = Quaternion.identity;
                break;

            case CombatModifiers.SlashType.Thrust:
                // Align sword to direction for Thrust
                float thrustAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Euler(0, 0, thrustAngle - 45f);
                // Velocity is dir times 10, so a unit-length dir moves 10 units per second.
                GetComponent<Rigidbody2D>().linearVelocity = dir * speed;
                Destroy(gameObject, 0.5f);
                break;
        }
        sndCreate.CreateSound(sndCreate.swordSwing);
    }

    private void Update()
    {
        if (slashType == CombatModifiers.SlashType.Thrust)
            return; // Thrust handles itself via Rigidbody

        elapsed += Time.deltaTime;
        // Clamping lets the last frame land exactly on the sweep's end before the sword is
        // destroyed.
        float progress = Mathf.Clamp01(elapsed / swingDuration);
        float currentAngle = startAngle + (sweepAngle * progress);
        transform.rotation = Quaternion.Euler(0, 0, currentAngle);

        if (progress >= 1f)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Archers take full meleeDmg and knights a third; mages take none and only play the tink
        // sound.
        if (other.CompareTag("Mage"))
        {
            Debug.Log("Sword hit mage");
            sndCreate.CreateSound(sndCreate.tink);
        }

        if (other.CompareTag("Archer"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Sword hit Archer");
            enemy.TakeDamage(GameManager.Instance.Stats.meleeDmg);
            sndCreate.CreateSound(sndCreate.swordHit);
        }

        if (other.CompareTag("Knight"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
            Debug.Log("Sword hit Knight");
            enemy.TakeDamage(GameManager.Instance.Stats.meleeDmg / 3);
            sndCreate.CreateSound(sndCreate.swordHit);
        }
    }
}
