using System;
using PelbeLor.Library;

/// <summary>
/// 게임 시간(UTC)과 일간, 월간 초기화 시각입니다. 초기화는 UTC 0시입니다.
/// </summary>
public class ClientTimeManager : TMonoSingleton<ClientTimeManager>
{
    public DateTime UtcTime => DateTime.UtcNow;

    public DateTime TodayResetTime => UtcTime.Date;

    public DateTime CurrentMonthResetTime => new DateTime(UtcTime.Year, UtcTime.Month, 1, 0, 0, 0, DateTimeKind.Utc);
}
