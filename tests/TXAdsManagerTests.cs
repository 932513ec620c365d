using System.Collections.Generic;
using Xunit;

// One class, so that xunit runs these one after another: the manager and its queue are one per process.
public class TXAdsManagerTests
{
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
    }
}
