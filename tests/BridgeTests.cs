using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using pay.unity;
using Xunit;

// One class, so that the singletons don't race. Each test reads what the stand-ins print.
public class BridgeTests
{
    private static readonly StringWriter output = new StringWriter();
    private static readonly string startLog;
    private readonly Evledex4Unity bridge = Evledex4Unity.Instance;
    private static string Log => output.ToString();

    static BridgeTests()
    {
        // Must come before the first Instance access: lines printed while the bridge starts would
        // otherwise go to the real console, and startLog would miss them.
        Console.SetOut(output);
        Evledex4Unity start = Evledex4Unity.Instance;
        startLog = output.ToString();
    }

    public BridgeTests()
    {
        // xUnit builds a new instance for every test, so this drops the lines of earlier tests and
        // keeps each Log check to this test's own output.
        output.GetStringBuilder().Clear();
        // A paid answer set by one test would otherwise let later Pay calls reach the callbacks.
        UnityPayNov.answerPaid = false;
    }

    [Fact]
    public void StartReachesBothSdksAndHandsThemTheCallbackObjects()
    {
        Assert.Contains("[ad sdk] init", startLog);
        Assert.Contains("[billing] onCreate", startLog);
        Assert.Contains("[ad sdk] answers to AdVedioCallBack", startLog);
        Assert.Contains("[billing] answers to PayCallback", startLog);
        Assert.Equal("AdVedioCallBack", AdVedioCallBack.Instance.gameObject.name);
        Assert.Equal("PayCallback", AdPayCallback.Instance.gameObject.name);
    }

    [Fact]
    public void PayChargesTheSkuIndexOrTheIdAndAnUnpaidAnswerLeavesTheCallbackUnrun()
    {
        var bought = new List<string>();
        AdPayCallback.Instance.SetCallback(bought.Add);
        bridge.Pay("no_such_sku");
        Assert.DoesNotContain("[billing] charge", Log);
        bridge.Pay("ft_zas_c_2");
        bridge.Pay(7);
        // The SKU is expected to be charged as id 6 with its name, while the int overload passes
        // only the id, so doCharge(7) prints an empty SKU: "charge 7 : unpaid".
        Assert.Contains("[billing] charge 6 ft_zas_c_2: unpaid", Log);
        Assert.Contains("[billing] charge 7 : unpaid", Log);
        // The stub answered "0,..." to both charges, and an unpaid answer must not reach the
        // callback.
        Assert.Empty(bought);
    }

    [Fact]
    public void PaidAnswerHandsTheSkuToTheCallbackOnceAndAnEmptyAnswerChangesNothing()
    {
        var bought = new List<string>();
        AdPayCallback.Instance.SetCallback(bought.Add);
        // An empty answer carries no status or SKU; it must be ignored without throwing and
        // without running the callback.
        AdPayCallback.Instance.handleResult("");
        Assert.Empty(bought);
        UnityPayNov.answerPaid = true;
        bridge.Pay("ft_zas_g_3");
        bridge.Pay("ft_zas_g_3");
        // Both charges are answered as paid, yet the callback is expected to run only once in all.
        Assert.Equal(new[] { "ft_zas_g_3" }, bought);
    }

    [Fact]
    public void ToastShowsTheAlertDialog()
    {
        bridge.Toast("hello");
        Assert.Contains("[ad sdk] alert dialog: hello", Log);
    }

    [Fact]
    public void ExitGameShowsTheExitDialog()
    {
        bridge.ExitGame();
        Assert.Contains("[ad sdk] exit dialog: Are you sure exit game?", Log);
    }

    [Fact]
    public void BannerIsShownThenClosed()
    {
        bridge.ShowBanner("bottom");
        bridge.CloseBanner();
        Assert.Contains("[ad sdk] banner shown at bottom", Log);
        Assert.Contains("[ad sdk] banner closed", Log);
    }

    [Fact]
    public void LevelAdShowsItsFullScreenAdOnlyAfterTheShortDelay()
    {
        bridge.LevelAd("shop");
        Engine.Frame();
        // The first frame runs right after LevelAd, before the delay has passed, so the ad must
        // not appear yet; the frame after the 400 ms sleep is expected to show it.
        Assert.DoesNotContain("full-screen ad 33", Log);
        Thread.Sleep(400);
        Engine.Frame();
        Assert.Contains("[ad sdk] full-screen ad 33", Log);
    }

