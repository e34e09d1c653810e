using UnityEngine;

/// <summary>
/// DCObject with a string identifier set in the inspector.
/// </summary>
public class DCObjectWithID : DCObject
{
    // inspector 에서 지정되는 값
    public string objectID;
}
