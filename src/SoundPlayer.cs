using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The source must start playing by the first Update, or its object is destroyed at once.
        if(!audioSource.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
