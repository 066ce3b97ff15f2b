/*
 * Base behaviour for enemies that chase the player with A* pathfinding and attack when in range.
 * Start finds the player, takes its health from GameManager and configures AIPath. Each frame,
 * Update advances the cooldown and either attacks through the virtual PerformAttack or re-enables
 * pathing toward the player. Enough damage leads to a single Die call, which disables physics,
 * adds score, spawns XP and maybe a health pickup. The object is then destroyed once the death
 * animation ends.
 */
using UnityEngine;
using System.Collections;
using System;
using Pathfinding;


[RequireComponent(typeof(Seeker), typeof(AIPath))]
public class Enemy : MonoBehaviour
{
    public int damage = 1;
    public float moveSpeed = 2f;

    [Header("Attack Settings")]
    public float attackRange = 5f;
    public float atkCooldown = 2f;
    /// <summary>
    /// Grows by frame time and is reset to 0 on each attack; a new attack fires once it reaches
    /// atkCooldown.
    /// </summary>
    protected float attackTimer;

    [Header("Stats")]
    public int currentHealth;

    [Header("Exp Prefab")]
    [SerializeField] private GameObject xpPrefab;

    [Header("Health Pickup Prefab")]
    [SerializeField] private GameObject healthPickupPrefab;
    [Range(0f, 1f)]
    public float healthDropChance = 0.1f; // 10% chance to drop a health pickup

    protected Transform player;
    private AIPath path;

    public Animator anim;

    private bool isDead = false;

    public int scoreGiven;

    protected virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        anim = GetComponent<Animator>();

        // Health comes from GameManager, so any currentHealth value set in the inspector is
        // overwritten here.
        currentHealth = GameManager.Instance.enemyHealth;

        //Declaring A*
        path = GetComponent<AIPath>();
        path.maxSpeed = moveSpeed;
        path.enabled = true;
        path.orientation = OrientationMode.YAxisForward;
        path.enableRotation = false;
    }
    protected virtual void Update()
    {

        // Pathing is also switched off, so the enemy stops when the player is missing, this enemy
        // is dying, or the game reports the player dead.
        if (player == null || isDead || GameManager.Instance.isDead)
        {
            path.enabled = false;
            return;
        }
        attackTimer += Time.deltaTime;

        Vector2 myPosition = transform.position;

        // Knights measure distance from the sprite's visual centre rather than the transform
        // pivot.
        if (CompareTag("Knight"))
        {
            myPosition = GetComponent<SpriteRenderer>().bounds.center;
        }

        float distance = Vector2.Distance(myPosition, player.position);

        //Attack!!!!!
        if (distance <= attackRange && attackTimer >= atkCooldown)
        {
            attackTimer = 0f;
            PerformAttack();

            // Non-knights stand still after attacking, and pathing resumes only when the player
            // moves beyond attackRange. While the player is in range but the cooldown is not
            // ready, the path is left as it was.
            if (!CompareTag("Knight"))
            {
                path.enabled = false;
            }
        }
        else if (distance > attackRange)
        {
            path.enabled = true;
            //Lock onto player
            if (path.enabled) //Only perform movement if the path is enabled
            {
                if (path.desiredVelocity.x != 0) //Prevent flipping when not moving
                {
                    Vector3 scale = transform.localScale;

                    // Faces the sprite toward its movement while keeping its size; for example,
                    // scale.x 2 with desiredVelocity.x -0.5 becomes -2.
                    scale.x = Mathf.Sign(path.desiredVelocity.x) * Mathf.Abs(scale.x);

                    transform.localScale = scale;
                }
            }
            path.destination = player.position;
        }
    }
    protected virtual void PerformAttack()
    {

    }
    public virtual void TakeDamage(int amount)
    {
        currentHealth -= amount;

        if (currentHealth > 0)
        {
            anim.SetTrigger("Hurt");
        }

        // The isDead check stops Die from running again if damage arrives during the death
        // animation.
        if (currentHealth <= 0 && !isDead)
        {
            Die();
        }
    }

    protected virtual void Die()
    {
        Rigidbody2D EnemyRB = GetComponent<Rigidbody2D>();
        GetComponent<CapsuleCollider2D>().enabled = false;
        EnemyRB.simulated = false;

        anim.SetTrigger("Death");
        isDead = true;

        path.enabled = false;

        //Add Score
        GameManager.Instance.Score += scoreGiven;

        //Spawn exp at the enemy's position
        Instantiate(xpPrefab, transform.position, Quaternion.identity);

        //Attempt to drop health pickup
        if (UnityEngine.Random.value <= healthDropChance && healthPickupPrefab != null)
        {
            Instantiate(healthPickupPrefab, transform.position, Quaternion.identity);
        }

        StartCoroutine(WaitForDeathAnimation());
    }

    private IEnumerator WaitForDeathAnimation()
    {
        //Wait until the "Death" animation starts playing
        yield return new WaitUntil(() => anim.GetCurrentAnimatorStateInfo(0).IsName("Death"));

        //Get the length of the current animation clip and wait for it to finish
        float deathAnimLength = anim.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(deathAnimLength);

        //Then destroy the GameObject
        Destroy(gameObject);
    }
}
