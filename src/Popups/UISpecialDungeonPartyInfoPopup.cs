using UnityEngine;

/// <summary>
/// 스페셜 던전 편성 설명 팝업: 설명이 주어지면 그 설명을, 아니면 기본 설명을 표시합니다.
/// </summary>
public class UISpecialDungeonPartyInfoPopup : UIPopupBase
{
    [SerializeField]
    private GameObject m_buttonOkay;

    public void DrawPopup(bool enableOkayButton, string description)
    {
        DrawPopup();
        if (!string.IsNullOrEmpty(description))
        {
            m_textBody.text = description;
        }
        m_buttonOkay.SetActive(enableOkayButton);
    }
}
