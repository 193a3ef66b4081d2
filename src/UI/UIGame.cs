/*
 * Main game screen. Awake hides the new-post mark and opens tab 0, and each frame refreshes the
 * gold and gem texts from the user's currencies. Tab passes the index to the tab view and shows
 * the store view only for the store tab. The mailbox button plays a click sound and opens the
 * mailbox popup, whose drawing turns the new-post mark on or off.
 */
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 게임 화면: 하단 탭(탭 5 는 상점), 재화 표시, 우편함 버튼과 새 우편 표시입니다.
/// </summary>
public class UIGame : MonoBehaviour
{
    // 상점 탭의 인덱스.
    public const int kStoreTab = 5;

    [SerializeField]
    private TabView m_tabView;
    [SerializeField]
    private UIMainStoreView m_mainStoreView;
    [SerializeField]
    private GameObject m_objectNewPost;
    [SerializeField]
    private Text m_textGold;
    [SerializeField]
    private Text m_textGem;

    private void Awake()
    {
        EnableNewPostImage(false);
        Tab(0);
    }

    private void Update()
    {
        // Recomputed every frame, so any currency change shows on the next frame without an event.
        m_textGold.text = CommonLogic.ConvertScalingNumber(UserManager.Instance.GetCurrency(CostType.kGold), CostType.kGold);
        m_textGem.text = CommonLogic.ConvertScalingNumber(UserManager.Instance.GetCurrency(CostType.kGem), CostType.kGem);
    }

    public void Tab(int index)
    {
        m_tabView.SelectTab(index);
        // The store view's first activation, on the first switch to the store tab, initializes
        // both stores.
        m_mainStoreView.gameObject.SetActive(kStoreTab == index);
    }

    public UIMainStoreView GetMainStoreView()
    {
        return m_mainStoreView;
    }

    public void EnableNewPostImage(bool enable)
    {
        m_objectNewPost.SetActive(enable);
    }

    public void OnClickPostBoxButton()
    {
        SoundManager.Instance.PlaySFX(DSAudioClipBox.GetAudioClip(AudioClipType.bt_activeSkill));
        UIManager.Instance.PopupController.DisplayPostBoxPopup();
    }
}
