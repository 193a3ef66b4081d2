using System;
using System.Collections.Generic;
using PelbeLor.Library;
using PelbeLor.Reso.Resource.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 팝업의 기본 동작: 깊이, 보이기와 숨기기, 버튼, 뒤로 가기, 파괴 이벤트입니다.
/// </summary>
public class UIPopupBase : MonoBehaviour, IUIPopUp
{
    public static event Action<IUIPopUp> PopupDestroyedEvent;

    [SerializeField]
    protected Canvas m_canvas;
    [SerializeField]
    protected Text m_textTitle;
    [SerializeField]
    protected Text m_textBody;

    protected PopupViewDelegate m_viewDelegate;

    private bool m_ignoreESCKey;

    /// <summary>
    /// 팝업 종류: 프리팹 이름 UI{이름}Popup 의 가운데 이름입니다.
    /// </summary>
    public UIPopupType GetPopupType()
    {
        return (UIPopupType)Enum.Parse(typeof(UIPopupType), "k" + name.Substring(2, name.Length - 7));
    }

    public void SetViewDelegate(PopupViewDelegate viewDelegate, bool ignoreESCKey = false)
    {
        m_viewDelegate = viewDelegate;
        m_ignoreESCKey = ignoreESCKey;
    }

    public void SetDepth(int depth)
    {
        m_canvas.sortingOrder = depth;
    }

    public void EnablePopup()
    {
        gameObject.SetActive(true);
    }

    public void DisablePopup()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 팝업 고유의 제목과 내용을 문자열 테이블(popup_title_*, popup_desc_*)에서 표시합니다.
    /// </summary>
    public virtual void DrawPopup()
    {
        string key = GetPopupType().ToString().Substring(1).ToLower();
        m_textTitle.text = getString($"popup_title_{key}");
        m_textBody.text = getString($"popup_desc_{key}");
    }

    /// <summary>
    /// 버튼 클릭: 버튼 인덱스를 델리게이트에 알리고 팝업을 닫습니다.
    /// </summary>
    public virtual void OnClickButton(int index)
    {
        ClosePopup();
        if (null != m_viewDelegate && null != m_viewDelegate.ButtonClicked)
        {
            m_viewDelegate.ButtonClicked(index);
        }
    }

    public void ClosePopup()
    {
        Destroy(gameObject);
    }

    public bool OnBackPressed()
    {
        if (m_ignoreESCKey)
        {
            return false;
        }
        ClosePopup();
        return true;
    }

    protected virtual void OnDestroy()
    {
        if (null != PopupDestroyedEvent)
        {
            PopupDestroyedEvent(this);
        }
    }

    protected static string getString(string key)
    {
        return LogicDataManager.Instance.StringBagStorage.GetString(key);
    }

    /// <summary>
    /// 보상 아이콘과 수량: 펫과 유물은 option 의 아이콘, 그 외는 재화 아이콘입니다.
    /// </summary>
    protected static void drawReward(Image image, Text text, CostType type, double amount, int option = 0)
    {
        string icon = type == CostType.kPet ? LogicDataManager.Instance.PetDataStorage.PetDataDict[option].portrait
            : type == CostType.kTreasure ? LogicDataManager.Instance.TreasureDataStorage.TreasureDataDict[option].icon
            : $"cost_{(int)type}";
        CommonLogic.EnableSprite(image, IconSprite.Load(icon));
        text.text = CommonLogic.ConvertScalingNumber(amount, type);
    }

    /// <summary>
    /// 선택된 탭 버튼만 누를 수 없게 합니다.
    /// </summary>
    protected static void selectTab(List<Button> tabButtons, int tabIndex)
    {
        for (int i = 0; i < tabButtons.Count; ++i)
        {
            tabButtons[i].interactable = i != tabIndex;
        }
    }
}
