/*
 * Component whose per-frame Update is empty, so it takes no action.
 */
using UnityEngine;

public class BackToQuit : MonoBehaviour
{
    void Update()
    {
    }
}
