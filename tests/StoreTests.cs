/*
 * Drives the store found under UIGame tab 5: the normal store on store tab 0 and the package store
 * on tab 3. Purchases go through IAP, where StandInStore.Paid decides success, through in-game
 * currency, or through rewarded ads gated by RewardedAd.Watched. Sold counts and purchase times
 * persist in ClientSaveData, paid packages also write posts and days-package records, and a backup
 * reaches GameServer. OpenStore sets the tabs and runs a frame before any cell path is used.
 */
using System;
using System.Linq;
using Advertisements;
using DSClientData;
using SPASProtocol;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// The frame must run so the chosen store view builds its cells.
    /// </summary>
    static UIGame OpenStore(int tab)
    {
        var game = StartGame();
        game.Tab(5);
        game.GetMainStoreView().Tab(tab);
        Engine.RunFrame();
        return game;
    }

    static double Currency(CostType type) => UserManager.Instance.GetCurrency(type);

    /// <summary>
    /// Null when no product with that id has been saved.
    /// </summary>
    static StoreProductInfo Saved(PackageStoreInfo info, int id) => info.products.Find(x => x.storeProductDataId == id);

    [Fact]
    public void PackageListResetsStockDropsClosedProductsAndSortsByOrder()
    {
        // Id 3, bought now, keeps its count of 2. Id 1, bought just before today's midnight, and
        // id 2, bought 31 days ago, reset to 0. Id 4 is dropped. The rest are sorted 2, 1, 3.
        var now = DateTime.UtcNow;
        var before = new PackageStoreInfo();
        before.products.Add(new StoreProductInfo { storeProductDataId = 3, soldCount = 2, lastPurchaseTime = now });
        before.products.Add(new StoreProductInfo { storeProductDataId = 1, soldCount = 1, lastPurchaseTime = now.Date.AddMinutes(-1) });
        before.products.Add(new StoreProductInfo { storeProductDataId = 4, soldCount = 1 });
        before.products.Add(new StoreProductInfo { storeProductDataId = 2, soldCount = 1, lastPurchaseTime = now.AddDays(-31) });
        ClientSaveData.SavePackageStoreInfo(before);
        // Localized metadata for a product id replaces the default "$9.99" price text on its
        // button and in LoadPriceString.
        StandInStore.Metadata["package_monthly_gold"] = new ProductMetadata { localizedPriceString = "3,900 won" };

        OpenStore(3);

        var saved = ClientSaveData.LoadPackageStoreInfo();
        Assert.Equal(new[] { (2, 0), (1, 0), (3, 2) }, saved.products.Select(x => (x.storeProductDataId, x.soldCount)));
        var screen = Engine.Dump();
        Assert.Equal("30-day gems", TextOf("m_packageStore/m_scrollRect/0/m_textName"));
        Assert.Equal("100 gems by post every day for 30 days.", TextOf("m_packageStore/m_scrollRect/0/m_textDescription"));
        Assert.Contains("m_textTip \"Limited offer\"", screen);
        Assert.Contains("m_textButton \"$9.99\\n(0/1)\"", screen);
        Assert.Contains("m_textTip \"Daily limit\"", screen);
        Assert.Contains("m_textButton \"3,900 won\\n(2/3)\"", screen);
        Assert.Equal("3,900 won", IAPManager.Instance.LoadPriceString("package_monthly_gold", LogicDataManager.Instance.StoreIAPDataStorage.StoreIAPDataDict[3]));
    }

    [Fact]
    public void UnpaidPackagePurchaseGrantsNothing()
    {
        OpenStore(3);

        // An unpaid purchase changes no currency, post, sold count or backup, and leaves neither
        // the indicator nor a popup behind.
        Click("m_packageStore/m_scrollRect/1", "OnClickPurchaseButton");

        Assert.Equal(100, Currency(CostType.kGem));
        Assert.Empty(ClientSaveData.LoadPostInfoList().postInfoList);
        Assert.All(ClientSaveData.LoadPackageStoreInfo().products, x => Assert.Equal(0, x.soldCount));
        Assert.False(UIIndicator.Instance.gameObject.activeSelf);
        Assert.Null(GameServer.LastBackup);
        Assert.Equal(0, Popups.GetCurrentEnablePopupCount());
    }

    [Fact]
    public void PaidPackagePurchaseDeliversRewardsPostsAndADaysPackage()
    {
        // Buying both packages raises gems from 100 to 400. It writes a package post and the day-1
        // post of the 30-day gems, records one days-package entry at 1 of 30, and sends a backup
        // holding the new currencies.
        StandInStore.Paid = true;
        var game = OpenStore(3);

        Click("m_packageStore/m_scrollRect/1", "OnClickPurchaseButton");
        Click("m_packageStore/m_scrollRect/0", "OnClickPurchaseButton");

        Assert.Equal(400, Currency(CostType.kGem));
        var posts = ClientSaveData.LoadPostInfoList().postInfoList;
        Assert.Equal(new[] { "mail_package_title", "30-day gems (day 1)" }, posts.Select(x => x.titleKey));
        Assert.Equal((13, 1, 1.0), (posts[0].rewardInfo.costType, posts[0].rewardInfo.id, posts[0].rewardInfo.amount));
        Assert.Equal((2, 100.0), (posts[1].rewardInfo.costType, posts[1].rewardInfo.amount));
        var days = Assert.Single(ClientSaveData.LoadDailyPackageContentList().dailyPacakgeContentList);
        Assert.Equal((1, 30, 2), (days.receivedCount, days.totalReceiveCount, days.mailId));
        var screen = Engine.Dump();
        Assert.Contains("m_objectNewPost", screen);
        Assert.Contains("\"Today's gems were sent to the post box.\"", screen);
        Assert.Contains("m_textButton \"$9.99\\n(1/1)\"", screen);
        Assert.Equal(1, Saved(ClientSaveData.LoadPackageStoreInfo(), 2).soldCount);
        Assert.Contains("\"currencies\":{\"kGold\":1000.0,\"kGem\":400.0}", GameServer.LastBackup);
        Assert.False(UIIndicator.Instance.gameObject.activeSelf);

        // A bought product past its limit gives the alert and is not sold again.
        Click("UIAlertPopup", "OnClickButton", 1);
        Click("m_packageStore/m_scrollRect/0", "OnClickPurchaseButton");
        Assert.Contains("\"You cannot buy this any more.\"", Engine.Dump());
        Assert.Single(ClientSaveData.LoadDailyPackageContentList().dailyPacakgeContentList);
    }

    [Fact]
    public void DaysPackagePostsCountFromThePurchaseDayUntilTheLastAndThenItIsDropped()
    {
        // Bought 3 days ago with 1 received: days 2 to 4 are posted and the count reaches 4.
        // Bought 40 days ago with 29 received: only day 30 is posted and the record is dropped.
        // Bought today: nothing is posted.
        var list = new DailyPackageContentList();
        var today = DateTime.UtcNow.Date;
        list.dailyPacakgeContentList.Add(new DailyPackageContent { resetTimeOfPurchaseDay = today.AddDays(-3), receivedCount = 1, totalReceiveCount = 30, mailId = 2, costType = 2, amount = 100 });
        list.dailyPacakgeContentList.Add(new DailyPackageContent { resetTimeOfPurchaseDay = today.AddDays(-40), receivedCount = 29, totalReceiveCount = 30, mailId = 2, costType = 1, amount = 5 });
        list.dailyPacakgeContentList.Add(new DailyPackageContent { resetTimeOfPurchaseDay = today, receivedCount = 1, totalReceiveCount = 30, mailId = 2 });
        ClientSaveData.SaveDailyPackageContentList(list);

        StartGame();

        Assert.Contains("m_objectNewPost", Engine.Dump());
        Assert.Equal(new[] { "30-day gems (day 2)", "30-day gems (day 3)", "30-day gems (day 4)", "30-day gems (day 30)" }, ClientSaveData.LoadPostInfoList().postInfoList.Select(x => x.titleKey));
        Assert.Equal(new[] { 4, 1 }, ClientSaveData.LoadDailyPackageContentList().dailyPacakgeContentList.Select(x => x.receivedCount));
        // A second delivery finds nothing due and returns false.
        Assert.False(UIPostBoxPopup.DeliverDailyPackagePosts());
    }

    [Fact]
    public void NormalStoreSellsForCurrencyAndShowsTheCoolDown()
    {
        // Cell 1 costs 500 of the 1000 gold and grants passive 1 at level 1. Its sale is saved
        // under product id 3, and a 10-minute cooldown starts. The pattern allows for a second or
        // two already passing.
        OpenStore(0);
        var screen = Engine.Dump();
        Assert.Equal("Game speed x2", TextOf("m_normalStore/m_scrollRect/1/m_textDescription"));
        Assert.Equal("Monthly limit", TextOf("m_normalStore/m_scrollRect/1/m_textTip"));
        Assert.Equal("+1a", TextOf("m_normalStore/m_scrollRect/0/m_textDescription"));
        Assert.Contains("m_textName \"Buy(0/1)\"", screen);

        Click("m_normalStore/m_scrollRect/1/m_costButton", "OnClickButton");

        Assert.Equal(500, Currency(CostType.kGold));
        Assert.Equal(1, UserManager.Instance.userPassive.GetPassive(1).level);
        Assert.Equal(1, Saved(ClientSaveData.LoadNormalStoreInfo(), 3).soldCount);
        Assert.Contains("m_textName \"Buy(1/1)\"", Engine.Dump());
        Assert.Matches("^(10:00|09:5[89])$", TextOf("m_normalStore/m_scrollRect/1/m_textCooltime"));

        // With the monthly limit reached, a repeat buy gives the limit alert and costs nothing.
        Click("m_normalStore/m_scrollRect/1/m_costButton", "OnClickButton");
        Assert.Contains("\"You cannot buy this any more.\"", Engine.Dump());
        Assert.Equal(500, Currency(CostType.kGold));
    }

    [Fact]
    public void NormalStoreRefusesWhenTheCostIsShort()
    {
        OpenStore(0);
        // 49 gems fall short for cell 2 and 499 gold for cell 1, and each gives its own message.
        // Neither balance nor any sold count changes.
        UserManager.Instance.currencies[CostType.kGem] = 49;

        Click("m_normalStore/m_scrollRect/2/m_costButton", "OnClickButton");
        Assert.Contains("\"Not enough gems\"", Engine.Dump());
        Popups.ClearPopups();

        UserManager.Instance.currencies[CostType.kGold] = 499;
        Click("m_normalStore/m_scrollRect/1/m_costButton", "OnClickButton");
        Assert.Contains("\"You do not have enough to pay for this.\"", Engine.Dump());

        Assert.Equal((49.0, 499.0), (Currency(CostType.kGem), Currency(CostType.kGold)));
        Assert.All(ClientSaveData.LoadNormalStoreInfo().products, x => Assert.Equal(0, x.soldCount));
    }

    [Fact]
    public void AdProductIsGrantedOnlyWhenTheAdWasWatched()
    {
        OpenStore(0);
        // Without a watched ad nothing is paid. Once watched, with the normal dungeon at level 3,
        // the gold reward expected is 1000 × 1.1 × 1.1 = 1210. The ad count reaches 1/5 and a
        // cooldown starts.
        DungeonManager.Instance.GetNormalDungeon().Level = 3;

        Click("m_normalStore/m_scrollRect/0", "OnClickPurchaseButton");
        Assert.Equal(1000, Currency(CostType.kGold));

        RewardedAd.Watched = true;
        Click("m_normalStore/m_scrollRect/0", "OnClickPurchaseButton");

        Assert.Equal(1000 + 1000 * 1.1 * 1.1, Currency(CostType.kGold), 6);
        Assert.Contains("m_textButton \"Watch ad\\n(1/5)\"", Engine.Dump());
        Assert.NotNull(GameObject.Find("m_normalStore/m_scrollRect/0/m_objectCooltime"));
    }

    [Fact]
    public void CoolDownCountsDownAndEnds()
    {
        // Bought 210 s ago, the remaining time shows as 01:29 or 01:30, which fits a 300 s
        // cooldown (300 − 210 = 90 s). The button is also disabled.
        var info = new PackageStoreInfo();
        info.products.Add(new StoreProductInfo { storeProductDataId = 1, soldCount = 1, lastPurchaseTime = DateTime.UtcNow.AddSeconds(-210) });
        ClientSaveData.SaveNormalStoreInfo(info);
        OpenStore(0);

        var button = GameObject.Find("m_normalStore/m_scrollRect/0/m_buttonViewAd").GetComponent<Button>();
        Assert.False(button.interactable);
        Assert.Equal("m_spriteDisableButton", button.image.sprite.name);
        Assert.Matches("^01:(29|30)$", TextOf("m_normalStore/m_scrollRect/0/m_textCooltime"));

        var cell = GameObject.Find("m_normalStore/m_scrollRect/0").GetComponent<UINormalStoreCell>();
        // Moving the cell's private m_info purchase time back to 300 s ago, then running a frame,
        // ends the cooldown. So the cell checks its cooldown every frame, re-enables the button,
        // swaps the sprite and removes the cooldown object.
        Field<StoreProductInfo>(cell, "m_info").lastPurchaseTime = DateTime.UtcNow.AddSeconds(-300);
        Engine.RunFrame();

        Assert.True(button.interactable);
        Assert.Equal("m_spriteEnableButton", button.image.sprite.name);
        Assert.Null(GameObject.Find("m_normalStore/m_scrollRect/0/m_objectCooltime"));
    }
}
