using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// If the start flag is unset, jump back to build index 0.
/// </summary>
public class JumpTo0Scene : MonoBehaviour
{
    private void Awake()
    {
        if (!StartFlag.isStart)
        {
            SceneManager.LoadScene(0);
        }
    }




}
