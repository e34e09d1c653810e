/*
 * Each frame, turns the sibling Cloth off while Time.timeScale is below 0.1 and back on otherwise.
 */
using UnityEngine;

public class ClothFix : MonoBehaviour
{
    void Update()
    {
        if (Time.timeScale<0.1f)
        {
            if (GetComponent<Cloth>().enabled)
            {
                GetComponent<Cloth>().enabled = false;
            }
        }
        else
        {
            if (!GetComponent<Cloth>().enabled)
            {
                GetComponent<Cloth>().enabled = true;
            }

        }
    }
}
