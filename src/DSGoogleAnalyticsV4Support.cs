/// <summary>
/// 게임 이벤트를 Google Analytics 로 보냅니다.
/// </summary>
public static class DSGoogleAnalyticsV4Support
{
    /// <summary>
    /// 캐릭터 id 의 액션: CharacterStartId 가 첫 캐릭터 액션입니다.
    /// </summary>
    public static AnalyticsAction GetCharacterAction(ulong ownerId)
    {
        return (AnalyticsAction)((long)ownerId - GameConstant.CharacterStartId + (long)AnalyticsAction.Character_Hammer);
    }

    public static void LogEvent(AnalyticsCategory category, AnalyticsAction action, string label, long value)
    {
        GoogleAnalyticsV4.LogEvent(category.ToString(), action.ToString(), label, value);
    }
}
