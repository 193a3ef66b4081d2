/// <summary>
/// 패시브를 가진 주체(캐릭터, 펫, 유물, 보상, 환생...)입니다.
/// </summary>
public interface IPassiveOwner
{
    void StartPassive(Passive passive);

    PassiveOwnerType GetOwnerType();

    ulong GetOwnerId();

    bool EnableOwner();
}
