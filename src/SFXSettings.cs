/*
 * Keeps the sound-effects mixer level in step with a slider and saves the slider value in
 * PlayerPrefs. Start restores a saved value or applies the slider's current one.
 */
using UnityEngine.Audio;
using UnityEngine;
using UnityEngine.UI;

public class SFXSettings : MonoBehaviour
{
    [SerializeField] private AudioMixer sfxMixer;
    [SerializeField] private Slider sfxSlider;

    private void Start()
    {
        if(PlayerPrefs.HasKey("sfxVol"))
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
        float volume = sfxSlider.value;
        // Mixer volume is in decibels, so the linear value is converted: 0.5 gives about -6 dB.
        sfxMixer.SetFloat("sfxVolume", Mathf.Log10(volume) * 20);
        PlayerPrefs.SetFloat("sfxVol", volume);
    }

    private void LoadVolume()
    {
        sfxSlider.value = PlayerPrefs.GetFloat("sfxVol");
        setSoundVolume();
    }
}
