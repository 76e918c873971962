/*
 * Drives the shop through scripted clicks, shows and waits, and checks both the printed scene
 * output and the save data afterward. Several tests first run a bare quit so that a save exists,
 * then edit it with ChangeSave before the next Run. The cases cover scrolling between the chest
 * and the boats, buying with points, the rewarded-video fallback when points are short, and the
 * daily video count that comes back when the save's day is older.
 */
using System;
using System.Linq;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// One purchase cycle: buy, wait out the unlock, close the unlock page, then leave and reopen
    /// the shop before the next buy.
    /// </summary>
    const string BuyAndBack = "click btnBuy\nwait 1.5\nclick UnlockPage/btnClose\nclick CloseShop\nclick Shop\n";

    [Fact]
    public void TheShopShowsTheChestAndTheBoatsAndSelectKeepsAnOwnedOne()
    {
        Run("quit");
        // Unlocking listBoats[2] gives the script an owned boat, BlackPerl, that btnSelect can
        // choose after three next clicks; Birda, still locked, shows ? as its description and an
        // inactive btnSelect.
        ChangeSave(data => data.listBoats[2].unlocked = true);
        var output = Run("click Shop\nshow\nclick next\nshow\nclick next\nshow\nshow btnSelect\nclick next\nclick btnSelect\nclick CloseShop\nshow GameSceneManager");

        Assert.Contains("ShopPage/txtDescription: use 100p for a new boat!\nShopPage/txtPoints: points: 0p", output);
        Assert.Contains("ShopPage/txtTitle: Speedy\nShopPage/txtDescription: a light boat with no power", output);
        Assert.Contains("ShopPage/txtTitle: Birda\nShopPage/txtDescription: ?", output);
        Assert.Contains("ShopPage/btnSelect inactive", output);
        Assert.Contains("currentBoat=BlackPerl", output);
        Assert.Contains("BlackPerl active", Run("show BlackPerl"));
        // Choosing BlackPerl stores index 2, the same entry that was unlocked above.
        Assert.Equal(2, SaveManager.DefaultCenter.data.BoatIndexSelected);
    }

    [Fact]
    public void ScrollingStopsAtTheChestAndTheLastBoat()
    {
        Run("click Shop");
        var shop = ShopManager.DefaultCenter;
        Assert.False(shop.back.interactable);
        Assert.True(shop.btnBuy.activeSelf);
        // Eight next clicks go past the range, so the index stops at 5 and only back stays usable;
        // btnBuy is shown on the chest and hidden at the last boat.
        Run("click Shop\n" + string.Concat(Enumerable.Repeat("click next\n", 8)));
        shop = ShopManager.DefaultCenter;
        Assert.Equal(5, shop.currentIndexScroll);
        Assert.False(shop.next.interactable);
        Assert.True(shop.back.interactable);
        Assert.False(shop.btnBuy.activeSelf);
    }

    [Fact]
    public void BuyingEveryLockedBoatOwnsThemAllAndUnlocksTheNightStage()
    {
        Run("quit");
        // 500 points pay for five buys at 100p each: the first buy in the script plus four
        // BuyAndBack cycles. That unlocks the five boats that start locked and leaves 0 points.
        ChangeSave(data => data.currentPoints = 500);
        var output = Run("click Shop\nclick btnBuy\nshow Chest\nwait 1.3\nshow\nwait 0.1\nshow\nclick UnlockPage/btnClose\nshow btnSelect\nclick CloseShop\nclick Shop\n"
            + BuyAndBack + BuyAndBack + BuyAndBack + BuyAndBack + "show btnBuy");

        Assert.Contains("Animator {state=null, trigger=Unlocking", output);
        Assert.Contains("page: UnlockPage\n", output);
        // The boat the chest unlocks is not fixed, so the title is matched against any of the five
        // locked ones.
        Assert.Matches("UnlockPage/txtTitle: (Birda|BlackPerl|SuperSail|Tiny|WhiteFang)\nUnlockPage/txtDescription: ", output);
        Assert.Contains("btnSelect active", output);
        Assert.Contains("btnBuy inactive", output);
        var data = SaveManager.DefaultCenter.data;
        Assert.Equal(0, data.currentPoints);
        Assert.True(data.listBoats.TrueForAll(b => b.unlocked));
        // Owning every boat also unlocks stage 1, whose set button then becomes usable.
        Assert.True(data.listStage[1].unlocked);
        Assert.Contains("Button {interactable=True", Run("show containerStagesUI/StageItem[1]/btnSet"));
    }

    [Fact]
    public void WithoutPointsOrDailyVideosBuyingOffersAVideoOrSaysTheLimit()
    {
        // A fresh save has 0 points, so buying opens the video offer; with no daily videos left, a
        // message page opens instead.
        Assert.Contains("page: PopUpPage", Run("click Shop\nclick btnBuy\nshow"));
        ChangeSave(data => data.numberDailyRewaredVideoLeft = 0);
        var output = Run("click Shop\nclick btnBuy\nshow");
        Assert.Contains("page: MessagePopUpPage", output);
        Assert.Contains("MessagePopUpPage/txtDescription: you have reached the maximum number of daily videos", output);
    }

    [Fact]
    public void RewardedVideosAddPointsUntilTheDailyLimitAndAMessageSaysSo()
    {
        // Three accepted videos at 50p each give 150 points and use up the three daily videos, so
        // the fourth AddPoints opens the limit message. Declining with btnNo only logs no.
        var output = Run("click Shop\nclick AddPoints\nshow\nclick PopUpPage/btnNo\nclick AddPoints\nclick PopUpPage/btnYes\nshow\n"
            + "click AddPoints\nclick PopUpPage/btnYes\nclick AddPoints\nclick PopUpPage/btnYes\nclick AddPoints\nshow\nclick MessagePopUpPage/btnClose\nshow");

        Assert.Contains("PopUpPage/txtDescription: Do you want watch a video to get 50p free points?", output);
        Assert.Contains("log: no\n", output);
        Assert.Contains("ad: rewardedVideo\nlog: Save Complete!\npage: TitlePage (hidden)\npage: TutorialPage (hidden)\npage: ShopPage\n", output);
        Assert.Contains("MessagePopUpPage/txtDescription: you have reached the maximum number of daily videos", output);
        // The last page listing, printed after the message is closed, must show the shop as the
        // open page again.
        var afterClose = output.Substring(output.LastIndexOf("page: TitlePage"));
        Assert.StartsWith("page: TitlePage (hidden)\npage: TutorialPage (hidden)\npage: ShopPage\nLanguageSetterManager", afterClose);
        Assert.Equal((150, 0), (SaveManager.DefaultCenter.data.currentPoints, SaveManager.DefaultCenter.data.numberDailyRewaredVideoLeft));
    }

    [Fact]
    public void ASaveFromAnEarlierDayGetsTheDailyVideosAgain()
    {
        Run("quit");
        // Moving daySave back one day makes the next start restore three daily videos; on the same
        // day, a count of 1 is kept.
        ChangeSave(data => { data.numberDailyRewaredVideoLeft = 0; data.daySave -= 1; });
        Run("quit");
        Assert.Equal(3, SaveManager.DefaultCenter.data.numberDailyRewaredVideoLeft);
        ChangeSave(data => data.numberDailyRewaredVideoLeft = 1);
        Run("quit");
        Assert.Equal(1, SaveManager.DefaultCenter.data.numberDailyRewaredVideoLeft);
    }
}
