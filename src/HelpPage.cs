/*
 * Pages through help tabs with wrap-around, shows the "page / total" text, and replays a pop
 * animation on each page turn.
 */
using UnityEngine;
using UnityEngine.UI;


public class HelpPage : MonoBehaviour
{
    public Animator pageAnim;
    public DCTab pageTab;
    public Text pageText;
    int currentPage;



	public HelpPage() {
	}

	void OnEnable ()
    {
        // Enabling the page always returns to the first page, without animation.
        currentPage = 0;
        UpdatePage();
        pageTab.TabSelect(0);
    }

    public void ButtonAct_Next()
    {
        currentPage += 1;
        // Pages wrap around: with 4 tabs, Next from page 3 goes to 0 and Prev from 0 goes to 3.
        if (currentPage >= pageTab.tabLength) currentPage = 0;
        pageTab.TabSelect(currentPage);
        UpdatePage(true);
    }

    public void ButtonAct_Prev()
    {
        currentPage -= 1;
        if (currentPage < 0) currentPage = pageTab.tabLength - 1;
        pageTab.TabSelect(currentPage);
        UpdatePage(true);
    }

    void UpdatePage(bool isAnim = false)
    {
        // The page is shown one-based, so page 0 of 4 reads "1 / 4".
        pageText.text = string.Format("<color=yellow>{0}</color><size=32> / {1}</size>", currentPage + 1, pageTab.tabLength);
        // Playing from normalized time 0 restarts "pop" even if it is already running.
        if (isAnim) pageAnim.Play("pop", -1, 0f);
    }
}
