using UnityEngine;
using System;

/// <summary>
/// A menu of buttons, each calling ButtonActSelect with its own number; the handler decides what
/// each number does, and the menu closes after any choice.
/// </summary>
public class DlgButtonUI : DCAnimateClose {
	Action<int> selectAction;

	void OnEnable() {
		DCUtility.soundPopAtOrigin("pop");
	}

	public void Init(Action<int> handler) {
		selectAction = handler;
	}

	public void ButtonActSelect(int selectOption) {
		if (isQuit || isKill)
			return;

		DCUtility.soundPopAtOrigin("click");

		if (selectAction != null) {
			selectAction(selectOption);
		}

		// As in Dialogue: without a provider the menu is only hidden, not killed.
		if (GameObjectProvider.Instance == null) {
			gameObject.SetActive(false);
			return ;
		}

		GameObjectProvider.Instance.KillObject(gameObject);
	}
}
