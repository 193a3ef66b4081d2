using UnityEngine;

/// <summary>
/// 전투 실패 팝업: 다시 도전하는 비용 버튼(버튼 인덱스 1)을 표시합니다.
/// </summary>
public class UIBattleFailedPopup : UIPopupBase
{
    [SerializeField]
    private CostButton m_costButton;

    public void DrawPopup(CostType costType, double cost)
    {
        DrawPopup();
        m_costButton.SetName(getString("button_retry"));
        m_costButton.SetCost(costType, cost);
        m_costButton.SetButton(() => OnClickButton(1));
    }
}
