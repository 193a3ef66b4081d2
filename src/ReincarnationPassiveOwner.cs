/*
 * Owner for reincarnation passives: it reports the reincarnation owner type with id 0, is always
 * enabled, and starting a passive only writes a log line.
 */
using UnityEngine;

/// <summary>
/// 환생으로 얻은 패시브의 주체입니다.
/// </summary>
public class ReincarnationPassiveOwner : IPassiveOwner
{
    public void StartPassive(Passive passive)
    {
        Debug.Log($"reincarnation passive {passive.id} Lv.{passive.level} started");
    }

    public PassiveOwnerType GetOwnerType()
    {
        return PassiveOwnerType.kReincarnation;
    }

    public ulong GetOwnerId()
    {
        return 0;
    }

    public bool EnableOwner()
    {
        return true;
    }
}
