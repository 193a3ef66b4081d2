using PelbeLor.Reso.Resource.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 도감 유물 상세 팝업: 유물의 이름과 아이콘을 표시합니다.
/// </summary>
public class UICollectionPopupTreasureDetailPopup : UIPopupBase
{
    [SerializeField]
    private Image m_imageIcon;

    public void SetTreasure(TreasureData data)
    {
        m_textTitle.text = getString(data.name);
        m_imageIcon.sprite = IconSprite.Load(data.icon);
    }
}
