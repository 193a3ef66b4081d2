/*
 * Pages through the given tutorial entries, using each entry's title and desc as string keys. Each
 * button press before the last page moves forward and redraws; on the last page it falls through
 * to the base handler, which closes the popup and notifies the delegate.
 */
using System.Collections.Generic;

/// <summary>
/// 튜토리얼 팝업: 페이지를 하나씩 보여주고, 마지막 페이지의 버튼이 팝업을 닫습니다.
/// </summary>
public class UITutorialPopup : UIPopupBase
{
    private List<TutorialData> m_tutorials;
    private int m_page;

    public void DrawPopup(List<TutorialData> tutorials)
    {
        m_tutorials = tutorials;
        m_page = 0;
        drawPage();
    }

    private void drawPage()
    {
        m_textTitle.text = getString(m_tutorials[m_page].title);
        m_textBody.text = getString(m_tutorials[m_page].desc);
    }

    public override void OnClickButton(int index)
    {
        if (m_page + 1 < m_tutorials.Count)
        {
            m_page++;
            drawPage();
        }
        else
        {
            base.OnClickButton(index);
        }
    }
}
