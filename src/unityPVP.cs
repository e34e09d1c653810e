using UnityEngine;

public class unityPVP : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Each Start counts one finished musket PvP game. A missing key reads as 0.
        int count = PlayerPrefs.GetInt("FinishGame_MusketsPVP_1_1_1");
        count++;
        UnityCallSDK.U3dCallSDKGameProgress("FinishGame_MusketsPVP_1_1_1", null, null, null, null);
        PlayerPrefs.SetInt("FinishGame_MusketsPVP_1_1_1", count);
        Debug.Log("步枪");
    }

    // Update is called once per frame
    void Update () {
	
	}
}
