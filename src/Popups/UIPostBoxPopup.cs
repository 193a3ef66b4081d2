/*
 * Runs the mailbox. Daily package mails are first turned into saved client posts, then unexpired
 * client posts and then server posts share one scroll list. Indexes below the client count address
 * m_clientPosts, and the rest address m_serverPosts shifted by that count. Receiving a post builds
 * a reward entry, removes the post from the saved list or has the game server take it, grants the
 * reward and redraws. Redrawing reloads both lists and updates the game screen's new-post mark.
 * The static helpers run without an open popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DSClientData;
using PelbeLor.Library;
using SPASProtocol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 우편함 팝업: 만료되지 않은 클라이언트 우편, 그 다음 서버 우편을 표시하고 보상을 받습니다.
/// </summary>
public class UIPostBoxPopup : UIPopupBase
{
    [SerializeField]
    private LoopVerticalScrollRect m_scrollRect;
    [SerializeField]
    private Sprite m_spriteFirstCellBackground;
    [SerializeField]
    private Sprite m_spriteSecondCellBackground;

    /// <summary>
    /// The full saved list, including expired posts; a received post is removed from it and the
    /// whole list is saved back.
    /// </summary>
    private PostInfoList m_postInfoList;
    private List<DSClientData.PostInfo> m_clientPosts;
    private List<SPASProtocol.PostInfo> m_serverPosts;

    /// <summary>
    /// 기간제 패키지는 구매일(1일째)부터 세어 오늘까지 받지 못한 날마다 그날의 우편을 받습니다.
    /// 모두 받은 패키지는 지웁니다. 우편이 하나라도 왔으면 true 입니다.
    /// </summary>
    public static bool DeliverDailyPackagePosts()
    {
        DailyPackageContentList contentList = ClientSaveData.LoadDailyPackageContentList();
        PostInfoList postInfoList = ClientSaveData.LoadPostInfoList();
        DateTime now = ClientTimeManager.Instance.UtcTime;
        bool delivered = false;

        foreach (DailyPackageContent content in contentList.dailyPacakgeContentList)
        {
            // Day number since purchase, counting the purchase day as day 1 and capped at the
            // package total. Example: purchase reset time three days before today's reset, total
            // 7, gives 3 + 1 = day 4.
            int today = Math.Min((ClientTimeManager.Instance.TodayResetTime - content.resetTimeOfPurchaseDay).Days + 1, content.totalReceiveCount);
            // Catches up on missed days with one post per day, so a player away for several days
            // receives them all at once.
            while (content.receivedCount < today)
            {
                MailData mailData = LogicDataManager.Instance.MailDataStorage.MailDataDict[content.mailId];
                // Incremented before the title is formatted, so the first post shows day 1.
                content.receivedCount++;
                content.lastReceivedTime = now;
                postInfoList.postInfoList.Add(new DSClientData.PostInfo
                {
                    expiredTime = now.AddSeconds(mailData.time_limit),
                    titleUseStringKey = false,
                    titleKey = string.Format(getString(mailData.name), content.receivedCount),
                    messageKey = mailData.desc,
                    rewardInfo = new PostRewardInfo { id = content.rewardId, costType = content.costType, amount = content.amount },
                });
                delivered = true;
            }
        }

        // RemoveAll runs before the || check, so finished packages are dropped every time; saving
        // happens when any package was dropped or any post was delivered.
        if (0 < contentList.dailyPacakgeContentList.RemoveAll(x => x.receivedCount >= x.totalReceiveCount) || delivered)
        {
            ClientSaveData.SaveDailyPackageContentList(contentList);
            ClientSaveData.SavePostInfoList(postInfoList);
        }
        return delivered;
    }

    /// <summary>
    /// 우편함을 열 때 기간제 패키지의 오늘 우편을 먼저 받고 목록을 그립니다.
    /// </summary>
    public override void DrawPopup()
    {
        base.DrawPopup();
        // Delivery runs before drawPosts loads the saved list, so posts created now appear in this
        // same draw.
        DeliverDailyPackagePosts();
        drawPosts();
    }

    /// <summary>
    /// 우편함에 표시할 우편(만료되지 않은 클라이언트 우편 또는 서버 우편)이 있으면 true 입니다.
    /// </summary>
    public static bool HasWaitingPost()
    {
        // Counts unexpired client posts plus every server post.
        return 0 < waitingClientPosts(ClientSaveData.LoadPostInfoList()).Count + GameServer.Posts.Count;
    }

    private static List<DSClientData.PostInfo> waitingClientPosts(PostInfoList postInfoList)
    {
        // A client post is waiting only while its expiry time is later than the current UTC time.
        return postInfoList.postInfoList.FindAll(x => x.expiredTime > ClientTimeManager.Instance.UtcTime);
    }

    private void drawPosts()
    {
        m_postInfoList = ClientSaveData.LoadPostInfoList();
        m_clientPosts = waitingClientPosts(m_postInfoList);
        m_serverPosts = GameServer.Posts.ToList();

        m_scrollRect.SetUpdateCellEvent(updateCell);
        m_scrollRect.prefabName = "Post Cell";
        // Client posts fill the first rows and server posts follow, matching the index split in
        // updateCell and receivePost.
        m_scrollRect.totalCount = m_clientPosts.Count + m_serverPosts.Count;
        m_scrollRect.RefillCells();

        (UIManager.Instance.GetUI(UIType.kGame) as UIGame).EnableNewPostImage(0 < m_scrollRect.totalCount);
    }

    private void updateCell(GameObject cellObject, int index)
    {
        UIPostCell cell = cellObject.GetComponent<UIPostCell>();
        // Even and odd rows alternate backgrounds.
        cell.SetBackgroundSprite(index % 2 == 0 ? m_spriteFirstCellBackground : m_spriteSecondCellBackground);
        cell.SetSelectedEvent(receivePost);

        if (index < m_clientPosts.Count)
        {
            cell.SetPostInfo(index, m_clientPosts[index]);
        }
        else
        {
            cell.SetPostInfo(index, m_serverPosts[index - m_clientPosts.Count]);
        }
    }

    /// <summary>
    /// 우편의 보상을 지급하고 우편을 지운 뒤 다시 그립니다.
    /// </summary>
    private void receivePost(int index)
    {
        RandomTableTargetData reward = null;

        if (index < m_clientPosts.Count)
        {
            DSClientData.PostInfo post = m_clientPosts[index];
            if (null != post.rewardInfo)
            {
                // Client reward fields map onto a random-table entry: the cost type becomes the
                // target and the id becomes the option.
                reward = new RandomTableTargetData { target = post.rewardInfo.costType, option = post.rewardInfo.id, count = post.rewardInfo.amount };
            }
            // Removed from the full saved list, not from the filtered view, and saved at once, so
            // expired entries stay in the file.
            m_postInfoList.postInfoList.Remove(post);
            ClientSaveData.SavePostInfoList(m_postInfoList);
        }
        else
        {
            SPASProtocol.PostInfo post = m_serverPosts[index - m_clientPosts.Count];
            if (null != post.Reward)
            {
                // An empty Param means a multiplier of 1; otherwise the unit string is converted
                // to a number and multiplies Amount, e.g. Amount 5 with a unit value of 1000 gives
                // 5000.
                double unit = string.IsNullOrEmpty(post.Reward.Param) ? 1 : CommonLogic.ConvertAlphabetUnitStringToDoubleValue(post.Reward.Param);
                reward = new RandomTableTargetData { target = post.Reward.RewardType, option = post.Reward.TypeID, count = post.Reward.Amount * unit };
            }
            GameServer.TakePost(post);
        }

        if (null != reward)
        {
            // A post without a reward is still removed, and nothing is granted for it.
            UserManager.Instance.AddReward(reward, "PostBox");
        }
        // Redrawing reloads both lists from storage and the server, so the index split is rebuilt
        // after every removal.
        drawPosts();
    }
}
