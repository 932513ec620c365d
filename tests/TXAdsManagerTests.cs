using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// One class, so that xunit runs these one after another: the manager and its queue are one per process.
public class TXAdsManagerTests
{
    private readonly StringWriter output = new StringWriter();
    private readonly List<string> events = new List<string>();

    public TXAdsManagerTests()
    {
        Console.SetOut(output);
    }

    private void Heard(string msg) => events.Add(msg);

    private void Step()
    {
        events.Clear();
        output.GetStringBuilder().Clear();
    }

    // A load cannot be undone, so the whole lifecycle is one test, in the order a game meets it.
    [Fact]
    public void RewardVideoLifecycle()
    {
        var ads = TXAdsManager.Instance();
        Assert.Same(ads, TXAdsManager.Instance());
        ads.rewardedVideoEventHandler += Heard;

        ads.ShowRewardVideoAd();
        TXAdsManager.UpdateCheck();
        Assert.Contains("[toast] 请先加载广告", output.ToString());
        Assert.Empty(events);

        ads.LoadRewardVideoAd();
        Assert.Empty(events);
        TXAdsManager.UpdateCheck();
        Assert.Equal(new[] { "onAdLoaded", "OnVideoCached" }, events);
        Assert.True(ads.RewardADReady());

        Step();
        ads.ShowRewardVideoAd();
        TXAdsManager.UpdateCheck();
        Assert.Equal(new[] { "OnAdShown", "onRewarded", "onAdClosed" }, events);

        Step();
        ads.ShowRewardVideoAd();
        TXAdsManager.UpdateCheck();
        Assert.Equal(new[] { "onAdFailedToLoad" }, events);
        Assert.Contains("[toast] reward video " + Constants.rewardVideoPosId + " was already shown", output.ToString());

        Step();
        ads.LoadRewardVideoAd();
        ads.rewardedVideoEventHandler -= Heard;
        TXAdsManager.UpdateCheck();
        Assert.Empty(events);
        Assert.Empty(TXAdsManager.admobQueue);

        Step();
        ads.DisposeRewardAds();
        Assert.False(ads.RewardADReady());
        ads.ShowRewardVideoAd();
        Assert.Contains("[toast] 等待广告加载完成", output.ToString());
    }

    [Fact]
    public void UpdateCheckRunsWhatIsQueuedWhileItRuns()
    {
        var ran = new List<string>();
        TXAdsManager.admobQueue.Enqueue(() =>
        {
            ran.Add("first");
            TXAdsManager.admobQueue.Enqueue(() => ran.Add("second"));
        });
        TXAdsManager.UpdateCheck();
        Assert.Equal(new[] { "first", "second" }, ran);

        // The SDK calls back on its own thread while the game loop drains the queue.
        int count = 0;
        var sdk = new System.Threading.Thread(() =>
        {
            for (int i = 0; i < 200000; i++)
                TXAdsManager.admobQueue.Enqueue(() => count++);
        });
        sdk.Start();
        while (sdk.IsAlive)
            TXAdsManager.UpdateCheck();
        TXAdsManager.UpdateCheck();
        Assert.Equal(200000, count);
    }
}
