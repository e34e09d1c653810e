/*
 * Routes rewarded-video and interstitial requests to two ad handlers, AdmobHandler and
 * UnityAdsHandler. ShowVideo alternates between them through the shared showVideoCount, which each
 * Show*Ads helper sets after handing off, and falls back to whichever handler is ready. The
 * Priority methods use a fixed order instead. EndGameShowAds counts finished games and asks for an
 * interstitial once the count reaches DCConst.interstitialInterval.
 */
using System;
using UnityEngine;

public class ADSController
{
	public static bool IsVideoReady()
	{
		return UnityAdsHandler.Instance.IsReady() || AdmobHandler.Instance.IsReady();
	}

	public static void ShowVideo(Action<bool> callback = null)
	{
		// Example: showVideoCount starts at 1, so the first call prefers Admob and sets it to 0,
		// and the next call prefers Unity and sets it back to 1. The callback hears false only
		// when neither handler is ready.
		if (ADSController.showVideoCount == 0 && UnityAdsHandler.Instance.IsReady())
		{
			ADSController.ShowUnityAds(callback);
		}
		else if (ADSController.showVideoCount == 1 && AdmobHandler.Instance.IsReady())
		{
			ADSController.ShowAdmobAds(callback);
		}
		else if (UnityAdsHandler.Instance.IsReady())
		{
			ADSController.ShowUnityAds(callback);
		}
		else if (AdmobHandler.Instance.IsReady())
		{
			ADSController.ShowAdmobAds(callback);
		}
		else if (callback != null)
		{
			callback(false);
		}
	}

	public static void PriorityShowUnity(Action<bool> callback = null)
	{
		if (UnityAdsHandler.Instance.IsReady())
		{
			ADSController.ShowUnityAds(callback);
		}
		else if (AdmobHandler.Instance.IsReady())
		{
			ADSController.ShowAdmobAds(callback);
		}
		else if (callback != null)
		{
			callback(false);
		}
	}

	public static void PriorityShowAdmob(Action<bool> callback = null)
	{
		if (AdmobHandler.Instance.IsReady())
		{
			ADSController.ShowAdmobAds(callback);
		}
		else if (UnityAdsHandler.Instance.IsReady())
		{
			ADSController.ShowUnityAds(callback);
		}
		else if (callback != null)
		{
			callback(false);
		}
	}

	private static void ShowUnityAds(Action<bool> callback = null)
	{
		UnityAdsHandler.Instance.ShowRewardedAd(delegate(bool success)
		{
			if (callback != null)
			{
				callback(success);
			}
		});
		ADSController.showVideoCount = 1;
	}

	private static void ShowAdmobAds(Action<bool> callback = null)
	{
		AdmobHandler.Instance.ShowRewardVideo(delegate(bool success)
		{
			if (callback != null)
			{
				callback(success);
			}
		});
		ADSController.showVideoCount = 0;
	}

	public static void ShowInterstitial()
	{
		AdmobHandler.Instance.ShowInterstitial(null);
	}

	public static void EndGameShowAds()
	{
		ADSController.playCount++;
		ADSController.showCount++;
		// showCount resets only when the interstitial reports success. Once the interval is
		// reached, every later game tries again until one succeeds.
		if (ADSController.showCount >= DCConst.interstitialInterval)
		{
			AdmobHandler.Instance.ShowInterstitial(delegate(bool success)
			{
				if (success)
				{
					ADSController.showCount = 0;
				}
			});
		}
	}

	public static void RequestEndGameAds()
	{
		AdmobHandler.Instance.RequestInterstitial();
		AdmobHandler.Instance.RequestRewardVideo();
	}

	private static int showInterstitialCount;

	public static int playCount;

	private static int showCount = 0;

	private static int showVideoCount = 1;
}
