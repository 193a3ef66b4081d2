/*
 * Shows the player's rank in the table text and the reward set for that rank entry as an icon and
 * a scaled amount; no option is passed, so drawReward uses its default of 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 랭킹 보상 팝업: 내 순위와 그 순위의 보상입니다.
/// </summary>
public class UIRankingRewardPopup : UIPopupBase
{
    [SerializeField]
    private Image m_imageReward;
    [SerializeField]
    private Text m_textReward;

    public void DrawPopup(long myRank, ContentsRankData rankData)
    {
        m_textTitle.text = getString("popup_title_rankingreward");
        m_textBody.text = string.Format(getString("popup_desc_rankingreward"), myRank);
        drawReward(m_imageReward, m_textReward, (CostType)rankData.reward_type, rankData.reward_count);
    }
}
