using UnityEngine;


public class unity905 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Passes the string to UnityCallSDK.U3dCallSDK without interpreting it.
    /// </summary>
    public void Open905()
    {
        UnityCallSDK.U3dCallSDK("905");
    }
}
