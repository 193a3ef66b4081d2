using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 시리얼 코드 입력 팝업입니다. 딥링크로 받은 코드는 입력란에 채워집니다.
/// </summary>
public class UIInputCouponPopup : UIPopupBase
{
    [SerializeField]
    private Text m_textCode;

    public void SetCode(string code)
    {
        m_textCode.text = code;
    }
}
