/*
 * Scales the sprite so its height equals the main camera's orthographic size times scaleFit, with
 * the width following the screen's aspect ratio.
 */
using UnityEngine;

public class SpriteFitToScreen : MonoBehaviour
{
    public float scaleFit = 3.53f;
    void OnEnable()
    {
        ResizeSpriteToScreen();
    }

    void ResizeSpriteToScreen()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        

        if (sr == null)
        {       
            return;
        }
        
        // The scale is reset first, so the ratios below give the full scale needed. For example,
        // orthographicSize 5 gives a height of 17.65, which on a 1920x1080 screen gives a width of
        // about 31.38.
        transform.localScale = new Vector3(1, 1, 1);
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;
        
        float worldScreenHeight = Camera.main.orthographicSize * scaleFit;
        float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;

        transform.localScale = new Vector3(worldScreenWidth / width, worldScreenHeight / height, 1);
    }
}
