using UnityEngine;
using UnityEngine.UI;

public class MsgTownLvUp : MonoBehaviour
{

    public DCTab nameTab;
    public DCTab imageTab;

    public Text levelupText;

    public void PopSound()
    {
        DCUtility.soundPopAtOrigin("levelUp");
    }

    /// <summary>
    /// type selects the same index on both tabs.
    /// </summary>
    public void Init(int type, int level)
    {
        nameTab.TabSelect(type);
        imageTab.TabSelect(type);

        // level is zero-based, so level 2 shows "Lv3".
        this.levelupText.text = string.Format("Lv{0}", level + 1);
    }


}
