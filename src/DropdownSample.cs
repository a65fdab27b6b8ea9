/*
 * When the button is clicked, shows the two dropdowns' selected indices in a text field.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // A value of -1 on the placeholder dropdown gives the error text; otherwise values 2 and 0
        // show "Selected values:\n2 - 0".
        text.text = (dropdownWithPlaceholder.value > -1) ?
            "Selected values:\n"
            + dropdownWithoutPlaceholder.value
            + " - " + dropdownWithPlaceholder.value

        : "Error: Please make a selection";
    }
}
