/// <summary>
/// 펫 대전 결과 팝업: 승패, 결과 점수와 변동 점수를 표시합니다.
/// </summary>
public class UIPetWarResultPopup : UIPopupBase
{
    public void DrawPopup(bool victory, int resultValue, int adjustValue)
    {
        m_textTitle.text = getString(victory ? "popup_title_petwar_victory" : "popup_title_petwar_defeat");
        m_textBody.text = string.Format(getString("popup_desc_petwarresult"), resultValue, adjustValue.ToString("+0;-0;0"));
    }
}
