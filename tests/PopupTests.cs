/*
 * Exercises the Popups manager through its public Display calls and back handling. Tests read
 * stacking from each popup's private canvas sortingOrder, and active state from its gameObject.
 * Screen text comes from Engine.Dump, a private field comes from Field, and a button handler is
 * fired with Click by object and method name. Popups opened in one test stay stacked until closed,
 * so GetCurrentEnablePopupCount is compared before and after each step.
 */
using System;
using System.Collections.Generic;
using DSClientData;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest
{
    /// <summary>
    /// Yields null when no popup of that type is open, which later asserts depend on.
    /// </summary>
    static UIPopupBase Popup(UIPopupType type) => (UIPopupBase)Popups.GetCurrentPopup(type);

    /// <summary>
    /// Depth is the popup's private m_canvas sortingOrder. It grows by one for each popup stacked.
    /// </summary>
    static int Depth(UIPopupType type) => Field<Canvas>(Popup(type), "m_canvas").sortingOrder;

    [Fact]
    public void TheStackBehavesAsItsCommentsSay()
    {
        // Opening three popups in order gives orders 0, 1 and 2. Only the top one stays active,
        // and the two below are switched off.
        Popups.DisplaySettingPopup();
        Popups.DisplayCheatingDetectorPopup();
        Popups.DisplayGameTipPopup();

        Assert.Equal((0, 1, 2), (Depth(UIPopupType.kSetting), Depth(UIPopupType.kCheatingDetector), Depth(UIPopupType.kGameTip)));
        Assert.False(Popup(UIPopupType.kSetting).gameObject.activeSelf);
        Assert.False(Popup(UIPopupType.kCheatingDetector).gameObject.activeSelf);
        Assert.Contains("\"Tip\"", Engine.Dump());

        // Escape closes the top popup and the one below it is enabled again.
        Engine.PressKey(KeyCode.Escape);
        // The key press is handled only when a frame runs.
        Engine.RunFrame();
        Assert.Null(Popup(UIPopupType.kGameTip));
        Assert.True(Popup(UIPopupType.kCheatingDetector).gameObject.activeSelf);
        Assert.Contains("\"Cheating detected\"", Engine.Dump());

        // The cheating detector ignores the escape key, so back is offered to the setting popup below.
        Assert.True(Popups.CheckShoudCloseAPopupAndClose());
        Assert.Null(Popup(UIPopupType.kSetting));
        Assert.False(Popups.CheckShoudCloseAPopupAndClose());
        Assert.Equal(1, Popups.GetCurrentEnablePopupCount());

        // An alert shown while an alert is already open does not replace the first one's title.
        // The open alert sits at depth 1, above the detector.
        Popups.DisplayAlertPopup("first", "");
        Popups.DisplayAlertPopup("second", "");
        Assert.Equal("first", Field<UnityEngine.UI.Text>(Popup(UIPopupType.kAlert), "m_textTitle").text);
        Assert.Equal(1, Depth(UIPopupType.kAlert));

        // After ClearPopups the enabled count is 0, yet the second alert's text is still expected
        // in the dump, and back finds nothing to close.
        Popups.ClearPopups();
        Assert.Equal(0, Popups.GetCurrentEnablePopupCount());
        Assert.Contains("\"second\"", Engine.Dump());
        Assert.False(Popups.CheckShoudCloseAPopupAndClose());
    }

    [Fact]
    public void AlertShowsItsRewardAndButtonsAndReportsTheButton()
    {
        // The no-ad variant has a single OK button, with no cancel, reward or ad object.
        Popups.DisplayNoADAlertPopup("Plain", "One button");
        var screen = Engine.Dump();
        Assert.Contains("m_textOkay \"OK\"", screen);
        Assert.DoesNotContain("m_buttonCancel", screen);
        Assert.DoesNotContain("m_objectReward", screen);
        Assert.DoesNotContain("m_objectAD", screen);

        // ButtonClicked passes the clicked button's index, which is collected here.
        var clicked = new List<int>();
        var viewDelegate = new PopupViewDelegate();
        viewDelegate.ButtonClicked += clicked.Add;
        // 1500 gems display as "1.5a" in the scaling format, and the final true argument brings up
        // the ad object.
        Popups.DisplayAlertPopup("Reward", "Take it", CostType.kGem, 1500, 0, viewDelegate, true);
        screen = Engine.Dump();
        Assert.Contains("m_imageReward [Icon/cost_2]", screen);
        Assert.Contains("m_textReward \"1.5a\"", screen);
        Assert.Contains("m_buttonCancel", screen);
        Assert.Contains("m_objectAD", screen);

        // Button 1 is reported to the delegate and closes this alert. The earlier one-button alert
        // is left open underneath, so the count is 1.
        Click("UIAlertPopup", "OnClickButton", 1);
        Assert.Equal(new[] { 1 }, clicked);
        Assert.Equal(1, Popups.GetCurrentEnablePopupCount());
        Assert.Contains("\"One button\"", Engine.Dump());
    }

    [Fact]
    public void NotEnoughCrystalSecondButtonOpensThePackageStore()
    {
        // The second button sends the game to tab 5 with the package store shown and the normal
        // store not built.
        var game = StartGame();
        Popups.DisplayNotEnoughCrystalPopup();
        Assert.Contains("\"Not enough gems\"", Engine.Dump());

        Click("UIAlertPopup", "OnClickButton", 1);

        Assert.Equal(5, Field<TabView>(game, "m_tabView").CurrentActiveTabIndex);
        Assert.NotNull(GameObject.Find("m_mainStoreView/m_packageStore"));
        Assert.Null(GameObject.Find("m_mainStoreView/m_normalStore"));
    }

    [Fact]
    public void EveryDisplayCallOpensItsPopupWithItsArguments()
    {
        // Each entry pairs a Display call with text its popup must put in the dump. Nothing is
        // closed between entries, so every popup opens on top of all the earlier ones.
        StartGame();
        var data = LogicDataManager.Instance;
        var golem = new Pet { data = data.PetDataStorage.PetDataDict[1], grade = 1 };
        // The second attendance entry is passed as the current one, and the expected text marks it
        // with ">".
        var attendance = new AttendanceInfoList();
        attendance.attendanceInfoList.Add(new AttendanceInfo { day = 1, costType = 1, amount = 100 });
        attendance.attendanceInfoList.Add(new AttendanceInfo { day = 2, costType = 2, amount = 20 });
        // A single rank band, ranks 1 to 10, whose 5000 reward shows as "5a".
        var ranks = new List<ContentsRankData> { new ContentsRankData { rank_min = 1, rank_max = 10, reward_type = 2, reward_count = 5000 } };
        var calls = new (Action display, string shown)[]
        {
            (() => Popups.DisplayAlertPopup("a", "b", "Yes", "No"), "m_textOkay \"Yes\""),
            (() => Popups.DisplayDungeonClearPopup(CostType.kGold, 2000, new PopupViewDelegate()), "m_textReward \"2a\""),
            (() => Popups.DisplayDungeonClearPopup(new RandomTableTargetData { target = 13, option = 1, count = 1 }, new PopupViewDelegate()), "[Icon/pet/golem]"),
            (() => Popups.DisplayMonsterAttackEndPopup(12, 30), "Score 12 (best 30)"),
            (() => Popups.DisplayPetWarResultPopup(false, 1200, -15), "\"Defeat\""),
            (() => Popups.DisplaySellPopup("Sell", "Sure?", true, CostType.kGold, 300, true, CostType.kGem, 5), "m_textCost \"5\""),
            (() => Popups.DisplayReincarnationPopup(), "\"Reincarnation\""),
            (() => Popups.DisplayUserInformationPopup(), "\"User information\""),
            (() => Popups.DisplayChangeCharacterPopup(), "\"Change character\""),
            (() => Popups.DisplaySelectFirstCharacterPopup(), "\"Choose your character\""),
            (() => Popups.DisplayBattleFailedPopup(CostType.kGem, 20), "m_textName \"Retry\""),
            (() => Popups.DisplayCollectionPopup(1), "[Icon/treasure/moonstone, m_materialGrayscale]"),
            (() => Popups.DisplayCollectionPetDetailPopup(golem.data, 4), "\"Grade 4\""),
            (() => Popups.DisplayCollectionTreasureDetailPopup(data.TreasureDataStorage.TreasureDataDict[2]), "\"Moon Stone\""),
            (() => Popups.DisplayMissionPopup(2), "m_buttonTabs[2] (off)"),
            (() => Popups.DisplayGachaResultPopup(new List<Pet> { golem, golem }, 7, id => { }), "\"Stone Golem, Stone Golem\""),
            (() => Popups.DisplayIncubationResultPopup(new List<Pet> { golem }, golem, egg => { }), "\"Stone Golem\""),
            (() => Popups.DisplayGachaResultPopup(new List<Treasure> { new Treasure { data = data.TreasureDataStorage.TreasureDataDict[1] } }, 7, id => { }), "\"Old Crown\""),
            (() => Popups.DisplaySettingPopup(), "\"Settings\""),
            (() => Popups.DisplayPostBoxPopup(), "\"Post box\""),
            (() => Popups.DisplayAttendancePopup(attendance, attendance.attendanceInfoList[1]), "\"Day 1 100\\n> Day 2 20\""),
            (() => Popups.DisplayTutorialPopup(new List<TutorialData> { new TutorialData { title = "popup_title_gametip", desc = "ui_grade" } }), "\"Grade {0}\""),
            (() => Popups.DisplayPurchaseGameSpeedPopup(), "\"Game speed\""),
            (() => Popups.DisplayPurchaseAttackBuffPopup(), "\"Attack buff\""),
            (() => Popups.DisplayPurchaseHealthBuffPopup(), "\"Health buff\""),
            (() => Popups.DisplayCouponPopup(), "\"Serial code\""),
            (() => Popups.DisplayChangeDataPopup(), "\"Transfer code\""),
            (() => Popups.DisplayTermsPopup(new PopupViewDelegate()), "\"Terms of service\""),
            (() => Popups.DisplayGameTipPopup(), "\"Tip\""),
            (() => Popups.DisplaySpecialDungeonPartyInfoPopup(null, false, "Fire pets only"), "\"Fire pets only\""),
            (() => Popups.DisplayCheatingDetectorPopup(), "\"Cheating detected\""),
            (() => Popups.DisplayUserBannedPopup(), "\"Account suspended\""),
            (() => Popups.DisplaySetNicknamePopup(null), "\"Nickname\""),
            (() => Popups.DisplayRankingRewardPopup(7, ranks[0], null), "\"Your rank: 7\""),
            (() => Popups.DisplayRankingRewardDetailPopup("Top", ranks), "\"1~10: 5a\""),
            (() => Popups.DisplayPurchasePetWarTicketPopup(), "\"Pet war tickets\""),
            (() => Popups.DisplayPetModelPopup(golem.data), "m_imageModel [Icon/pet/golem]"),
            (() => Popups.DisplaySelectTeamBuffPopup(id => { }, 3), "\"Selected collection: 3\""),
            (() => Popups.DisplayChangeLanguagePopup(), "\"Language\""),
        };

        // Each call must raise the enabled count by exactly one, which also checks that no Display
        // call silently closes or merges with an earlier popup.
        foreach (var (display, shown) in calls)
        {
            var count = Popups.GetCurrentEnablePopupCount();
            display();
            Assert.Equal(count + 1, Popups.GetCurrentEnablePopupCount());
            Assert.Contains(shown, Engine.Dump());
        }
    }

    [Fact]
    public void PopupButtonsCallTheirCallbacks()
    {
        var golem = new Pet { data = LogicDataManager.Instance.PetDataStorage.PetDataDict[1], grade = 1 };
        var called = new List<string>();
        // The again button passes back the number given at display (7).
        Popups.DisplayGachaResultPopup(new List<Pet> { golem }, 7, id => called.Add($"summon {id}"));
        Click("UIGachaResultPopup", "OnClickAgainButton");
        // The incubation result also uses the UIGachaResultPopup object. Its again button hands
        // back the egg pet, whose data name is "pet_1".
        Popups.DisplayIncubationResultPopup(new List<Pet> { golem }, golem, egg => called.Add($"egg {egg.data.name}"));
        Click("UIGachaResultPopup", "OnClickAgainButton");
        Popups.DisplaySelectTeamBuffPopup(id => called.Add($"buff {id}"), 0);
        Click("UISelectTeamBuffPopup", "OnClickButton", 2);
        Assert.Equal(new[] { "summon 7", "egg pet_1", "buff 2" }, called);

        // The first click on button 0 moves the tutorial to its second page. The second click
        // closes it, and the count of 0 also shows the three earlier popups closed on their own
        // clicks.
        Popups.DisplayTutorialPopup(new List<TutorialData> { new TutorialData { title = "popup_title_terms" }, new TutorialData { title = "popup_title_setting" } });
        Click("UITutorialPopup", "OnClickButton", 0);
        Assert.Contains("\"Settings\"", Engine.Dump());
        Click("UITutorialPopup", "OnClickButton", 0);
        Assert.Equal(0, Popups.GetCurrentEnablePopupCount());
    }
}
