using System.Collections.Generic;
using PelbeLor.Library;
using UnityEngine;

/// <summary>
/// 게임 UI와 팝업을 관리합니다. 팝업은 이 오브젝트 아래에 만들어지고 ESC 키로 닫힙니다.
/// </summary>
public class UIManager : TMonoSingleton<UIManager>
{
    public UIPopupManager PopupController { get; private set; }

    private Dictionary<UIType, MonoBehaviour> m_uiList = new Dictionary<UIType, MonoBehaviour>();

    private void Awake()
    {
        PopupController = new UIPopupManager();
        PopupController.InitializePopupList();
        PopupController.SetPopupUIRoot(transform);
        PopupController.AddPopupDestroyedEvent();
    }

    private void OnDestroy()
    {
        PopupController.RemovePopupDestroyedEvent();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PopupController.CheckShoudCloseAPopupAndClose();
        }
    }

    /// <summary>
    /// 해당 타입의 UI를 반환합니다. 처음 요청할 때 프리팹 Prefabs/UI/UI{이름} 에서 만듭니다.
    /// </summary>
    public MonoBehaviour GetUI(UIType type)
    {
        MonoBehaviour ui;
        if (!m_uiList.TryGetValue(type, out ui) || ui == null)
        {
            GameObject resource = ResourceManager.Instance.Load<GameObject>($"Prefabs/UI/UI{type.ToString().Remove(0, 1)}");
            ui = InstantiationHelper.Instantiate(resource, transform, false).GetComponent<MonoBehaviour>();
            m_uiList[type] = ui;
        }
        return ui;
    }
}
