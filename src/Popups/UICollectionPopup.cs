/*
 * Shows the collection as one recycled scroll list. DrawPopup takes a snapshot of every pet or
 * treasure definition from the data tables, points the scroll list at updateCell and sets the row
 * count from the chosen tab. Each visible cell is filled from that snapshot by index and marked
 * owned or not by searching the user's pets or treasures. Clicking a cell opens a detail popup for
 * the same index. Because m_tabIndex must match the row count given to the scroll list, a tab
 * switch redraws through DrawPopup instead of changing the field alone.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 도감 팝업: 탭 0 은 모든 펫, 탭 1 은 모든 유물이며, 보유하지 않은 것은 회색입니다.
/// </summary>
public class UICollectionPopup : UIPopupBase
{
    [SerializeField]
    private LoopVerticalScrollRect m_scrollRect;
    [SerializeField]
    private List<Button> m_buttonTabs;

    /// <summary>
    /// 0 selects the pet list; any other value selects the treasure list, both here and in
    /// updateCell and clickCell.
    /// </summary>
    private int m_tabIndex;
    private List<PetData> m_pets;
    private List<TreasureData> m_treasures;

    public void DrawPopup(int tabIndex)
    {
        DrawPopup();
        m_tabIndex = tabIndex;
        selectTab(m_buttonTabs, tabIndex);
        m_pets = LogicDataManager.Instance.PetDataStorage.PetDataDict.Values.ToList();
        m_treasures = LogicDataManager.Instance.TreasureDataStorage.TreasureDataDict.Values.ToList();

        m_scrollRect.SetUpdateCellEvent(updateCell);
        m_scrollRect.prefabName = "Collection Cell";
        // The row count comes from the same tab value stored above, so cell indexes always address
        // the list that is shown.
        m_scrollRect.totalCount = 0 == tabIndex ? m_pets.Count : m_treasures.Count;
        m_scrollRect.RefillCells();
    }

    public void OnClickTab(int tabIndex)
    {
        DrawPopup(tabIndex);
    }

    /// <summary>
    /// 보유한 펫의 가장 높은 등급, 보유하지 않았으면 테이블의 등급입니다.
    /// </summary>
    private int getPetGrade(PetData data)
    {
        List<Pet> pets = UserManager.Instance.userPet.pets.FindAll(x => x.data == data);
        // Example: owning copies of grade 2 and grade 4 gives 4; owning none falls back to the
        // grade in the table.
        return 0 < pets.Count ? pets.Max(x => x.grade) : data.grade;
    }

    private void updateCell(GameObject cellObject, int index)
    {
        UICollectionCell cell = cellObject.GetComponent<UICollectionCell>();
        cell.SetClickEvent(clickCell);

        if (0 == m_tabIndex)
        {
            PetData data = m_pets[index];
            // The grade is passed even when the pet is not owned, so an unowned cell shows the
            // table grade.
            cell.SetPet(index, data, getPetGrade(data), UserManager.Instance.userPet.pets.Exists(x => x.data == data));
        }
        else
        {
            TreasureData data = m_treasures[index];
            cell.SetTreasure(index, data, UserManager.Instance.userTreasure.treasures.Exists(x => x.data == data));
        }
    }

    private void clickCell(int index)
    {
        if (0 == m_tabIndex)
        {
            // The detail popup gets the same grade as the cell, worked out by getPetGrade.
            UIManager.Instance.PopupController.DisplayCollectionPetDetailPopup(m_pets[index], getPetGrade(m_pets[index]));
        }
        else
        {
            UIManager.Instance.PopupController.DisplayCollectionTreasureDetailPopup(m_treasures[index]);
        }
    }
}
