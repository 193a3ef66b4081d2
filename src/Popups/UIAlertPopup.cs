/*
 * DrawPopup fills the whole popup in one call. It also hides the ad area and resets the button
 * texts, so SetButtonText or SetDisplayAD take effect only when called after it. When autoClose is
 * set, Update closes the popup on the first frame where the UTC clock reaches the time recorded in
 * DrawPopup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 앨럿 팝업: 제목, 내용, 보상, 버튼 하나 또는 둘(취소 0, 확인 1), 광고 영역입니다.
/// </summary>
public class UIAlertPopup : UIPopupBase
{
    // 자동으로 닫히기까지의 시간(초).
    private const double kAutoCloseSeconds = 2;

    [SerializeField]
    private GameObject m_objectReward;
    [SerializeField]
    private Image m_imageReward;
    [SerializeField]
    private Text m_textReward;
    [SerializeField]
    private GameObject m_buttonCancel;
    [SerializeField]
    private Text m_textOkay;
    [SerializeField]
    private Text m_textCancel;
    [SerializeField]
    private GameObject m_objectAD;

    private bool m_autoClose;
    private DateTime m_closeTime;

    public void DrawPopup(string title, string body, bool enableReward, CostType rewardType, double amount, int option, bool useTwoButton, bool autoClose = false)
    {
        m_textTitle.text = title;
        m_textBody.text = body;
        // When enableReward is false, rewardType, amount and option are ignored.
        m_objectReward.SetActive(enableReward);
        if (enableReward)
        {
            drawReward(m_imageReward, m_textReward, rewardType, amount, option);
        }
        m_buttonCancel.SetActive(useTwoButton);
        SetButtonText(getString("button_ok"), getString("button_cancel"));
        m_objectAD.SetActive(false);
        m_autoClose = autoClose;
        // The close time is recorded even without autoClose. For example, a popup drawn at
        // 12:00:00 UTC closes on the first frame at or after 12:00:02.
        m_closeTime = ClientTimeManager.Instance.UtcTime.AddSeconds(kAutoCloseSeconds);
    }

    public void SetButtonText(string okayButtonText, string cancelButtonText)
    {
        m_textOkay.text = okayButtonText;
        m_textCancel.text = cancelButtonText;
    }

    public void SetDisplayAD()
    {
        m_objectAD.SetActive(true);
    }

    private void Update()
    {
        if (m_autoClose && ClientTimeManager.Instance.UtcTime >= m_closeTime)
        {
            ClosePopup();
        }
    }
}
