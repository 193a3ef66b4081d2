/// <summary>
/// 몬스터 공격 종료 팝업: 이번 기록과 최고 기록을 표시합니다.
/// </summary>
public class UIMonsterAttackEndPopup : UIPopupBase
{
    public void DrawPopup(int current, int best)
    {
        m_textTitle.text = getString("popup_title_monsterattackend");
        m_textBody.text = string.Format(getString("popup_desc_monsterattackend"), current, best);
    }
}
