/*
 * Sets an Image's color to startColor on enable. With everyFrame set, it overwrites the color each
 * frame, so other changes last at most one frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCImageSetColor : MonoBehaviour
{
    public Image img;
    public Color startColor;
    public bool everyFrame = false;

    void OnEnable()
    {
        if (img == null)
        {
            img = gameObject.GetComponent<Image>();
        }
        img.color = startColor;
    }

    void Update()
    {
        if (everyFrame)
            img.color = startColor;
    }
}
