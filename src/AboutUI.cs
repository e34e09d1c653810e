/*
 * Drives a text panel. The public button methods swap which child objects are visible. On Start,
 * the SDK's company name is matched to a CompanyName member, and that member's name picks a folder
 * holding two text files. Load starts one GetPhotos download per file. Each successful download
 * fills the xy or zc Text and runs ChangeSize, which grows _xyRect and _zcRect to fit. OnEnable
 * shows the company name in a label.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AboutUI : MonoBehaviour
{
	/// <summary>
	/// CloseGuanYu and OpenGuanYu swap _BtYSZC with _BtGuanYu, and CloseGuan and OpenYu do the same
	/// with _BtYHXY.
	/// </summary>
	public void CloseGuanYu()
	{
		this._BtYSZC.gameObject.SetActive(true);
		this._BtGuanYu.gameObject.SetActive(false);
	}

	public void OpenGuanYu()
	{
		this._BtGuanYu.gameObject.SetActive(true);
		this._BtYSZC.gameObject.SetActive(false);
	}

	public void CloseGuan()
	{
		this._BtYHXY.gameObject.SetActive(true);
		this._BtGuanYu.gameObject.SetActive(false);
	}

	public void OpenYu()
	{
		this._BtGuanYu.gameObject.SetActive(true);
		this._BtYHXY.gameObject.SetActive(false);
	}

	public void DaKaiGuanYu()
	{
		this._BtOpenGuanYu.gameObject.SetActive(true);
	}

	public void GuanBiGuanYU()
	{
		this._BtOpenGuanYu.gameObject.SetActive(false);
	}

	public void JingCai()
	{
		UnityCallSDK.U3dCallSDK("902", new object[0]);
	}

	private void Start()
	{
		if (UnityCallSDK.Instance.companyName != null)
		{
			// GetName is reached here only with a non-null name, since it calls Contains on it. An
			// unmatched name yields None, and "None" then becomes the folder name.
			this.company = AboutUI.GYManager.GetName(UnityCallSDK.Instance.companyName);
			Debug.Log("companyName========" + this.company.ToString());
			this.Load("https://downloads.example/apk/raw/", this.company.ToString());
		}
	}

	private void OnEnable()
	{
		if (UnityCallSDK.Instance.companyName != string.Empty)
		{
			this.companyName.text = "公司名称：" + UnityCallSDK.Instance.companyName;
		}
		string[] array = UnityCallSDK.U3dCallSDKReturnString("100", new object[0]);
		string str = array[0];
	}

	public void Load(string path, string companyName)
	{
		// The enum member's name is appended as it stands. For example, path "base/" with hs gives
		// folder "base/hs" and the files "base/hs/yhxy.txt" and "base/hs/yszc.txt".
		string folder = path + companyName;
		base.StartCoroutine(this.GetPhotos(folder, "yhxy"));
		base.StartCoroutine(this.GetPhotos(folder, "yszc"));
	}

	public IEnumerator GetPhotos(string path, string fileName)
	{
		string uri = path + "/" + fileName + ".txt";
		Debug.Log("info==" + uri);
		WWW w = new WWW(uri);
		yield return w;
		// A failed download (no answer or an error status) leaves the texts as they were.
		if (w.isDone && string.IsNullOrEmpty(w.error))
		{
			uri = w.text;
			if (fileName != null)
			{
				if (!(fileName == "yhxy"))
				{
					if (fileName == "yszc")
					{
						this.zc.text = w.text;
					}
				}
				else
				{
					this.xy.text = w.text;
				}
			}
			// Each successful download starts its own ChangeSize, and each pass resizes both
			// containers from whatever the two texts hold at that moment.
			base.StartCoroutine(this.ChangeSize());
		}
		yield break;
	}

	private IEnumerator ChangeSize()
	{
		// Waiting to the end of the frame lets the Text rects take their new heights before they
		// are read. Each container becomes that height plus 20.
		yield return new WaitForEndOfFrame();
		RectTransform xyRect = this.xy.GetComponent<RectTransform>();
		this._xyRect.sizeDelta = new Vector2(this._xyRect.sizeDelta.x, xyRect.sizeDelta.y + 20f);
		RectTransform zcRect = this.zc.GetComponent<RectTransform>();
		this._zcRect.sizeDelta = new Vector2(this._zcRect.sizeDelta.x, zcRect.sizeDelta.y + 20f);
		yield break;
	}

	private AboutUI.CompanyName company;

	public Text companyName;

	public Text zc;

	public Text xy;

	public GameObject _BtYSZC;

	public GameObject _BtYHXY;

	public GameObject _BtGuanYu;

	public GameObject _BtOpenGuanYu;

	public Button _Btn400;

	public RectTransform _xyRect;

	public RectTransform _zcRect;

	public enum CompanyName
	{
		None,
		cchl,
		ccsk,
		hs,
		jfh,
		lyt,
		sns,
		szlh,
		yly,
		zjld,
		zyhl,
		zytd,
		hxy,
		xstk
	}

	public static class GYManager
	{
		/// <summary>
		/// Tests the fixed substrings in order and returns the first match, so a name containing
		/// two of them maps to the earlier one.
		/// </summary>
		public static AboutUI.CompanyName GetName(string companyName)
		{
			if (companyName.Contains("璀璨互联"))
			{
				return AboutUI.CompanyName.cchl;
			}
			if (companyName.Contains("璀璨时空"))
			{
				return AboutUI.CompanyName.ccsk;
			}
			if (companyName.Contains("瀚索软件"))
			{
				return AboutUI.CompanyName.hs;
			}
			if (companyName.Contains("金凤凰"))
			{
				return AboutUI.CompanyName.jfh;
			}
			if (companyName.Contains("灵运通"))
			{
				return AboutUI.CompanyName.lyt;
			}
			if (companyName.Contains("赛诺斯"))
			{
				return AboutUI.CompanyName.sns;
			}
			if (companyName.Contains("塞卓联合"))
			{
				return AboutUI.CompanyName.szlh;
			}
			if (companyName.Contains("跃乐游"))
			{
				return AboutUI.CompanyName.yly;
			}
			if (companyName.Contains("指尖灵动"))
			{
				return AboutUI.CompanyName.zjld;
			}
			if (companyName.Contains("掌娱互联"))
			{
				return AboutUI.CompanyName.zyhl;
			}
			if (companyName.Contains("指娱天地"))
			{
				return AboutUI.CompanyName.zytd;
			}
			if (companyName.Contains("鸿信缘"))
			{
				return AboutUI.CompanyName.hxy;
			}
			if (companyName.Contains("讯时天空"))
			{
				return AboutUI.CompanyName.xstk;
			}
			return AboutUI.CompanyName.None;
		}
	}
}
