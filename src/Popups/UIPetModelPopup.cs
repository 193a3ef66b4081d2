/*
 * Shows a pet's localized name as the title and loads its portrait sprite into the model image;
 * the body text is not set here.
 */
using PelbeLor.Reso.Resource.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 펫 모델 조회 팝업입니다.
/// </summary>
public class UIPetModelPopup : UIPopupBase
{
    [SerializeField]
    private Image m_imageModel;

    public void DrawPopup(PetData data)
    {
        m_textTitle.text = getString(data.name);
        m_imageModel.sprite = IconSprite.Load(data.portrait);
    }
}
