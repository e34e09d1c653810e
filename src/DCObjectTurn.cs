/*
 * Its single public method, TurnOff, deactivates the GameObject this component is on.
 */
using UnityEngine;

public class DCObjectTurn : MonoBehaviour
{
	public void TurnOff()
    {
        gameObject.SetActive(false);
    }
}
