/// <summary>
/// 펫 대전 횟수 충전 팝업입니다. DrawPopup() 은 팝업 고유의 제목과 내용을 문자열 테이블에서 표시합니다.
/// </summary>
public class UIPurchasePetWarTicketPopup : UIPopupBase
{
}
