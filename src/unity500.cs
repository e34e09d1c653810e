using UnityEngine;

public class unity500 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Sends "500" once. OnEnable runs before Start, so "904" is sent first and then on every
        // re-enable.
        UnityCallSDK.U3dCallSDK("500");
    }

    void OnEnable()
    {
        UnityCallSDK.U3dCallSDK("904");
    }
    // Update is called once per frame
    void Update()
    {
       
    }

    void OnDestroy()
    {
    }
}
