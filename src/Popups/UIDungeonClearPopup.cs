/*
 * Shows the dungeon clear reward under the table title and text. One overload takes a currency
 * type and amount; the other reads a random-table entry and passes its option, so a pet or
 * treasure reward shows its own icon.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 던전 클리어 팝업: 클리어 보상을 표시합니다.
/// </summary>
public class UIDungeonClearPopup : UIPopupBase
{
    [SerializeField]
    private Image m_imageReward;
    [SerializeField]
    private Text m_textReward;

    public void DrawPopup(CostType rewardType, double amount)
    {
        DrawPopup();
        drawReward(m_imageReward, m_textReward, rewardType, amount);
    }

    public void DrawPopup(RandomTableTargetData targetData)
    {
        DrawPopup();
        drawReward(m_imageReward, m_textReward, (CostType)targetData.target, targetData.count, targetData.option);
    }
}
