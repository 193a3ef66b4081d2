/// <summary>
/// UIPopupManager 가 쌓아 관리하는 팝업입니다.
/// </summary>
public interface IUIPopUp
{
    UIPopupType GetPopupType();

    void SetDepth(int depth);

    void EnablePopup();

    void DisablePopup();

    /// <summary>
    /// 뒤로 가기: 팝업을 닫았으면 true, ESC 키를 무시하는 팝업은 닫지 않고 false 입니다.
    /// </summary>
    bool OnBackPressed();
}
