using PelbeLor.Library;
using UnityEngine;

/// <summary>
/// 미션 목표별 누적 횟수입니다. PlayerPrefs 에 저장된 값이며 없으면 0 입니다.
/// </summary>
public class DailyMissionManager : TMonoSingleton<DailyMissionManager>
{
    public System.Numerics.BigInteger GetMissionGoalCount(MissionGoalType type)
    {
        return System.Numerics.BigInteger.Parse(PlayerPrefs.GetString($"MissionGoalCount_{type}", "0"));
    }
}
