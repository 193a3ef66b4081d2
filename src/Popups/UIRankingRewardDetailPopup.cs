using System.Collections.Generic;
using System.Linq;
using PelbeLor.Library;

/// <summary>
/// 랭킹 보상 상세 팝업: 순위 구간별 보상 목록입니다.
/// </summary>
public class UIRankingRewardDetailPopup : UIPopupBase
{
    public void DrawPopup(string title, List<ContentsRankData> data)
    {
        m_textTitle.text = title;
        m_textBody.text = string.Join("\n", data.Select(x =>
            $"{x.rank_min}~{x.rank_max}: {CommonLogic.ConvertScalingNumber(x.reward_count, (CostType)x.reward_type)}"));
    }
}
