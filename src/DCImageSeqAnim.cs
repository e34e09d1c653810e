/*
 * Flips an Image through a sprite sequence. The curve maps scaled elapsed time since enable to a 0
 * to 1 position in the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCImageSeqAnim : MonoBehaviour
{
    public Sprite[] spriteSeq;
    public float animSpeed = 1.0f;
    public AnimationCurve animCurve;
    private float startTime;
    public Image imgSprite;

    void OnEnable()
    {
        startTime = Time.time;
    }

    void Update()
    {
        float t = animCurve.Evaluate((Time.time - startTime) * animSpeed);
        // Example: t 0.5 with 8 sprites picks index 4. A t of 1 gives 8, which is clamped to 7.
        imgSprite.sprite = spriteSeq[Mathf.Clamp(Mathf.FloorToInt(t * spriteSeq.Length), 0, spriteSeq.Length - 1)];
        imgSprite.SetNativeSize();
    }
}
