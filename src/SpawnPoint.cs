/*
 * Asks GameManager to create the player at the assigned spawn transform on Start.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField] private Transform spawnPoint;
    void Start()
    {
        GameManager.Instance.InstantiatePlayer(spawnPoint);
    }
}
