using UnityEngine;
using System;
using UnityEngine.UI;

public class DialogueBoost : MonoBehaviour {
	public Text currentEffectText;
	public Text nextEffectText;
	public GameObject arrowObj;
	public Image iconImage;
	public Text effectDescText;
	public DCCostControl upgradeCost;
	public Button freeBtn;

	string boostName;
	int boostLevel;
	bool isDone;

	void OnEnable() {
		GameControl.Instance.boostMenuIsPop = true;

		isDone = false;
		// The video button state is read only on enable. ButtonAct_AdRward checks readiness again.
		freeBtn.interactable = ADSController.IsVideoReady();
	}

	void OnDisable() {
		GameControl.Instance.boostMenuIsPop = false;
	}

	public void Init(string boostName) {
		this.boostName = boostName;
		BoostStatic bStatic = BoostStatic.dict[boostName];

		boostLevel = DataClass.Instance.gameData.GetBoostLevel(boostName);

		iconImage.sprite = bStatic.boostIcon;
		iconImage.SetNativeSize();

		effectDescText.text = Localization.Get(bStatic.boostDescString);

		// boostCost and boostValue are indexed by the current level, so each needs at least
		// boostLevel + 1 entries.
		upgradeCost.Cost = bStatic.boostCost[boostLevel];

		if (boostLevel == 0) { // not purchaced
			currentEffectText.gameObject.SetActive(false);
			arrowObj.SetActive(false);
		}
		else {
			currentEffectText.gameObject.SetActive(true);
			arrowObj.SetActive(true);

			// The current effect comes from the previous index. For example, level 2 shows
			// boostValue[1] now and boostValue[2] next.
			currentEffectText.text = string.Format("+{0}<size=42>%</size>", bStatic.boostValue[boostLevel - 1]);
		}

		nextEffectText.text = string.Format("+{0}<size=48>%</size>", bStatic.boostValue[boostLevel]);
	}

	public void ButtonAct_Upgrade() {
		// isDone blocks a second upgrade after a success, while the object is being killed.
		if (isDone)
			return ;

		if (String.IsNullOrEmpty(boostName))
			return ;

		BoostStatic bStatic = BoostStatic.dict[boostName];

		UserData uData = DataClass.Instance.userData;
		GameData gData = DataClass.Instance.gameData;

		if (uData.ConsumeCost(bStatic.boostCost[boostLevel])) {
			DataClass.Instance.SaveUserData();

			isDone = true;
			gData.SetBoostLevel(boostName, boostLevel + 1);

			GameObjectProvider.Instance.KillObject(gameObject);
		}
		else {
			GameObject creditShopObj = GameObjectProvider.Instance.GetObject("creditShop");

			// The not-enough-credit popup appears only when the credit shop object exists and is
			// inactive.
			if (creditShopObj != null && !creditShopObj.activeSelf) {
				NotEnoughCredit.PopNotEnoughDlg(bStatic.boostCost[boostLevel]);
			}
		}
	}

	public void ButtonAct_AdRward() {
		if (ADSController.IsVideoReady()) {
			GameObjectProvider.Instance.StartupObject("loading", null);

			// The callback runs later and uses the boostLevel read in Init, not a fresh read.
			ADSController.ShowVideo((bool success) => {
				GameObjectProvider.Instance.QuitObject("loading");

				if (success) {
					// The video reward raises the level without consuming credits or calling
					// SaveUserData.
					isDone = true;
					DataClass.Instance.gameData.SetBoostLevel(boostName, boostLevel + 1);

					GameObjectProvider.Instance.KillObject(gameObject);
				}
				else {
					ToasterMessage.Instance.SetSimpleMessage("Failed to video.", "");
				}
			});
		}
		else {
			ToasterMessage.Instance.SetSimpleMessage("Not yet video.", "");
		}
	}
}
