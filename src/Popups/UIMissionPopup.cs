/*
 * Shows the mission popup's table title and text and disables only the chosen tab button;
 * OnClickTab redraws the whole popup for the new tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 미션 팝업: 선택된 탭을 표시합니다.
/// </summary>
public class UIMissionPopup : UIPopupBase
{
    [SerializeField]
    private List<Button> m_buttonTabs;

    public void DrawPopup(int tabIndex)
    {
        DrawPopup();
        selectTab(m_buttonTabs, tabIndex);
    }

    public void OnClickTab(int tabIndex)
    {
        DrawPopup(tabIndex);
    }
}
