using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab button whose look depends on two things: whether its unlock condition is met (set by
/// SetCondition) and whether the TabView's active tab equals m_index.
/// </summary>
public class OpenContent : MonoBehaviour
{
    [SerializeField]
    private Image m_imageBackground;
    [SerializeField]
    private Sprite m_spriteSelected;
    [SerializeField]
    private Sprite m_spriteEnabled;
    [SerializeField]
    private Sprite m_spriteDisabled;
    [SerializeField]
    private Image m_imageIcon;
    [SerializeField]
    private Sprite m_spriteEnableIcon;
    [SerializeField]
    private Sprite m_spriteDisableIcon;
    [SerializeField]
    private Button m_button;
    [SerializeField]
    private Button m_buttonToolTip;
    [SerializeField]
    private Text m_textName;
    [SerializeField]
    private TabView m_tabView;

    [SerializeField]
    private int m_index;

    [SerializeField]
    private BottomToolTip m_toolTip;

    private bool m_isEnabled;

    private double m_requireCondition;

    private bool m_isReincarnationCondition;
    
    /// <summary>
    /// 현재 활성화 상테 체크 함수.
    /// </summary>
    /// <returns></returns>
    public bool IsEnabled()
    {
        return m_isEnabled;
    }

    /// <summary>
    /// 활성화 시 이벤트 등록.
    /// </summary>
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps exactly one handler across
        // repeated enable cycles, so each tab change refreshes the sprite once.
        m_tabView.TabChanged += tabChanged;
    }


    /// <summary>
    /// 비활성화 시 이벤트 제거.
    /// </summary>
    private void OnDisable()
    {
        m_tabView.TabChanged -= tabChanged;
    }

    /// <summary>
    /// 탭뷰의 탭 변경시 호출될 이벤트.
    /// </summary>
    /// <param name="index">인덱스</param>
    /// <param name="refresh">갱신</param>
    private void tabChanged(int index, bool refresh)
    {
        CheckEnable();
    }

    /// <summary>
    /// 툴팁버튼 클릭 이벤트 발생시 팁 출력.
    /// </summary>
    public void OnClickToolTipButton()
    {
        // The tip is shown only while locked. Once unlocked, SetCondition also disables the
        // tooltip button.
        if (false == m_isEnabled)
        {
            string tip = m_isReincarnationCondition
                ? string.Format(LogicDataManager.Instance.StringBagStorage.GetString("ui_bottomtooltipcase1"),
                    m_requireCondition)
                : string.Format(LogicDataManager.Instance.StringBagStorage.GetString("ui_bottomtooltipcase2"),
                    m_requireCondition);

            // The tip is placed at this tab's background x so it appears under the tab.
            m_toolTip.ShowTip(m_imageBackground.rectTransform.anchoredPosition.x, tip);
        }
    }

    /// <summary>
    /// 현재 조건과 필요 조건을 셋팅하면 조건충족 상태에 따라 활성화, 비활성화처리 시작.
    /// </summary>
    /// <param name="currentCondition">=현재조건</param>
    /// <param name="requireCondition">필요조건</param>
    /// <param name="isReincarnationCondition">리인카네이션 조건 체크 유무</param>
    public void SetCondition(int currentCondition, double requireCondition, bool isReincarnationCondition)
    {
        m_requireCondition = requireCondition;
        m_isReincarnationCondition = isReincarnationCondition;
        // This compares an int with a double. Current 5 against required 5.0 unlocks, while 4
        // against 4.5 stays locked.
        m_isEnabled = currentCondition >= requireCondition;
        m_button.enabled = m_isEnabled;
        m_buttonToolTip.enabled = !m_isEnabled;
        m_textName.color = m_isEnabled ? Color.white : Color.gray;
        m_imageIcon.sprite = m_isEnabled ? m_spriteEnableIcon : m_spriteDisableIcon;
        // Must run after m_isEnabled is updated, because the background sprite choice reads it.
        CheckEnable();
    }

    /// <summary>
    /// 활성화 상태 체크 강제 비활성화.
    /// </summary>
    public void ForceDisable()
    {
        // m_isEnabled is left unchanged here, so the next CheckEnable, for example on a tab
        // change, picks the background sprite from it again.
        m_button.enabled = false;
        m_buttonToolTip.enabled = false;
        m_textName.color = Color.gray;
        m_imageIcon.sprite = m_spriteDisableIcon;
        m_imageBackground.sprite = m_spriteDisabled;
    }

    /// <summary>
    /// 현재 활성화 상태 체크.
    /// </summary>
    public void CheckEnable()
    {
        bool isCurrentTab = m_tabView.CurrentActiveTabIndex == m_index;
        m_imageBackground.sprite = m_isEnabled
            ? (isCurrentTab ? m_spriteSelected : m_spriteEnabled)
            : m_spriteDisabled;
        // The selected, enabled and disabled sprites may differ in size, so the image is resized
        // to each newly assigned sprite.
        m_imageBackground.SetNativeSize();
    }
}
