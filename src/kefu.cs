/*
 * At start, fills the attached Text from the SDK's reply to the kefu query. It shows a fixed
 * contact line when the first field is 2 or 3, and a single space otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class kefu : MonoBehaviour
{
    private Text _text;
    void Awake()
    {
        _text = GetComponent<Text>();
        
    }
    // Start is called before the first frame update
    void Start()
    {

        string states = UnityCallSDK.U3dCallSDKReturnString(ADsID.kefu)[0];
        Debug.Log("state:" + states);

        if (states == "2"|| states == "3")
        {
            _text.text = "客服电话：4000000000";
        }
        
        else
        {
            _text.text = " ";
        }
    }
}
