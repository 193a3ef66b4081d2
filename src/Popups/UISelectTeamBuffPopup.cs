using System;

/// <summary>
/// 팀 버프 선택 팝업: 버튼 인덱스가 고른 도감 id 이며 선택 이벤트로 전달됩니다.
/// </summary>
public class UISelectTeamBuffPopup : UIPopupBase
{
    private Action<int> m_selectedEvent;

    public void DrawPopup(Action<int> selectedEvent, int currentSelectedCollectionId)
    {
        DrawPopup();
        m_textBody.text = string.Format(m_textBody.text, currentSelectedCollectionId);
        m_selectedEvent = selectedEvent;
    }

    public override void OnClickButton(int index)
    {
        m_selectedEvent(index);
        base.OnClickButton(index);
    }
}