    [Fact]
    public void CancelledExitAndUnknownLevelShowNoAd()
    {
        // No full-screen ad may appear from any of these requests: the first frame comes before
        // any cancel, and the second comes after the "Equip" request was cancelled.
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
        bridge.LevelAd("menu");
        Thread.Sleep(400);
        Engine.Frame();
        AdVedioCallBack.Instance.CancelPauseAd();
        bridge.LevelAd("Equip");
        AdVedioCallBack.Instance.CancelPauseAd();
        Thread.Sleep(400);
        Engine.Frame();
        Assert.DoesNotContain("[ad sdk] full-screen ad", Log);
    }

    [Fact]
    public void VideoAdRunsTheCallbackOnceWhenItEnds()
    {
        int runs = 0;
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        // A "0" answer must not count as the end of a video.
        AdVedioCallBack.Instance.handleResult("0");
        Assert.Equal(0, runs);
        bridge.ShowVideoAd("12");
        // The callback is expected to be used up by the first video, so the second play leaves
        // runs at 1.
        bridge.ShowVideoAd("12");
        Assert.Contains("[ad sdk] video 12 played", Log);
        Assert.Equal(1, runs);
    }

    /// <summary>
    /// Sets a reward of 10 gold and 5 cash and installs VideoDoubleTrible as the video callback,
    /// which the icon tests expect to add the reward to PlayerPrefs.
    /// </summary>
    private static void SetReward()
    {
        AdVedioCallBack.Instance.gold = 10;
        AdVedioCallBack.Instance.cash = 5;
        AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoDoubleTrible);
    }

    [Fact]
    public void TapInsideTheDoubleIconPlaysVideo14AndGivesTheReward()
    {
        int gold = PlayerPrefs.GetInt("gold"), cash = PlayerPrefs.GetInt("cash");
        SetReward();
        bridge.ShowVideoIcon("doublereward_icon", "left", 100, 100, 50, 50, false);
        // In the stub the icon spans x 100 to 149 and y 100 to 149, so x 90 misses it and (120,
        // 120) hits it.
        Engine.Frame(new Vector2(90, 120));
        Assert.DoesNotContain("played", Log);
        Engine.Frame(new Vector2(120, 120));
        Assert.Contains("[ad sdk] video 14 played", Log);
        Assert.Contains("[ad sdk] icon hidden", Log);
        // Double adds the base reward once more on top of the stored totals, 10 gold and 5 cash,
        // while the dialog shows the doubled amounts 20 and 10.
        Assert.Equal(gold + 10, PlayerPrefs.GetInt("gold"));
        Assert.Equal(cash + 5, PlayerPrefs.GetInt("cash"));
        Assert.Contains("alert dialog: Congratulations! Get a double rewards, Gold: 20, Cash: 10", Log);
    }

    [Fact]
    public void TapOnTheTribleIconPlaysVideo15AndAddsTwiceTheReward()
    {
        int gold = PlayerPrefs.GetInt("gold"), cash = PlayerPrefs.GetInt("cash");
        SetReward();
        // isTrible is expected to switch to video 15 and twice the reward, 20 gold and 10 cash; it
        // is reset right after so other tests get the double icon.
        bridge.isTrible = true;
        bridge.ShowVideoIcon("triblereward_icon", "left", 100, 100, 50, 50, false);
        Engine.Frame(new Vector2(120, 120));
        bridge.isTrible = false;
        Assert.Contains("[ad sdk] video 15 played", Log);
        Assert.Equal(gold + 20, PlayerPrefs.GetInt("gold"));
        Assert.Equal(cash + 10, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void HiddenIconPlaysNothingUntilShownAgain()
    {
        bridge.ShowVideoIcon("doublereward_icon", "left", 100, 100, 50, 50, false);
        bridge.HiddenVideoIcon();
        Engine.Frame(new Vector2(120, 120));
        // While the icon is hidden, the stub's click check fails for every point, so this frame
        // must play nothing.
        Assert.DoesNotContain("played", Log);
        // The stub keeps the last rectangle, so showing the icon again without arguments makes the
        // same point hit.
        bridge.ShowVideoIcon();
        Engine.Frame(new Vector2(120, 120));
        // Hidden again so an icon left shown can't catch taps in other tests.
        bridge.HiddenVideoIcon();
        Assert.Contains("[ad sdk] video 14 played", Log);
    }

    [Fact]
    public void MoreGameOpensTheMoreGamesPage()
    {
        bridge.MoreGame();
        Assert.Contains("[ad sdk] more games page", Log);
    }
}
