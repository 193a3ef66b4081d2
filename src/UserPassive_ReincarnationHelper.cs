/*
 * Swaps the whole set of reincarnation passives. The current ones are removed through
 * RemovePassive, then one passive per group entry is built at the given level, added and applied.
 */
using System.Collections.Generic;

public partial class UserPassive : IPassiveOwner
{
    ///////////////////////// Reincarnation



    public void ChangeReincarnationPassives(List<PassiveGroupData> passiveGroupDataList, int level)
    {
        // 기존 Reincarnation 패시브 제거
        ClearReincarnationPassives();

        // 새로운 Reincarnation 패시브 추가
        var owner = new ReincarnationPassiveOwner();

        for (int i = 0; i < passiveGroupDataList.Count; i++)
        {
            // All new passives share the single owner object created above.
            var passive = new Passive(passiveGroupDataList[i].passive_id, level, owner);
            AddPassive(passive);
            passive.ApplyPassive();
        }
    }

    public void ClearReincarnationPassives()
    {
        // Copies the owner list first, because RemovePassive removes from it during the loop.
        List<Passive> list = new List<Passive>();

        for (int i = 0; i < m_ownerPassiveList[PassiveOwnerType.kReincarnation].Count; i++)
        {
            list.Add(m_ownerPassiveList[PassiveOwnerType.kReincarnation][i]);
        }

        for (int i = 0; i < list.Count; i++)
        {
            RemovePassive(list[i]);
        }
    }
}
