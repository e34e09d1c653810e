/*
 * Scales outer and inner circle bones by a score and makes the material's color blink between two
 * colors along an animation curve, timed from when the object was enabled.
 */
using UnityEngine;

public class CircleHighlight : MonoBehaviour 
{
	public Vector2[] circleScale;

	public Transform outterBone;
	public Transform innerBone;
	public Color color1;
	public Color color2;

	public AnimationCurve blinkCurve;

	public Renderer render;

	private float startTime;
	private Material mat;

	void OnEnable()
	{
		startTime = Time.time;
		// This is the shared material, so the color change shows on every renderer that uses it.
		mat = render.sharedMaterial;
	}

	public void UpdateCircle(int score)
	{
		// Score 1 uses entry 0, and scores out of range are clamped to the ends: with three
		// entries, score 0 uses entry 0 and score 5 uses entry 2. The x value scales the outer
		// bone and y the inner bone.
		outterBone.localScale = Vector3.one * circleScale [Mathf.Clamp (score - 1, 0, circleScale.Length - 1)].x;
		innerBone.localScale = Vector3.one * circleScale [Mathf.Clamp (score - 1, 0, circleScale.Length - 1)].y;
	}

	void Update()
	{
		// The curve is read at the seconds since enable and gives the blend from color1 to color2.
		float ratio = blinkCurve.Evaluate (Time.time - startTime);
		mat.SetColor ("_Color", Color.Lerp (color1, color2, ratio));
	}
}
