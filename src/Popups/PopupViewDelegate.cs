using System;

/// <summary>
/// 팝업 버튼이 눌렸을 때 버튼 인덱스를 받는 델리게이트입니다.
/// </summary>
public class PopupViewDelegate
{
    public Action<int> ButtonClicked;
}
