/*
 * Shows a slider's value in a text label as a whole number, updates it on every change and removes
 * its listener when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SliderValueDisplay : MonoBehaviour
{
    [SerializeField] private Slider slider;
    [SerializeField] private TMP_Text valueText;

    // Start is called before the first frame update
    void Start()
    {
        UpdateText(slider.value);
        
        Debug.Log(valueText);
        Debug.Log(slider.value);

    slider.onValueChanged.AddListener(UpdateText);
    }

    void UpdateText(float value)
    {
        // The cast truncates, so 7.9 shows as 7.
        valueText.text = ((int)value).ToString();
    }
    void OnDestroy()
    {
        slider.onValueChanged.RemoveListener(UpdateText);
    }
}
