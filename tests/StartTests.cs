/*
 * Checks the start-up screen, the new-post mark at launch, the scaling number format and its
 * inverse, and the ClientSaveData round trip. A fresh game starts with 1000 gold, shown as "1a",
 * 100 gems and no popups.
 */
using System;
using DSClientData;
using PelbeLor.Library;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void GameStartsThroughTheSceneMasterWithTheGameUI()
    {
        var game = StartGame();

        var screen = Engine.Dump();
        Assert.Contains("UIGame", screen);
        Assert.Contains("m_textGold \"1a\"", screen);
        Assert.Contains("m_textGem \"100\"", screen);
        Assert.DoesNotContain("m_objectNewPost", screen);
        Assert.DoesNotContain("m_mainStoreView", screen);
        Assert.Equal(0, Popups.GetCurrentEnablePopupCount());
    }

    [Theory]
    [InlineData(false, 1, true)]
    [InlineData(false, -1, false)]
    [InlineData(true, -1, true)]
    public void NewPostMarkAtStartShowsWhetherAPostIsWaiting(bool serverPost, int expiresInDays, bool marked)
    {
        // A saved client post lights the mark only while unexpired. Any server post lights it even
        // when the client post has expired.
        var list = new PostInfoList();
        list.postInfoList.Add(new PostInfo { titleKey = "t", expiredTime = DateTime.UtcNow.AddDays(expiresInDays) });
        ClientSaveData.SavePostInfoList(list);
        if (serverPost) SPASProtocol.GameServer.Posts.Add(new SPASProtocol.PostInfo());

        StartGame();

        Assert.Equal(marked, Engine.Dump().Contains("m_objectNewPost"));
    }

    /// <summary>
    /// Below 1000 a value is cut, not rounded, to two decimals. Each factor of 1000 then adds a
    /// letter, from a (1e3) to z (1e78), and goes on to aa (1e81), ab (1e84) and ba (1e159). The
    /// inverse only needs to land within a relative 1e-4.
    /// </summary>
    [Theory]
    [InlineData(0, "0")]
    [InlineData(999.999, "999.99")]
    [InlineData(1000, "1a")]
    [InlineData(999999, "999.99a")]
    [InlineData(1500000, "1.5b")]
    [InlineData(2.5e78, "2.5z")]
    [InlineData(1e81, "1aa")]
    [InlineData(3.25e84, "3.25ab")]
    [InlineData(7e159, "7ba")]
    public void ScalingNumbersAndTheirInverse(double value, string text)
    {
        Assert.Equal(text, CommonLogic.ConvertScalingNumber(value));
        Assert.Equal(value, CommonLogic.ConvertAlphabetUnitStringToDoubleValue(text), value * 1e-4);
    }

    [Fact]
    public void UnitStringWithoutANumberCountsAsOne()
    {
        // A bare unit letter is read as 1 of that unit, so "b" is 1e6.
        Assert.Equal(1e6, CommonLogic.ConvertAlphabetUnitStringToDoubleValue("b"));
    }

    [Fact]
    public void SaveDataIsReadBackAndNeverSavedListsLoadEmpty()
    {
        // A package store that was never saved loads as null, while lists that were never saved
        // load as empty objects.
        Assert.Null(ClientSaveData.LoadPackageStoreInfo());
        Assert.Empty(ClientSaveData.LoadPostInfoList().postInfoList);
        Assert.Empty(ClientSaveData.LoadDailyPackageContentList().dailyPacakgeContentList);

        var time = new DateTime(2026, 12, 1, 10, 30, 0, DateTimeKind.Utc);
        var list = new PostInfoList();
        list.postInfoList.Add(new PostInfo { titleKey = "t", messageKey = "m", messageUseStringKey = false, expiredTime = time, rewardInfo = new PostRewardInfo { id = 3, costType = 13, amount = 2 } });
        ClientSaveData.SavePostInfoList(list);

        var post = Assert.Single(ClientSaveData.LoadPostInfoList().postInfoList);
        Assert.Equal(time, post.expiredTime);
        // titleUseStringKey was never set but reads back true, while the false messageUseStringKey
        // is kept.
        Assert.True(post.titleUseStringKey);
        Assert.False(post.messageUseStringKey);
        Assert.Equal((3, 13, 2.0), (post.rewardInfo.id, post.rewardInfo.costType, post.rewardInfo.amount));
    }
}
