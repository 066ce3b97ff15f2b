/*
 * Holds sound prefabs on one scene object that other scripts find by the SoundCreator tag;
 * CreateSound spawns a fresh copy of the given prefab on every call.
 */
using UnityEngine;

public class SoundCreate : MonoBehaviour
{
    public GameObject expSound, UpgradeSelect, menuBlip, deathSound, playerHitSound, levelUpSound, healSound;

    [Space(10)]
    public GameObject swordHit, bowHit, tink, crisp, magicBlockSound;

    [Space(10)]
    public GameObject swordSwing, lightningSound, explosionSound, fireSound, iceSound, bowSound, iceHitSound, fireHitSound, lightnHitSound;

    [Space(10)]
    public GameObject magicSound, flailSound;

    public void CreateSound(GameObject sound)
    {
        Debug.Log(sound.name);
        Instantiate(sound);
    }
}
