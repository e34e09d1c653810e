using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A simple toaster message with an image beside the text.
/// </summary>
public class ImgMsgText : MsgSimpleText
{
    public Image msgImage;

    public void Init(Sprite spr, string msg, string soundName = "")
    {
        this.msgImage.sprite = spr;
        Init(msg, soundName);
    }
}
