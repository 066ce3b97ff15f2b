/*
 * Writes both dropdowns' selected indices into a label when the button is clicked. A value of -1
 * on the placeholder dropdown means nothing has been chosen yet, and that case shows an error
 * instead; only that dropdown is checked.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value > -1
            ? "Selected values:\n" +
                dropdownWithoutPlaceholder.value.ToString() + " - " +
                dropdownWithPlaceholder.value.ToString()
            : "Error: Please make a selection";
    }
}
