/*
 * Shows every attendance day as a text line with the given day marked, plus that day's reward
 * image and amount.
 */
using System.Linq;
using DSClientData;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 출석 보상 팝업: 날짜별 보상 목록과 오늘의 보상입니다.
/// </summary>
public class UIAttendancePopup : UIPopupBase
{
    [SerializeField]
    private Image m_imageReward;
    [SerializeField]
    private Text m_textReward;

    public void DrawPopup(AttendanceInfoList list, AttendanceInfo info)
    {
        m_textTitle.text = getString("popup_title_attendance");
        // x == info compares references, so the marker appears only when info is the same object
        // held in the list. A marked line reads "> " plus the day text plus an amount such as
        // "1.5a" for 1500.
        m_textBody.text = string.Join("\n", list.attendanceInfoList.Select(x =>
            $"{(x == info ? "> " : "")}{string.Format(getString("ui_attendance_day"), x.day)} {CommonLogic.ConvertScalingNumber(x.amount, (CostType)x.costType)}"));
        drawReward(m_imageReward, m_textReward, (CostType)info.costType, info.amount);
    }
}
