/*
 * Carries out the player's three attack types when PlayerController requests them: sword swings,
 * bow shots and spells. Each attack has its own timer, which Update advances every frame. A
 * request is ignored until its timer reaches the base cooldown divided by the matching speed stat,
 * and firing resets the timer to zero. All three attacks aim at the mouse position in world space
 * and spawn their prefab a set offset from the player in that direction.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour
{
    private SoundCreate sndCreate;

    //bow
    public float bowOffset = 0.5f;
    public GameObject bowPrefab;
    [SerializeField] private float baseBowCooldown = 1.0f;
    private float bowTimer = 0f; //cooldown timer counter

    //sword
    public float swordOffset = 0.5f;
    public GameObject swordPrefab;
    [SerializeField] private float baseMeleeCooldown = 1.0f;
    private float meleeTimer = 0f;

    //magic
    public float spellOffset = 0.5f;
    public GameObject fireBallPrefab;
    public GameObject lightningBoltPrefab;
    public GameObject iceShardPrefab;
    [SerializeField] private float baseSpellCooldown = 1.0f;
    private float spellTimer = 0f;

    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }
    public void FireBow()
    {
        float attackSpd = GameManager.Instance.Stats.bowAtkSpd;
        // With baseBowCooldown 1 and bowAtkSpd 2, the bow can fire every 0.5 seconds; requests in
        // between return without effect.
        float effectiveCooldown = baseBowCooldown / attackSpd;

        if (bowTimer < effectiveCooldown)
        {
            return; 
        }

        bowTimer = 0f;
        Vector2 direction = GetMouseDirection();

        Vector2 spawnPos = (Vector2)transform.position + direction * bowOffset;
        // Turns the bow to face the aim, then adds a fixed 220 degree turn on top of that.
        Quaternion rotation = Quaternion.FromToRotation(Vector3.right, direction) * Quaternion.Euler(0f, 0f, 220f);

        GameObject bowInstance = Instantiate(bowPrefab, spawnPos, rotation);
        // Parenting with worldPositionStays keeps the spawn position and makes the bow move with
        // the player until it despawns.
        bowInstance.transform.SetParent(transform, true);
        bowInstance.GetComponent<Bow>().Init(direction);
    }

    public void FireSword()
    {
        float attackSpd = GameManager.Instance.Stats.meleeAtkSpd;
        float effectiveCooldown = baseMeleeCooldown / attackSpd;

        if (meleeTimer < effectiveCooldown)
        {
            return; 
        }

        meleeTimer = 0f;
        Vector2 direction = GetMouseDirection();
        Vector2 spawnPos = (Vector2)transform.position + direction * swordOffset;

        // Calculate rotation angle
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.Euler(0f, 0f, angle);

        // Spawn the sword prefab
        GameObject swordInstance = Instantiate(swordPrefab, spawnPos, rotation);
        // Thrust swords stay where they were spawned. Other slash types are parented so they
        // follow the player during the swing.
        if(GameManager.Instance.CombatModifiers.slashType != CombatModifiers.SlashType.Thrust)
        {
            swordInstance.transform.SetParent(transform, true);
        }
        float scale = GameManager.Instance.Stats.meleeSize;
        // meleeSize scales the whole sword, and the box collider grows a further meleeSize/50 in
        // local units, so size 2 adds 0.04 to each dimension.
        swordInstance.transform.localScale = new Vector3(scale, scale, 1f);
        swordInstance.GetComponentInChildren<BoxCollider2D>().size += new Vector2(scale/50f,scale/50f);
        swordInstance.GetComponent<Sword>().Init(direction, GameManager.Instance.CombatModifiers.slashType, attackSpd);
    }

    public void CastSpell()
    {
        float attackSpd = GameManager.Instance.Stats.castingSpd;
        float effectiveCooldown = baseSpellCooldown / attackSpd;

        if (spellTimer < effectiveCooldown)
        {
            return;
        }

        spellTimer = 0f;
        Vector2 direction = GetMouseDirection();
        Vector2 spawnPos = (Vector2)transform.position + direction * spellOffset;

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.Euler(0f, 0f, angle);

        // The fireball and lightning branches share spawnPos and rotation; the ice fan computes a
        // rotation for each shard.
        switch (GameManager.Instance.CombatModifiers.spellType)
        {
            case CombatModifiers.SpellType.Fireball:
                GameObject fireBall = Instantiate(fireBallPrefab, spawnPos, rotation);
                fireBall.GetComponent<Fireball>().Init(direction);
            break;

            case CombatModifiers.SpellType.LightningBolt:
                GameObject lightningBolt = Instantiate(lightningBoltPrefab, spawnPos, rotation);
                lightningBolt.GetComponent<LightningBolt>().Init();
            break;

            case CombatModifiers.SpellType.IceFan:
                CastIceFan(spawnPos, direction);
            break;

            default:
            break;
        }
    }

    private void CastIceFan(Vector2 spawnPos, Vector2 direction)
    {
        sndCreate.CreateSound(sndCreate.iceSound);

        // Five shards spread 10 degrees apart, from 20 degrees clockwise to 20 degrees
        // counterclockwise of the aim, all from the same spawn point.
        float[] angles = { -20f, -10f, 0f, 10f, 20f };
        foreach (float baseAngle in angles)
        {
            Vector2 fanDir = RotateVector(direction, baseAngle);

            float angle = Mathf.Atan2(fanDir.y, fanDir.x) * Mathf.Rad2Deg;
            Quaternion rotation = Quaternion.Euler(0f, 0f, angle);

            GameObject shardObj = Instantiate(iceShardPrefab, spawnPos, rotation);
            IceShard shard = shardObj.GetComponent<IceShard>();
            shard.Init(fanDir);
        }
    
    }

    /// <summary>
    /// The same counterclockwise rotation as in Bow: a positive angle turns the vector left.
    /// </summary>
    private Vector2 RotateVector(Vector2 v, float degrees)
    {
        float radians = degrees * Mathf.Deg2Rad;
        float sin = Mathf.Sin(radians);
        float cos = Mathf.Cos(radians);

        float tx = v.x * cos - v.y * sin;
        float ty = v.x * sin + v.y * cos;
        return new Vector2(tx, ty);
    }
    
    private Vector2 GetMouseDirection()
    {
        Vector3 mouseScreenPos = UnityEngine.InputSystem.Mouse.current.position.ReadValue();
        // ScreenToWorldPoint needs a depth from the camera. The absolute camera z gives the
        // distance to the z = 0 plane when the camera looks along the z axis.
        mouseScreenPos.z = Mathf.Abs(Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mouseScreenPos);
        
        mouseWorldPos.z = 0f;

        // Normalized so that the offsets act along a unit direction, however far away the cursor
        // is.
        return ((Vector2)(mouseWorldPos - transform.position)).normalized;
    }

    private void Update()
    {
        // Timers keep growing while idle, so after a pause longer than the cooldown the next
        // request fires at once.
        meleeTimer += Time.deltaTime;
        bowTimer += Time.deltaTime;
        spellTimer += Time.deltaTime;
    }

}
