using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop widget showing the selected item's option: its localized name and its value as a
/// percentage, e.g. Stability 0.2 shows "+20%".
/// </summary>
public class ItemOptionUI : MonoBehaviour
{
    public Text optionNameText;
    public Text optionValueText;

    public void Init(ItemOption itemOption)
    {
        // An item whose option value is 0 gives no bonus, so the widget is hidden.
        gameObject.SetActive(itemOption.optionValue != 0f);

        // The localization key is the option type's name, e.g. "barrelScale".
        optionNameText.text = Localization.Get(itemOption.optionType.ToString());
        optionValueText.text = string.Format("+{0}%", Mathf.RoundToInt(itemOption.optionValue * 100f));
    }
}
