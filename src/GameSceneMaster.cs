using UnityEngine;

/// <summary>
/// 게임 씬의 시작: 데이터, 사용자, 게임 UI, 기간제 패키지 우편을 준비하고 딥링크를 확인합니다.
/// </summary>
public class GameSceneMaster : MonoBehaviour
{
    private void Start()
    {
        UserManager.Instance.userPassive.UpdateCurrentPassiveTargets();
        UIGame gameUI = UIManager.Instance.GetUI(UIType.kGame) as UIGame;
        UIPostBoxPopup.DeliverDailyPackagePosts();
        gameUI.EnableNewPostImage(UIPostBoxPopup.HasWaitingPost());

        CheckDeeplink();
    }

    /// <summary>
    /// 저장된 딥링크 코드가 있으면 지우고, 그 코드를 채운 시리얼 코드 입력 팝업을 엽니다.
    /// 코드는 새로 연 팝업, 곧 활성화된 유일한 시리얼 코드 팝업에 채웁니다.
    /// </summary>
    public void CheckDeeplink()
    {
        string code = PlayerPrefs.GetString("deeplinkcode");
        if (string.IsNullOrEmpty(code))
        {
            return;
        }

        PlayerPrefs.DeleteKey("deeplinkcode");
        UIManager.Instance.PopupController.DisplayCouponPopup();
        GameObject.Find("UIInputCouponPopup").GetComponent<UIInputCouponPopup>().SetCode(code);
    }
}
