/*
 * Fills one cell of a pet or treasure collection grid and reports clicks on it. SetPet shows
 * portrait, grade, symbol and border. SetTreasure shows only the portrait and hides the other
 * images. Both turn the images grayscale when the entry is not collected. The index stored by
 * either setter is what OnClickPetCell hands to the callback registered through SetClickEvent.
 */
using PelbeLor.Library;
using PelbeLor.Reso.Resource.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICollectionCell : MonoBehaviour
{
    [SerializeField]
    private Image m_imagePortrait = null;
    [SerializeField]
    private Image m_imageGrade = null;
    /// <summary>
    /// Indexed by grade - 1, so grade must run from 1 up to the list's count.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_spriteListGrade = null;
    [SerializeField]
    private Image m_imageSymbolBackground = null;
    [SerializeField]
    private Image m_imageSymbol = null;
    /// <summary>
    /// Indexed by data.symbol - 1, so symbols are 1-based like grades.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_spriteListSymbol = null;
    [SerializeField]
    private Material m_materialGrayscale = null;
    [SerializeField]
    private Image m_imageBorder = null;
    [SerializeField]
    private List<Sprite> m_spriteListBorder = null;

    /// <summary>
    /// Set by SetPet or SetTreasure and passed back unchanged to m_clicked on click.
    /// </summary>
    private int m_index;

    private Action<int> m_clicked;

    /// <summary>
    /// 펫 도감에 펫 데이터 셋.
    /// </summary>
    /// <param name="index">인덱스(펫 인덱스 정보)</param>
    /// <param name="data">시트 데이터</param>
    /// <param name="grade">등급 정보</param>
    /// <param name="isCollected">오픈유무</param>
    public void SetPet(int index, PetData data, int grade, bool isCollected)
    {
        m_index = index;

        // With no data, all four images are hidden, but the grayscale and symbol-background steps
        // below still run.
        if (null == data)
        {
            CommonLogic.DisableSprite(m_imagePortrait);
            CommonLogic.DisableSprite(m_imageGrade);
            CommonLogic.DisableSprite(m_imageSymbol);
            CommonLogic.DisableSprite(m_imageBorder);
        }
        else
        {
            CommonLogic.EnableSprite(m_imagePortrait, Resources.Load<Sprite>($"Icon/{data.portrait}"));
            // Grade 3 picks m_spriteListGrade[2]; grade 0 would fall outside the list.
            CommonLogic.EnableSprite(m_imageGrade, m_spriteListGrade[grade - 1], true, 0.7f);
            CommonLogic.EnableSprite(m_imageSymbol, m_spriteListSymbol[data.symbol - 1]);
            // Grades 6 and up get a 108x108 border instead of 100x100, e.g. grade 6 gives 108 and
            // grade 5 gives 100.
            float size = grade >= 6 ? 108f : 100f;
            CommonLogic.EnableSprite(m_imageBorder, m_spriteListBorder[grade - 1], size, size);
        }
        
        // A null material restores Unity's default UI material, which undoes any grayscale left
        // from an uncollected entry when the cell is reused.
        m_imagePortrait.material = isCollected ? null : m_materialGrayscale;
        m_imageGrade.material = isCollected ? null : m_materialGrayscale;
        m_imageBorder.material = isCollected ? null : m_materialGrayscale;
        // Pets show the symbol background; SetTreasure turns it off again.
        m_imageSymbolBackground.enabled = true;
    }

    /// <summary>
    /// 유물 도감에 유물 데이터 셋.
    /// </summary>
    /// <param name="index">인덱스(펫 인덱스 정보)</param>
    /// <param name="data">시트 데이터</param>
    /// <param name="isCollected">오픈유무</param>
    public void SetTreasure(int index, TreasureData data, bool isCollected)
    {
        m_index = index;

        if (null == data)
        {
            CommonLogic.DisableSprite(m_imagePortrait);
        }
        else
        {
            CommonLogic.EnableSprite(m_imagePortrait, Resources.Load<Sprite>($"Icon/{data.icon}"));
        }

        m_imagePortrait.material = isCollected ? null : m_materialGrayscale;

        // Treasures have no grade, symbol or border, so these images are hidden even when the cell
        // last showed a pet.
        CommonLogic.DisableSprite(m_imageGrade);
        CommonLogic.DisableSprite(m_imageSymbol);
        CommonLogic.DisableSprite(m_imageBorder);

        // Clears grayscale left behind by a previous SetPet call, since only the portrait's
        // material is driven by isCollected here.
        m_imageGrade.material = null;
        m_imageBorder.material = null;
        m_imageSymbolBackground.enabled = false;
    }
    
    /// <summary>
    /// 도감 셀 클릭 이벤트 셋.
    /// </summary>
    /// <param name="clicked">셀 클릭 이벤트.</param>
    public void SetClickEvent(Action<int> clicked)
    {
        m_clicked = clicked;
    }

    /// <summary>
    /// 펫 도감 클릭 이벤트.
    /// </summary>
    public void OnClickPetCell()
    {
        // With no callback registered, a click does nothing.
        if(null != m_clicked)
        {
            m_clicked(m_index);
        }
    }
}
