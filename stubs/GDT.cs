// Stand-in for Tencent's GDT ad SDK. There is no ad network here: every load fills at once,
// and an ad plays once.
using System;

namespace Tencent.GDT
{
    public static class GDTSDKManager
    {
        public static void Init(string appId)
        {
            Console.WriteLine("GDT SDK started for app " + appId);
        }
    }

    public interface IRewardVideoAdListener
    {
        void OnAdLoaded();
        void OnVideoCached();
        void OnAdShown();
        void OnAdExposured();
        void OnRewarded();
        void OnAdClicked();
        void OnVideoCompleted();
        void OnAdClosed();
        void OnError(AdError error);
    }

    public class AdError(string errorMsg)
    {
        public string GetErrorMsg() => errorMsg;
    }

    public class RewardVideoAd(string posId)
    {
        private IRewardVideoAdListener listener;
        private bool muted;
        private bool shown;

        public void SetListener(IRewardVideoAdListener listener) => this.listener = listener;
        public void SetVideoMuted(bool muted) => this.muted = muted;
        public string GetECPMLevel() => "";

        public void LoadAd()
        {
            listener.OnAdLoaded();
            listener.OnVideoCached();
        }

        /// <summary>
        /// In this stub, ShowAD fires the whole playback's callbacks, from shown through rewarded
        /// to closed, in order before it returns; in the real SDK they come as the video plays and
        /// is closed.
        /// </summary>
        public void ShowAD()
        {
            if (shown)
            {
                listener.OnError(new AdError("reward video " + posId + " was already shown"));
                return;
            }
            shown = true;
            Console.WriteLine("playing reward video " + posId + (muted ? " muted" : " with sound"));
            listener.OnAdShown();
            listener.OnAdExposured();
            listener.OnVideoCompleted();
            listener.OnRewarded();
            listener.OnAdClosed();
        }
    }
}
