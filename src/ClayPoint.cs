/*
 * Registers its GameObject with the ClayIndicator singleton while enabled and removes it when
 * disabled, but only when the singleton exists.
 */
using UnityEngine;

public class ClayPoint : MonoBehaviour
{
    void OnEnable()
    {
        if (ClayIndicator.Instance != null)
        {
            ClayIndicator.Instance.SetClay(this.gameObject);
        }
    }

    void OnDisable()
    {
        if (ClayIndicator.Instance != null)
        {
            ClayIndicator.Instance.RemoveClay(this.gameObject);
        }
    }

}
