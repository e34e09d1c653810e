/*
 * Keeps player settings in a singleton and persists them in PlayerPrefs. On enable it derives a
 * 16-byte key from a fixed generated string, and then LoadSetting fills each field from
 * PlayerPrefs or a default. When none is stored, LoadSetting takes the language and flag code from
 * the system language, and it also applies the language, frame, sync and music settings to the
 * engine. SaveSetting writes the same fields back, and the five ad-related strings go through
 * SetSequreString and GetSequreString, which hide both the PlayerPrefs key and the value.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class SettingData : MonoBehaviour
{
	public float musicVolume = 1f;
	public float effectVolume = 1f;
	public int fps = 60;
	public string controlType = "drag";
	public int tipEnable = 1;
	public int vSyncEnable = 1;
	public string language = "chinese";
	public float sensitive = 1f;
	public int controlSideType = 0;
	public int socialLogin = 0;
	public int facebookState = 0;
	public int twitterState = 0;
	public string lastShopInterstitalAd = string.Empty;
	public string lastFreeCoinVideoAd = string.Empty;
	public string lastFreeCoinVideoAd2 = string.Empty;
	public string lastShieldVideoAd = string.Empty;
	public string lastResurrectionVideoAd = string.Empty;
	public int tutorialStep = 0;
	public int primaryWeaponTipSeen = 0;
	public int secondaryWeaponTipSeen = 0;
	/// <summary>
	/// Taken from the system language only while no nationFlagCode is stored; SaveSetting stores
	/// it, so later loads keep the first value.
	/// </summary>
	public string nationFlagCode = string.Empty;

	public int IsReview
	{
		get
		{
			return PlayerPrefs.GetInt("IsReview", 0);
		}
		set
		{
			PlayerPrefs.SetInt("IsReview", value);
		}
	}
	
	public static SettingData Instance;
	public DCAction<string> OnSettingChange;
	/// <summary>
	/// TripleDES key for the protected strings, null until OnEnable runs.
	/// </summary>
	public byte[] enter;
	
	private void Awake()
	{
		// A second instance, or any instance created before StartFlag.isStart is set, destroys its
		// own GameObject so Instance keeps the first one.
		if (Instance != null || !StartFlag.isStart)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
	}

	private string GetNationFlagCode()
	{
		// System languages that are not listed stay "undefined".
		string flagCode = "undefined";
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Korean:
			flagCode = "kor";
			break;
		case SystemLanguage.Japanese:
			flagCode = "jpn";
			break;
		case SystemLanguage.Russian:
			flagCode = "rus";
			break;
		case SystemLanguage.French:
			flagCode = "fra";
			break;
		case SystemLanguage.Indonesian:
			flagCode = "ina";
			break;
		case SystemLanguage.Portuguese:
			flagCode = "por";
			break;
		case SystemLanguage.German:
			flagCode = "ger";
			break;
		case SystemLanguage.ChineseSimplified:
			flagCode = "chn";
			break;
		case SystemLanguage.Italian:
			flagCode = "ita";
			break;
		case SystemLanguage.Vietnamese:
			flagCode = "vnm";
			break;
		}
		return flagCode;
	}

	public static string GetLanCodeAtAppStart()
	{
		string lanCode = "chinese";
		switch (Application.systemLanguage)
		{
		case SystemLanguage.English:
			lanCode = "english";
			break;
		case SystemLanguage.Korean:
			lanCode = "korean";
			break;
		case SystemLanguage.Japanese:
			lanCode = "japanese";
			break;
		case SystemLanguage.Spanish:
			lanCode = "spanish";
			break;
		case SystemLanguage.Russian:
			lanCode = "russian";
			break;
		case SystemLanguage.French:
			lanCode = "french";
			break;
		case SystemLanguage.Indonesian:
			lanCode = "indonesia";
			break;
		case SystemLanguage.Portuguese:
			lanCode = "portuguese";
			break;
		case SystemLanguage.German:
			lanCode = "german";
			break;
		case SystemLanguage.Italian:
			lanCode = "Italy";
			break;
		case SystemLanguage.Arabic:
			lanCode = "arabic";
			break;
		case SystemLanguage.ChineseTraditional:
			lanCode = "chinese";
			break;
		}
		// A stored language always wins, so the system language is used only until a language has
		// been saved.
		if (!PlayerPrefs.HasKey("language"))
		{
			return lanCode;
		}
		return PlayerPrefs.GetString("language");
	}

	public void LoadSetting()
	{
		// Numeric and control settings fall back to the same defaults the fields are declared
		// with, so a fresh install loads those values.
		this.musicVolume = ((!PlayerPrefs.HasKey("musicVolume")) ? 1f : PlayerPrefs.GetFloat("musicVolume"));
		this.effectVolume = ((!PlayerPrefs.HasKey("effectVolume")) ? 1f : PlayerPrefs.GetFloat("effectVolume"));
		this.fps = ((!PlayerPrefs.HasKey("fps")) ? 60 : PlayerPrefs.GetInt("fps"));
		this.tipEnable = ((!PlayerPrefs.HasKey("tipEnable")) ? 1 : PlayerPrefs.GetInt("tipEnable"));
		this.vSyncEnable = ((!PlayerPrefs.HasKey("vSyncEnable")) ? 1 : PlayerPrefs.GetInt("vSyncEnable"));
		this.controlType = ((!PlayerPrefs.HasKey("controlType")) ? "drag" : PlayerPrefs.GetString("controlType"));
		this.language = GetLanCodeAtAppStart();
		this.sensitive = ((!PlayerPrefs.HasKey("sensitive")) ? 1f : PlayerPrefs.GetFloat("sensitive"));
		this.socialLogin = ((!PlayerPrefs.HasKey("socialLogin")) ? 0 : PlayerPrefs.GetInt("socialLogin"));
		this.controlSideType = ((!PlayerPrefs.HasKey("controlSideType")) ? 0 : PlayerPrefs.GetInt("controlSideType"));
		this.facebookState = ((!PlayerPrefs.HasKey("facebookState")) ? 0 : PlayerPrefs.GetInt("facebookState"));
		this.twitterState = ((!PlayerPrefs.HasKey("twitterState")) ? 0 : PlayerPrefs.GetInt("twitterState"));
		// Needs enter to be set first; a stored value that fails Base64 decoding or decryption
		// throws out of LoadSetting.
		this.lastShopInterstitalAd = GetSequreString("lastShopInterstitalAd", this.enter);
		this.lastFreeCoinVideoAd = GetSequreString("lastFreeCoinVideoAd", this.enter);
		this.lastFreeCoinVideoAd2 = GetSequreString("lastFreeCoinVideoAd2", this.enter);
		this.lastShieldVideoAd = GetSequreString("lastShieldVideoAd", this.enter);
		this.lastResurrectionVideoAd = GetSequreString("lastResurrectionVideoAd", this.enter);
		this.tutorialStep = ((!PlayerPrefs.HasKey("tutorialStep")) ? 0 : PlayerPrefs.GetInt("tutorialStep"));
		this.primaryWeaponTipSeen = ((!PlayerPrefs.HasKey("primaryWeaponTipSeen")) ? 0 : PlayerPrefs.GetInt("primaryWeaponTipSeen"));
		this.secondaryWeaponTipSeen = ((!PlayerPrefs.HasKey("secondaryWeaponTipSeen")) ? 0 : PlayerPrefs.GetInt("secondaryWeaponTipSeen"));
		this.nationFlagCode = ((!PlayerPrefs.HasKey("nationFlagCode")) ? GetNationFlagCode() : PlayerPrefs.GetString("nationFlagCode"));
		// Sensitivity has a floor of 0.5: a stored 0.2 loads as 0.5.
		if (this.sensitive < 0.5f)
		{
			this.sensitive = 0.5f;
		}
		Localization.language = this.language;

		QualitySettings.vSyncCount = 1;//设置垂真同步
		Application.targetFrameRate = 30;
		// Any non-zero musicVolume plays at full volume, so 0.3 becomes 1, and 0 mutes.
		MusicManager.setVolume((this.musicVolume != 0f) ? 1f : 0f, 0f);
		Application.runInBackground = false;
	}

	public void SaveSetting()
	{
		PlayerPrefs.SetFloat("musicVolume", this.musicVolume);
		PlayerPrefs.SetFloat("effectVolume", this.effectVolume);
		PlayerPrefs.SetInt("fps", this.fps);
		PlayerPrefs.SetInt("tipEnable", this.tipEnable);
		PlayerPrefs.SetInt("vSyncEnable", this.vSyncEnable);
		PlayerPrefs.SetString("controlType", this.controlType);
		// Saving the language here is what makes GetLanCodeAtAppStart ignore the system language
		// from then on.
		PlayerPrefs.SetString("language", this.language);
		PlayerPrefs.SetFloat("sensitive", this.sensitive);
		PlayerPrefs.SetInt("socialLogin", this.socialLogin);
		PlayerPrefs.SetInt("controlSideType", this.controlSideType);
		PlayerPrefs.SetInt("facebookState", this.facebookState);
		PlayerPrefs.SetInt("twitterState", this.twitterState);
		SetSequreString("lastShopInterstitalAd", this.lastShopInterstitalAd, this.enter);
		SetSequreString("lastFreeCoinVideoAd", this.lastFreeCoinVideoAd, this.enter);
		SetSequreString("lastFreeCoinVideoAd2", this.lastFreeCoinVideoAd2, this.enter);
		SetSequreString("lastShieldVideoAd", this.lastShieldVideoAd, this.enter);
		SetSequreString("lastResurrectionVideoAd", this.lastResurrectionVideoAd, this.enter);
		PlayerPrefs.SetInt("tutorialStep", this.tutorialStep);
		PlayerPrefs.SetInt("primaryWeaponTipSeen", this.primaryWeaponTipSeen);
		PlayerPrefs.SetInt("secondaryWeaponTipSeen", this.secondaryWeaponTipSeen);
		PlayerPrefs.SetString("nationFlagCode", this.nationFlagCode);
	}

	private void OnEnable()
	{
		string seedKey = string.Empty;
		// Builds the same ten-character seed string on every run from a fixed formula, so the
		// derived key matches the one used when the values were saved.
		for (int i = 0; i < 10; i++)
		{
			seedKey += Convert.ToString((char)(97 + i * 17 % 26));
		}
		this.enter = GetSecretKey(seedKey);
		// The key is set first because LoadSetting decrypts with enter.
		this.LoadSetting();
	}

	public byte[] GetSecretKey(string seedKey)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		// MD5 yields 16 bytes, a key length that TripleDES accepts.
		return md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(seedKey));
	}

	public static void SetSequreString(string _key, string _value, byte[] _secret)
	{
		MD5 mD = MD5.Create();
		byte[] keyHash = mD.ComputeHash(System.Text.Encoding.UTF8.GetBytes(_key));
		// The PlayerPrefs key is the MD5 of the name decoded as UTF-8 text, so the plain name is
		// not stored; GetSequreString recomputes it the same way to find the entry.
		string prefsKey = System.Text.Encoding.UTF8.GetString(keyHash);
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(_value);
		TripleDES tripleDES = new TripleDESCryptoServiceProvider();
		tripleDES.Key = _secret;
		// ECB mode needs no IV, so the key alone is enough to decrypt later; the output is stored
		// as Base64 because PlayerPrefs holds strings.
		tripleDES.Mode = CipherMode.ECB;
		ICryptoTransform cryptoTransform = tripleDES.CreateEncryptor();
		byte[] encrypted = cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length);
		string encoded = Convert.ToBase64String(encrypted);
		PlayerPrefs.SetString(prefsKey, encoded);
	}

	public static string GetSequreString(string _key, byte[] _secret)
	{
		MD5 mD = MD5.Create();
		byte[] keyHash = mD.ComputeHash(System.Text.Encoding.UTF8.GetBytes(_key));
		string prefsKey = System.Text.Encoding.UTF8.GetString(keyHash);
		if (!PlayerPrefs.HasKey(prefsKey))
		{
			// A name that was never saved loads as an empty string.
			return string.Empty;
		}
		string encoded = PlayerPrefs.GetString(prefsKey);
		byte[] encrypted = Convert.FromBase64String(encoded);
		TripleDES tripleDES = new TripleDESCryptoServiceProvider();
		tripleDES.Key = _secret;
		tripleDES.Mode = CipherMode.ECB;
		ICryptoTransform cryptoTransform = tripleDES.CreateDecryptor();
		byte[] decrypted = cryptoTransform.TransformFinalBlock(encrypted, 0, encrypted.Length);
		return System.Text.Encoding.UTF8.GetString(decrypted);
	}
}
