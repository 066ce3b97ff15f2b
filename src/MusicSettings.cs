/*
 * Keeps the music mixer level in step with a slider and saves the slider value in PlayerPrefs.
 * Start restores a saved value if there is one; otherwise it applies the slider's current value.
 */
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.UI;

public class MusicSettings : MonoBehaviour
{
    [SerializeField] private AudioMixer musicMixer;
    [SerializeField] private Slider musicSlider;

    private void Start()
    {
        if(PlayerPrefs.HasKey("musicVol"))
        {
            LoadVolume();
        }
        else
        {
            setSoundVolume();
        }
    }

   public void setSoundVolume()
    {
        float volume = musicSlider.value;
        // Converts the linear slider value to decibels: 1 gives 0 dB and 0.1 gives -20 dB.
        musicMixer.SetFloat("soundVolume", Mathf.Log10(volume) * 20);
        PlayerPrefs.SetFloat("musicVol", volume);
    }

    private void LoadVolume()
    {
        musicSlider.value = PlayerPrefs.GetFloat("musicVol");
        setSoundVolume();
    }
}
