using PelbeLor.Library;

/// <summary>
/// 서버나 스토어의 응답을 기다리는 동안 보이는 대기 표시입니다.
/// </summary>
public class UIIndicator : TMonoSingleton<UIIndicator>
{
    public static void Display(bool enable)
    {
        Instance.gameObject.SetActive(enable);
    }
}
