// The game's part, done once: load a reward video, show it, and hear its events from the game loop.
using System;

var ads = TXAdsManager.Instance();
ads.rewardedVideoEventHandler += msg => Console.WriteLine("game got " + msg);
ads.ShowRewardVideoAd();
ads.LoadRewardVideoAd();
TXAdsManager.UpdateCheck();
Console.WriteLine("ready " + ads.RewardADReady());
ads.ShowRewardVideoAd();
TXAdsManager.UpdateCheck();
ads.DisposeRewardAds();
Console.WriteLine("ready " + ads.RewardADReady());
