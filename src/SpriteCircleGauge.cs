/*
 * Draws a CircleGauge on a SpriteRenderer. SetUI caches the renderer's material. UpdateCircle
 * pushes fillAmt to the shader's _Fill and blends the sprite color from colorStart to colorEnd,
 * each only when the value has changed.
 */
using UnityEngine;

public class SpriteCircleGauge : CircleGauge
{
    public SpriteRenderer circleGaugeRanderer;
    private Material mat;
    public override void SetUI()
    {
        mat = circleGaugeRanderer.material;
    }

    public override void UpdateCircle(float time)
    {
        // Nothing is drawn until SetUI has run.
        if(mat == null)
        {
            return;
        }
        if (oldfill != fillAmt)
        {
            mat.SetFloat("_Fill", fillAmt);
            oldfill = fillAmt;
        }

        if (oldcolor != colorAmt)
        {
            circleGaugeRanderer.color = Color.Lerp(colorStart, colorEnd, colorAmt);
            oldcolor = colorAmt;
        }
    }
}
