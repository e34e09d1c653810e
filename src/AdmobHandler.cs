/*
 * Singleton ad handler that ADSController calls for readiness, rewarded videos and interstitials.
 * IsReady reports true. ShowRewardVideo and ShowInterstitial call their callbacks with true at
 * once, so every show reaches the caller as a success. The Handle* methods take a sender and
 * EventArgs and track open and reward state in fields.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdmobHandler : MonoBehaviour
{
	private void Awake()
	{
		// Only the first instance created after StartFlag.isStart is true survives. Duplicates,
		// and any instance created before that flag is set, destroy their own GameObject.
		if (AdmobHandler.Instance != null || !StartFlag.isStart)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			AdmobHandler.Instance = this;
		}
	}

	private void Start()
	{
		this.InitAdmob();
	}

	private void InitAdmob()
	{
		string appId = "ca-app-pub-0000000000000000~0000000000";
	}

	public void PreloadingBanner()
	{
		base.StartCoroutine(this.SequenceAd());
	}

	private IEnumerator SequenceAd()
	{
		// Spaces the three requests 0.3 seconds apart in the order banner, rectangle banner,
		// reward video, about 0.9 seconds in all.
		yield return new WaitForSeconds(0.3f);
		this.RequestBanner(false);
		yield return new WaitForSeconds(0.3f);
		this.RequestRectangleBanner();
		yield return new WaitForSeconds(0.3f);
		this.RequestRewardVideo();
		yield break;
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Update()
	{
	}

	public void RequestBanner(bool isShow = false)
	{
	}

	public void RequestRectangleBanner()
	{
	}

	public void DestroyBanner()
	{
	}

	public void ShowBanner()
	{
	}

	public void HideBanner()
	{
	}

	public void ShowBannerRectangle()
	{
	}

	public void HideBannerRectangle()
	{
	}

	public void RequestInterstitial()
	{
	}

	public void RequestInterstitialGift()
	{
	}

	public bool IsReady()
	{
		return true;
	}

	public void RequestRewardVideo()
	{
	}

	public void ShowRewardVideo(Action<bool> handler = null)
	{
		// The handler is kept in rewardAction, replacing any earlier one, and is invoked with true
		// before this method returns. HandleRewardBasedVideoClosed also invokes the stored
		// handler, passing rewardSuccess.
		this.rewardAction = handler;
		if (this.rewardAction != null)
		{
			this.rewardAction(true);
		}
	}

	public void ShowInterstitial(Action<bool> callback = null)
	{
		// A null callback is allowed. Otherwise the callback hears true synchronously, which lets
		// ADSController.EndGameShowAds reset its counter at once.
		if (callback != null)
		{
			callback(true);
		}
	}

	public void ShowInterstitialGift()
	{
	}

	public bool CheckInterstitialGift()
	{
		return true;
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received");
		this.loadedInter = false;
	}

	public void HandleInterstitialGiftLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received");
		this.loadedInterGift = false;
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
		// isInterstitialOpen is public and stays true from the opened event until the closed
		// event.
		this.isInterstitialOpen = true;
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		this.isInterstitialOpen = false;
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
		this.loadedRewad = false;
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("---------------> VideoStarted event received");
		// rewardSuccess is cleared at each video start, so a value left over from an earlier video
		// is not reported at close.
		this.rewardSuccess = false;
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
		// Requests the next video first, then reports rewardSuccess to the stored handler. With no
		// handler stored, only the log runs.
		this.RequestRewardVideo();
		Debug.Log("video rewardSuccess1:" + this.rewardSuccess);
		if (this.rewardAction != null)
		{
			this.rewardAction(this.rewardSuccess);
		}
	}

	private IEnumerator CheckRewardSuccess()
	{
		yield return new WaitForSeconds(0.5f);
		Debug.Log("video rewardSuccess2:" + this.rewardSuccess);
		if (this.rewardAction != null)
		{
			this.rewardAction(this.rewardSuccess);
		}
		yield break;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received");
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	public void RequestNativeExpressAdView()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
	}

	public void NativeAdViewShow()
	{
	}

	public void NativeAdViewHide()
	{
	}

	public void NativeAdViewDestroy()
	{
	}

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("Ad loaded");
	}

	public void HandleOnAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("Ad Opened");
	}

	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("Ad Closed");
	}

	public void HandleOnAdLeavingApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("Ad Leaving Application");
	}

	public static AdmobHandler Instance;

	private bool rewardSuccess;

	public bool isInterstitialOpen;

	private bool loadedInter;

	private bool loadedInterGift;

	private bool loadedRewad;

	/// <summary>
	/// Holds the last handler passed to ShowRewardVideo; it is not cleared after use.
	/// </summary>
	private Action<bool> rewardAction;
}
