using UnityEngine;

/// <summary>
/// 상점 화면: 탭 0 은 일반 상점, 탭 3 은 패키지 상점입니다. 처음 보일 때 두 상점을 초기화합니다.
/// </summary>
public class UIMainStoreView : MonoBehaviour
{
    [SerializeField]
    private UINormalStore m_normalStore;
    [SerializeField]
    private UIPackageStore m_packageStore;

    private bool m_isInitialized;

    private void OnEnable()
    {
        if (!m_isInitialized)
        {
            m_isInitialized = true;
            m_normalStore.Initialize();
            m_packageStore.Initialize();
            Tab(0);
        }
    }

    public void Tab(int index)
    {
        m_normalStore.gameObject.SetActive(0 == index);
        m_packageStore.gameObject.SetActive(3 == index);
    }
}
