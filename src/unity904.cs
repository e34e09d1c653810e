using UnityEngine;

public class unity904 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Public so a UI event can call it. It sends "904" on each call.
    /// </summary>
    public void Open904()
    {
        UnityCallSDK.U3dCallSDK("904");
    }
}
