/*
 * Plain string holders. UnityCallSDK.ThreadGetState fills Data from the JSON status replies it
 * receives.
 */
using UnityEngine;

public class AdsState
{//Id状态
    public string id;
    public string state;
}
public class Data
{//消息
    public string id;
    public string state;
    public string timeInterval;
    public string totalClickTime;
    public string act;
}
