using UnityEngine;

/// <summary>
/// Plain holder that pairs a player id and name with a long value.
/// </summary>
public class LPlayerInfo
{
    public string userID;
    public string userName;
    public long value;

    public LPlayerInfo() { }

    public LPlayerInfo(string userID, string userName, long value)
    {
        this.userID = userID;
        this.userName = userName;
        this.value = value;
    }
}
