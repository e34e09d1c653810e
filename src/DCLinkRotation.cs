/*
 * Copies an anchor object's world rotation onto this object every Update. The anchor can be set in
 * the inspector or through AnchorObj, which keeps the cached anchor Transform in step with it.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/rotation/rotation link to Object")]
public class DCLinkRotation : MonoBehaviour {
    public GameObject anchorObj;

	Transform myTransform;
	Transform anchorTransform;

    /// <summary>
    /// Assigning through the property refreshes anchorTransform. Setting the field directly after
    /// Awake leaves the old cached Transform in use.
    /// </summary>
    public GameObject AnchorObj
    {
        get
        {
            return anchorObj;
        }
        set
        {
            anchorObj = value;
            if (anchorObj == null)
            {
                anchorTransform = null;
            }
            else
            {
                anchorTransform = anchorObj.transform;
            }
        }
    }

   

    void Awake()
    {
        myTransform = transform;
        if (anchorObj != null)
		{
			anchorTransform = anchorObj.transform;
		}
    }

	
	
	public void Update() 
	{
        // The check uses Unity's null comparison on anchorObj, so a destroyed anchor stops the
        // copy.
        if (anchorObj == null)
            return;

        myTransform.rotation = anchorTransform.rotation;
		
	}
}
