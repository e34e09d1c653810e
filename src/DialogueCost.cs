using UnityEngine;
using System;

/// <summary>
/// A Dialogue that also shows a price, for a confirm-to-pay question. It takes nothing itself: the
/// handler pays on option 0.
/// </summary>
public class DialogueCost : Dialogue {
	public DCCostControl costControl;

	public void Init(string title, Sprite iconSprite, string message, 
	                 string yesCaption, string noCaption, DCCost cost, 
	                 Action<int> handler, bool autoClose = false, string yesSoundName = "", string noSoundName = "") {

		base.Init(title, iconSprite, message, yesCaption, noCaption, handler, autoClose, yesSoundName, noSoundName);

		costControl.Cost = cost;
	}
}
