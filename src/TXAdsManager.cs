/*
 * Wraps the GDT rewarded-video SDK behind a lazily created singleton that loads, tracks and shows
 * one rewarded ad at a time. The nested listener receives SDK callbacks, shows a toast and logs
 * each one, and for the load, cache, show, reward, close and error callbacks queues a call to
 * rewardedVideoEventHandler. Subscribers are only invoked when UpdateCheck drains that queue, so
 * it must be called regularly, for example once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Tencent.GDT;
using System;
using ToastPlugin;
using UnityEngine;

public class TXAdsManager
{
    private RewardVideoAd rewardVideoAd;

    /// <summary>
    /// Read only in LoadRewardVideoAd, where it is passed inverted as the mute flag, so a change
    /// takes effect at the next load.
    /// </summary>
    private bool volumeOn = true;
    /// <summary>
    /// Static so the nested listener, which holds no manager reference, can set it when the SDK
    /// reports a load.
    /// </summary>
    static bool isLoaded = false;

    //回调事件
    public delegate void TXAdsEventHandler(String msg);

    public event TXAdsEventHandler rewardedVideoEventHandler;

    /// <summary>
    /// Hands events from SDK callbacks to whichever thread calls UpdateCheck; ConcurrentQueue
    /// allows enqueueing and draining from different threads.
    /// </summary>
    public static ConcurrentQueue<Action> admobQueue = new ConcurrentQueue<Action>();

    public static void UpdateCheck()
    {
        if (admobQueue == null)
        {
            return;
        }
        // Also runs actions enqueued while the loop is draining, so a handler that triggers
        // another event is handled in the same call.
        while (admobQueue.TryDequeue(out Action queuedEvent))
        {
            queuedEvent();
        }
    }

    private static TXAdsManager _instance;

    /// <summary>
    /// The SDK is initialised only on the first call, just before the instance is created; there is
    /// no lock around this check.
    /// </summary>
    public static TXAdsManager Instance()
    {
        if (_instance == null)
        {
            GDTSDKManager.Init(Constants.appid);
            _instance = new TXAdsManager();
        }
        return _instance;
    }

    public void LoadRewardVideoAd()
    {
        // Cleared first so RewardADReady reports false until the new ad's OnAdLoaded fires.
        isLoaded = false;
        rewardVideoAd = new RewardVideoAd(Constants.rewardVideoPosId);
        rewardVideoAd.SetListener(new RewardVideoADListener());
        rewardVideoAd.SetVideoMuted(!volumeOn);
        rewardVideoAd.LoadAd();
    }

    public void DisposeRewardAds()
    {
        // Only clears the flag; the ad object is kept, so ShowRewardVideoAd then shows the waiting
        // message, not the load-first one.
        isLoaded = false;
    }

    public bool RewardADReady()
    {
        return isLoaded;
    }

    public void ShowRewardVideoAd()
    {
        if (rewardVideoAd == null || !isLoaded)
        {
            string msg = "请先加载广告";
            // The message tells apart never-loaded from still-loading.
            if (rewardVideoAd != null)
                msg = "等待广告加载完成";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
            return;
        }
        Debug.unityLogger.Log(Constants.tagForLog, "rewardad ecpmlevel=" + rewardVideoAd.GetECPMLevel());
        rewardVideoAd.ShowAD();
    }

    private class RewardVideoADListener : IRewardVideoAdListener
    {
        public void OnAdLoaded()
        {
            isLoaded = true;
            var msg = "onAdLoaded";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
            // With no subscriber at callback time the event is dropped; the ?. inside the action
            // checks again when the queue is drained.
            if (Instance().rewardedVideoEventHandler != null)
            {
                admobQueue.Enqueue(() => Instance().rewardedVideoEventHandler?.Invoke(msg));
            }
        }

        public void OnVideoCached()
        {
            var msg = "OnVideoCached";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
            if (Instance().rewardedVideoEventHandler != null)
            {
                admobQueue.Enqueue(() => Instance().rewardedVideoEventHandler?.Invoke(msg));
            }
        }

        public void OnAdShown()
        {
            var msg = "OnAdShown";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
            if (Instance().rewardedVideoEventHandler != null)
            {
                admobQueue.Enqueue(() => Instance().rewardedVideoEventHandler?.Invoke(msg));
            }
        }

        /// <summary>
        /// Exposure, click and completion are only toasted and logged, never forwarded.
        /// </summary>
        public void OnAdExposured()
        {
            var msg = "OnAdExposured";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
        }

        public void OnRewarded()
        {
            var msg = "onRewarded";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
            if (Instance().rewardedVideoEventHandler != null)
            {
                admobQueue.Enqueue(() => Instance().rewardedVideoEventHandler?.Invoke(msg));
            }
        }

        public void OnAdClicked()
        {
            var msg = "OnAdClicked";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
        }

        public void OnVideoCompleted()
        {
            var msg = "OnVideoCompleted";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
        }

        public void OnAdClosed()
        {
            var msg = "onAdClosed";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, msg);
            if (Instance().rewardedVideoEventHandler != null)
            {
                admobQueue.Enqueue(() => Instance().rewardedVideoEventHandler?.Invoke(msg));
            }
        }

        public void OnError(AdError error)
        {
            var msg = error.GetErrorMsg();
            var eventName = "onAdFailedToLoad";
            ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(Constants.tagForLog, eventName);
            if (Instance().rewardedVideoEventHandler != null)
            {
                // Subscribers get the fixed name onAdFailedToLoad; the SDK error text reaches only
                // the toast, and isLoaded is left unchanged.
                admobQueue.Enqueue(() => Instance().rewardedVideoEventHandler?.Invoke(eventName));
            }
        }
    }
}
