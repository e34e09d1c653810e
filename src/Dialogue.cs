using UnityEngine;
using System;
using UnityEngine.UI;

public class Dialogue : DCAnimateClose {
	public Text titleText, messageText;
	public Text yesText, noText, autoText;
	public GameObject yesBtn, noBtn;
	public Image iconImage;

	string noSound, yesSound;

	float autoTime = 0;

	Action<int> selectAction;

	void OnEnable() {
		DCUtility.soundPopAtOrigin("pop");

		// Sounds reset to the defaults on every enable, so a reused dialog drops an earlier custom
		// sound unless Init sets one again.
		noSound = yesSound = "click";
	}


	void Update() {
		// The countdown runs only when Init set autoClose. Reaching zero selects option 1, which
		// plays the no sound.
		if (autoTime > 0) {

			autoTime -= Time.deltaTime;

			if (autoText != null)
				autoText.text = Mathf.Round(autoTime).ToString();

			if (autoTime <= 0) {
				ButtonActSelect(1);
			}
		}
	}

	public void InitWithColor(
		string title, Sprite iconSprite, string message,
		string yesCaption, string noCaption, 
		Action<int> handler, Color spriteColor, bool autoClose = false, string yesSoundName = "", string noSoundName = ""){

		// The colour is applied after Init, and only when an icon is shown.
		Init(title, iconSprite, message, yesCaption, noCaption, handler, autoClose, yesSoundName, noSoundName);

		if (iconSprite != null) {
			iconImage.color = spriteColor;
		}
	}

	public void Init(string title, Sprite iconSprite, string message, 
	                 string yesCaption, string noCaption, 
	                 Action<int> handler, bool autoClose = false, string yesSoundName = "", string noSoundName = "") {

		if (titleText != null) {
			titleText.text = title;
		}

		messageText.text = message;
		
		selectAction = handler;

		if (String.IsNullOrEmpty(yesCaption)) {
			yesBtn.SetActive(false);
		}
		else {
			yesBtn.SetActive(true);

			if (yesText != null) {
				yesText.text = yesCaption;
			}
		}

		if (String.IsNullOrEmpty(noCaption)) {
			noBtn.SetActive(false);
		}
		else {
			noBtn.SetActive(true);
			
			if (noText != null) {
				noText.text = noCaption;
			}
		}

		if (iconSprite == null) {
			iconImage.gameObject.SetActive(false);
		}
		else {
			iconImage.gameObject.SetActive(true);
			iconImage.sprite = iconSprite;

			// Native size is applied only without preserveAspect, so a preserve-aspect icon keeps
			// its layout rect.
			if (!iconImage.preserveAspect)
				iconImage.SetNativeSize();
		}


		if (!String.IsNullOrEmpty(yesSoundName))
			yesSound = yesSoundName;
		if (!String.IsNullOrEmpty(noSoundName))
			noSound = noSoundName;

		// Auto-close counts down five seconds. Zero turns the countdown off in Update.
		autoTime = (autoClose) ? 5 : 0;

		if (autoText != null) {
			autoText.transform.parent.gameObject.SetActive(autoClose);
			autoText.text = autoTime.ToString();
		}
	}

	public void ButtonActSelect(int selectOption){
		if (isQuit || isKill)
			return;

		// Option 0 plays the yes sound, and any other value plays the no sound.
		DCUtility.soundPopAtOrigin((selectOption == 0) ? yesSound : noSound);

		if (selectAction != null) {
			selectAction(selectOption);
		}

		// Without a provider the dialog is only hidden, not killed.
		if (GameObjectProvider.Instance == null) {
			gameObject.SetActive(false);
			return ;
		}

		GameObjectProvider.Instance.KillObject(gameObject);
	}
}
