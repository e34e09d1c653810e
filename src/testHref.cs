using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class testHref : MonoBehaviour {

	public TextPic textPic;

	void Awake () { 
		textPic = GetComponent<TextPic> ();
	}

	/// <summary>
	/// Subscribes on enable and unsubscribes on disable so repeated toggles never double-register.
	/// </summary>
	void OnEnable () { //Called when the GameObject is turned active
		//Listen for any event that happens on this component
		textPic.onHrefClick.AddListener(OnHrefClick);
	}

	void OnDisable () {
		textPic.onHrefClick.RemoveListener(OnHrefClick);
	}

	void OnHrefClick(string hrefName) {
		Debug.Log("Click on the " + hrefName);
	}
}
