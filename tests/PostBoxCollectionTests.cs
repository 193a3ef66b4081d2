/*
 * Covers the post box and the collection popup. The post box merges unexpired client posts saved
 * through ClientSaveData with server posts from GameServer, client posts first. Claiming a post
 * pays its reward and removes it from both the screen and its source. The new-post mark lasts
 * until nothing is left to claim. The collection test checks that unheld pets and treasures are
 * greyed and that a cell opens its detail popup.
 */
using System;
using DSClientData;
using SPASProtocol;
using UnityEngine;
using Xunit;

public class PostBoxCollectionTests : GameTest
{
    [Fact]
    public void PostBoxShowsClientThenServerPostsAndGrantsTheReceivedOne()
    {
        var now = DateTime.UtcNow;
        var list = new PostInfoList();
        // The expired post is never listed but is still in the save at the end. Posts keep their
        // string-key flag at its default unless it is set to false, as on the two posts with
        // literal titles.
        list.postInfoList.Add(new DSClientData.PostInfo { titleKey = "mail_package_title", messageKey = "mail_package_desc", expiredTime = now.AddDays(1), rewardInfo = new PostRewardInfo { costType = 2, amount = 300 } });
        list.postInfoList.Add(new DSClientData.PostInfo { titleKey = "Expired", titleUseStringKey = false, expiredTime = now.AddMinutes(-1), rewardInfo = new PostRewardInfo { costType = 2, amount = 1 } });
        list.postInfoList.Add(new DSClientData.PostInfo { titleKey = "Hello", titleUseStringKey = false, messageKey = "No gift", messageUseStringKey = false, expiredTime = now.AddDays(1) });
        ClientSaveData.SavePostInfoList(list);
        // The reward shows as 5 × "1.5a" = "7.5a". Claiming it adds 7500 gold to the starting
        // 1000, which gives the 8500 asserted below.
        GameServer.Posts.Add(new SPASProtocol.PostInfo { Reward = new Reward { RewardType = 1, Amount = 5, Param = "1.5a" }, SenderType = 1, Sender = "GM", TitleType = 2, Title = "mail_daily_desc", MessageType = 1, Message = "Event" });
        var game = StartGame();
        // The mark is forced on first, so the test can see it go only after the last post is
        // claimed.
        game.EnableNewPostImage(true);

        Click("UIGame", "OnClickPostBoxButton");

        Assert.Equal("Package reward", TextOf("m_scrollRect/0/m_textTitle"));
        Assert.Equal("300", TextOf("m_scrollRect/0/m_textReward"));
        Assert.Equal("Hello", TextOf("m_scrollRect/1/m_textTitle"));
        Assert.Equal("", TextOf("m_scrollRect/1/m_textReward"));
        Assert.False(GameObject.Find("m_scrollRect/1/m_imageReward").GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.Equal("<color=#FF4B4BFF>[GM] </color>Today's gems.", TextOf("m_scrollRect/2/m_textTitle"));
        Assert.Equal("7.5a", TextOf("m_scrollRect/2/m_textReward"));
        Assert.Null(GameObject.Find("m_scrollRect/3"));
        Assert.DoesNotContain("Expired", Engine.Dump());

        Click("m_scrollRect/2", "OnClickGetRewardButton");
        Assert.Equal(8500, UserManager.Instance.GetCurrency(CostType.kGold));
        Assert.Empty(GameServer.Posts);
        Assert.Null(GameObject.Find("m_scrollRect/2"));

        // The 300 gems take the balance from 100 to 400. The list renumbers, so "Hello" moves to
        // slot 0, and the mark stays while it remains.
        Click("m_scrollRect/0", "OnClickGetRewardButton");
        Assert.Equal(400, UserManager.Instance.GetCurrency(CostType.kGem));
        Assert.Equal("Hello", TextOf("m_scrollRect/0/m_textTitle"));
        Assert.Contains("m_objectNewPost", Engine.Dump());

        // A post with no reward can still be claimed and removed. That empties the box and clears
        // the mark.
        Click("m_scrollRect/0", "OnClickGetRewardButton");
        Assert.Null(GameObject.Find("m_scrollRect/0"));
        Assert.DoesNotContain("m_objectNewPost", Engine.Dump());
        Assert.Equal(new[] { "Expired" }, ClientSaveData.LoadPostInfoList().postInfoList.ConvertAll(x => x.titleKey));
    }

    [Fact]
    public void CollectionListsPetsAndTreasuresGreyedWhenNotHeldAndOpensDetails()
    {
        StartGame();
        var data = LogicDataManager.Instance;
        var user = UserManager.Instance;
        // The golem is held at grades 1 and 4. The grade sprite index 3 matches the detail's
        // "Grade 4", so the highest held grade is the one shown.
        user.userPet.pets.Add(new Pet { data = data.PetDataStorage.PetDataDict[1], grade = 1 });
        user.userPet.pets.Add(new Pet { data = data.PetDataStorage.PetDataDict[1], grade = 4 });
        user.userTreasure.treasures.Add(new Treasure { data = data.TreasureDataStorage.TreasureDataDict[2] });

        Popups.DisplayCollectionPopup();
        var screen = Engine.Dump();
        Assert.Contains("m_imagePortrait [Icon/pet/golem]", screen);
        Assert.Contains("m_imageGrade [m_spriteListGrade[3]]", screen);
        Assert.Contains("m_imagePortrait [Icon/pet/fox, m_materialGrayscale]", screen);
        Assert.Contains("m_imageGrade [m_spriteListGrade[1], m_materialGrayscale]", screen);
        Assert.Contains("m_imageSymbol [m_spriteListSymbol[1]]", screen);

        Click("m_scrollRect/0", "OnClickPetCell");
        Assert.Equal("Stone Golem", TextOf("UICollectionPetDetailPopup/m_textTitle"));
        Assert.Equal("Grade 4", TextOf("UICollectionPetDetailPopup/m_textBody"));

        // Back closes the pet detail so the collection tabs can be clicked.
        Popups.CheckShoudCloseAPopupAndClose();
        Click("UICollectionPopup", "OnClickTab", 1);
        screen = Engine.Dump();
        Assert.Contains("m_imagePortrait [Icon/treasure/crown, m_materialGrayscale]", screen);
        Assert.Contains("m_imagePortrait [Icon/treasure/moonstone]", screen);
        Assert.DoesNotContain("m_imageGrade [", screen);

        // Treasure cells use the handler named OnClickPetCell too. Slot 1 is the held moon stone.
        Click("m_scrollRect/1", "OnClickPetCell");
        Assert.Equal("Moon Stone", TextOf("UICollectionTreasureDetailPopup/m_textTitle"));
    }
}
