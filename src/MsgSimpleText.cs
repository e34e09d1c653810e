using UnityEngine;
using UnityEngine.UI;

public class MsgSimpleText : MonoBehaviour
{

    string popSound;
    public Text msgText;

    /// <summary>
    /// A null or empty sound name falls back to "uiPop".
    /// </summary>
    public void PopSound()
    {
        if (!string.IsNullOrEmpty(popSound))
        {
            DCUtility.soundPopAtOrigin(popSound);
        }
        else
        {
            DCUtility.soundPopAtOrigin("uiPop");
        }
    }

    public void Init(string msg, string soundName = "")
    {
        this.msgText.text = msg;
        popSound = soundName;
    }


}
