using PelbeLor.Library;

/// <summary>
/// 패시브 하나: 테이블 행(id), 레벨, 주체와 조건 누적 값입니다.
/// </summary>
public class Passive
{
    public int id;
    public int level;
    public IPassiveOwner owner;
    public PassiveConditionType conditionType;
    public PassiveTargetType targetType;

    // 조건이 주는 누적 값.
    public double conditionCount;

    private bool m_hasTargets;
    private bool m_ended;

    public Passive(int id, int level, IPassiveOwner owner)
    {
        PassiveData data = TMonoSingleton<LogicDataManager>.Instance.PassiveDataStorage.PassiveDataDict[id];
        this.id = id;
        this.level = level;
        this.owner = owner;
        conditionType = (PassiveConditionType)data.condition_type;
        targetType = (PassiveTargetType)data.target_type;
    }

    /// <summary>
    /// 효과가 적용되는 중인지: 대상이 정해졌고, 끝나지 않았고, 레벨이 있고, 주체가 활성화일 때입니다.
    /// </summary>
    public bool IsApplied => m_hasTargets && !m_ended && level > 0 && owner.EnableOwner();

    public void LevelUp(int addLevel)
    {
        level += addLevel;
    }

    public void ApplyPassive()
    {
        m_ended = false;
        owner.StartPassive(this);
    }

    /// <summary>
    /// 효과 대상을 정합니다: 이후 주체가 활성화인 동안만 적용됩니다.
    /// </summary>
    public void SetTargets()
    {
        m_hasTargets = true;
    }

    public void AddConditionCount(double count)
    {
        conditionCount = count;
    }

    public void EndPassive()
    {
        m_ended = true;
    }

    /// <summary>
    /// 같은 테이블 행이고 같은 주체(종류와 id)이면 같은 패시브입니다.
    /// </summary>
    public static bool IsEqual(Passive a, Passive b)
    {
        return a.id == b.id && a.owner.GetOwnerType() == b.owner.GetOwnerType() && a.owner.GetOwnerId() == b.owner.GetOwnerId();
    }
}
