/*
 * Spawns the arrows for one bow shot and then removes the bow object. PlayerCombat instantiates
 * the bow and calls Init. Init fires according to the current bow fire mode, plays the bow sound
 * and schedules the bow's own destruction after timeToDespawn.
 */
using System.Collections;
using UnityEngine;

public class Bow : MonoBehaviour
{
    [Header("Bow Settings")]
    public float timeToDespawn = 0.5f;
    public GameObject arrowPrefab;
    public Transform firePoint;
    private SoundCreate sndCreate;
    private void Awake()
    {
        sndCreate = GameObject.FindGameObjectWithTag("SoundCreator").GetComponent<SoundCreate>();
    }
    public void Init(Vector2 direction)
    {   
        FireArrows(direction);
        sndCreate.CreateSound(sndCreate.bowSound);
        Destroy(gameObject, timeToDespawn);
    }

    public void FireArrows(Vector2 dir)
    {
        // Spread modes fan the arrows symmetrically around the aim: 0 and ±15 degrees for three
        // arrows, and 0, ±10 and ±20 for five.
        switch(GameManager.Instance.CombatModifiers.bowFireMode)
        {
            case CombatModifiers.BowFireMode.Single:
                FireArrow(dir);
            break;
            case CombatModifiers.BowFireMode.Spread3:
                FireArrow(dir);
                FireArrow(RotateVector(dir, 15f));
                FireArrow(RotateVector(dir, -15));
            break;
            case CombatModifiers.BowFireMode.Spread5:
                FireArrow(dir);
                FireArrow(RotateVector(dir, 10f));
                FireArrow(RotateVector(dir, -10f));
                FireArrow(RotateVector(dir, 20));
                FireArrow(RotateVector(dir, -20f));
            break;
            case CombatModifiers.BowFireMode.Burst:
                // Burst runs as a coroutine on this bow, and destroying the bow stops the
                // coroutine. Its shots at 0, 0.2 and 0.4 seconds therefore all fire only while
                // timeToDespawn stays above 0.4.
                StartCoroutine(BurstFire(dir));
            break; 
        }
       
    }

    private void FireArrow(Vector2 direction)
    {
        GameObject arrow = Instantiate(arrowPrefab, firePoint.position, Quaternion.identity);
        arrow.GetComponent<Arrow>().Init(direction);
    }

    private IEnumerator BurstFire(Vector2 dir)
    {
        for (int i = 0; i < 3; i++)
        {
            FireArrow(dir);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// A standard 2D rotation, counterclockwise for positive degrees: (1,0) rotated by 90 gives
    /// (0,1).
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
}
