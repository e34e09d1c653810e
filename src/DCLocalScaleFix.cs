/*
 * Reassigns the local scale to its own current value on every Update, using the Transform cached
 * in Awake.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/scaleFix")]
public class DCLocalScaleFix : MonoBehaviour {

    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

	void Update ()
    {
        myTransform.localScale = myTransform.localScale;
	}
}
