/*
 * Shows an integer with one mesh per digit slot, taking digits left to right from its decimal
 * string.
 */
using UnityEngine;

public class DCMeshNumberArray : MonoBehaviour
{
    public Mesh[] numberMeshs;
    public MeshFilter[] numberObject;

    public void DisplayNumber(int number)
    {
        string strNum = number.ToString();

        for (int k = 0; k < numberObject.Length; k++)
        {

            // Slots past the last digit are hidden, and digits beyond the slot count are dropped.
            // Example: 427 on five slots shows 4, 2 and 7 and hides the other two.
            if (k >= strNum.Length)
            {
                numberObject[k].gameObject.SetActive(false);
            }
            else
            {
                numberObject[k].gameObject.SetActive(true);
                int digit = int.Parse(strNum.Substring(k, 1));
                numberObject[k].mesh = numberMeshs[digit];
            }
        }
    }
}
