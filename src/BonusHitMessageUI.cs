/*
 * Places a hit or miss marker and switches every tab in markTab to index 0 for a hit or 1 for a
 * miss.
 */
using UnityEngine;

public class BonusHitMessageUI : MonoBehaviour
{
    public DCTab[] markTab;

	public void Init(bool hit, Vector3 pos)
    {
        transform.localPosition = pos;
        for(int i = 0; i < markTab.Length; i++) {
            markTab[i].TabSelect(hit ? 0 : 1);
        }
    }
}
