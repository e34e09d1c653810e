/*
 * On each enable, sends a fixed code to the SDK, but only when the linked Player object is active.
 */
using UnityEngine;

public class unity999 : MonoBehaviour
{
    public GameObject Player;

    void OnEnable()
    {
        if (Player.activeSelf)
        {
            UnityCallSDK.U3dCallSDK("904");
        }
    }

    
}
