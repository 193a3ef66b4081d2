/// <summary>
/// 게임 상수입니다.
/// </summary>
public static class GameConstant
{
    // 첫 캐릭터의 id. 캐릭터 id 는 무기 순서(Hammer, Sword, Bow, Wand)대로 이어집니다.
    public const long CharacterStartId = 101;
}
