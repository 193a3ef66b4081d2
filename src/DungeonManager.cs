using PelbeLor.Library;

/// <summary>
/// 던전 진행 상태: 일반 던전은 사용자의 스테이지이며 새 사용자는 1 입니다.
/// </summary>
public class DungeonManager : TMonoSingleton<DungeonManager>
{
    private Dungeon m_normalDungeon = new Dungeon { Level = 1 };

    public Dungeon GetNormalDungeon()
    {
        return m_normalDungeon;
    }
}

public class Dungeon
{
    public int Level;
}
