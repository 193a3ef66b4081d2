using PelbeLor.Reso.Resource.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 도감 펫 상세 팝업: 펫의 이름, 초상화, 등급을 표시합니다.
/// </summary>
public class UICollectionPopupPetDetailPopup : UIPopupBase
{
    [SerializeField]
    private Image m_imagePortrait;

    public void SetPet(PetData data, int grade)
    {
        m_textTitle.text = getString(data.name);
        m_textBody.text = string.Format(getString("ui_grade"), grade);
        m_imagePortrait.sprite = IconSprite.Load(data.portrait);
    }
}
