/*
 * Draws an immediate-mode debug panel with one status label and a column of buttons. The buttons
 * start music playback, set music volume, and query or show ads through the Unity Ads and AdMob
 * handler singletons. Button results are written to statusText, which the label at the top shows
 * on the following GUI passes.
 */
using UnityEngine;

public class GUITestButton : MonoBehaviour
{
    public AudioClip sound;
    /// <summary>
    /// A single rect is reused for every control: OnGUI resets x, y, width and height on each pass,
    /// then moves y down one row before each button.
    /// </summary>
    Rect rect = new Rect();
    string statusText;

    string VSname;
    string roomName;
    float totalScore;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // This changes the label style of the shared GUI skin, so other labels drawn with the same
        // skin also use size 30.
        GUI.skin.label.fontSize = 30;


        // OnGUI can run several times per frame, so y is reset here rather than carried over. On a
        // 1000 px tall screen, y starts at 100 and the row height is 1000*0.1*2/3 ≈ 66.7, so the
        // next control sits at 176.7.
        rect.x = 35;
        rect.y = Screen.height / 10;
        rect.width = Screen.width * 0.3f;
        rect.height = Screen.height * 0.1f * 2.0f / 3.0f;
        GUI.Label(rect, statusText);
        rect.y += rect.height + 10;
        if (GUI.Button(rect, "Play music"))
        {
            MusicManager.play(sound, 0, 0);
        }
        rect.y += rect.height + 10;
        if (GUI.Button(rect, "Play music 0"))
        {
            MusicManager.setVolume(0, 0);
        }
        rect.y += rect.height + 10;
        if (GUI.Button(rect, "Play music 1"))
        {
            MusicManager.setVolume(1, 0);
        }

        rect.y += rect.height + 10;
        if(GUI.Button(rect, "unity is ready?"))
        {
            // statusText is shown by the label above the buttons, so each result appears on the
            // next GUI pass.
            statusText = "is Ready ? " + UnityAdsHandler.Instance.IsReady();
        }

        rect.y += rect.height + 10;
        if (GUI.Button(rect, "show unityads"))
        {
            statusText = "show unityads";
            // The label first shows "show unityads"; when the handler invokes the callback, the
            // text is replaced with the success flag.
            UnityAdsHandler.Instance.ShowRewardedAd((success) =>
            {
                statusText = "show unity :" + success;
            });
        }

        rect.y += rect.height + 10;
        if (GUI.Button(rect, "RequestInterstitial"))
        {
            AdmobHandler.Instance.RequestInterstitial();
        }

        rect.y += rect.height + 10;
        if (GUI.Button(rect, "ShowInterstitial"))
        {
            AdmobHandler.Instance.ShowInterstitial(null);
        }

        rect.y += rect.height + 10;
        if (GUI.Button(rect, "RequestRewardVideo"))
        {
            AdmobHandler.Instance.RequestRewardVideo();
        }

        rect.y += rect.height + 10;
        if (GUI.Button(rect, "ShowRewardVideo"))
        {
            AdmobHandler.Instance.ShowRewardVideo(null);
        }
    }

    /// <summary>
    /// Handler for FirebaseDBManager's OnVSPlayerChange event; it unsubscribes itself, so each
    /// subscription handles at most one change.
    /// </summary>
    void VSPlayerChange(string name)
    {
        Debug.Log("VSPlayerChange : " + name);
        VSname = "vs plyaer : " + name;
        FirebaseDBManager.Instance.OnVSPlayerChange.OnAction -= VSPlayerChange;
    }
}
