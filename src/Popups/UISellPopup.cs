/*
 * Fills the sell popup from a title and body supplied by the caller, showing or hiding the reward
 * block and the cost button. Both are drawn even when hidden. The cost button reports button index
 * 1 through the base OnClickButton, which closes the popup and notifies the view delegate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 판매 팝업: 판매 보상과 비용 버튼(버튼 인덱스 1)을 표시합니다.
/// </summary>
public class UISellPopup : UIPopupBase
{
    [SerializeField]
    private GameObject m_objectReward;
    [SerializeField]
    private Image m_imageReward;
    [SerializeField]
    private Text m_textReward;
    [SerializeField]
    private CostButton m_costButton;

    public void DrawPopup(string title, string body, bool enableRewardObject, CostType type, double cost, bool enableCostButton, CostType costButtonType, double costButtonCost)
    {
        m_textTitle.text = title;
        m_textBody.text = body;
        m_objectReward.SetActive(enableRewardObject);
        drawReward(m_imageReward, m_textReward, type, cost);
        m_costButton.gameObject.SetActive(enableCostButton);
        m_costButton.SetCost(costButtonType, costButtonCost);
        m_costButton.SetButton(() => OnClickButton(1));
    }
}
