using UnityEngine;
using System;

/// <summary>
/// Asks whether to pay the season's unlockCost; the handler gets the choice and does the paying.
/// </summary>
public class DlgUnlockSeason : DialogueCost {

	public void Init(DCGameMode gameMode, int seasonNum, Action<int> handler, string yesSoundName = "", string noSoundName = "") {
		SeasonStatic seasonStatic = SeasonStatic.GetSeasonStatic(gameMode, seasonNum);

		// Seasons are counted from 1 on screen, as in SeasonPlayInfoUI.
		base.Init(string.Format("{0} {1}", Localization.Get("season"), seasonNum + 1),
			DCResourceProvider.Load<Sprite>(seasonStatic.showcaseSpriteName), Localization.Get("unlockDlg"), "yes", "no",
			seasonStatic.unlockCost, handler, false, yesSoundName, noSoundName);
	}
}
