using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PelbeLor.Library;
using SPASProtocol;
using UnityEngine;

/// <summary>
/// 사용자의 재화, 펫, 유물, 환생 횟수, 패시브를 보관합니다.
/// </summary>
public class UserManager : TMonoSingleton<UserManager>
{
    public Dictionary<CostType, double> currencies = new Dictionary<CostType, double>();
    public UserPet userPet = new UserPet();
    public UserTreasure userTreasure = new UserTreasure();
    public int reincarnationCount;
    public UserPassive userPassive = new UserPassive();

    /// <summary>
    /// 새 사용자는 전역 값 테이블의 시작 재화를 받습니다.
    /// </summary>
    private void Awake()
    {
        GlobalValueData globalValue = LogicDataManager.Instance.GlobalValueDataStorage.GlobalValueData;
        currencies[CostType.kGold] = globalValue.start_gold;
        currencies[CostType.kGem] = globalValue.start_gem;
    }

    public double GetCurrency(CostType type)
    {
        double amount;
        return currencies.TryGetValue(type, out amount) ? amount : 0;
    }

    /// <summary>
    /// 비용을 지불합니다. 보유량이 모자라면 아무것도 빼지 않고 false 를 반환합니다.
    /// </summary>
    public bool UseCost(CostType type, double cost)
    {
        if (GetCurrency(type) < cost)
        {
            return false;
        }
        currencies[type] = GetCurrency(type) - cost;
        return true;
    }

    /// <summary>
    /// 보상을 종류에 따라 지급합니다: 펫, 유물, 패시브(count 는 레벨), 그 외는 재화입니다.
    /// </summary>
    public void AddReward(RandomTableTargetData target, string log)
    {
        CostType type = (CostType)target.target;
        switch (type)
        {
            case CostType.kPet:
                PetData petData = LogicDataManager.Instance.PetDataStorage.PetDataDict[target.option];
                userPet.pets.Add(new Pet { data = petData, grade = petData.grade });
                break;
            case CostType.kTreasure:
                userTreasure.treasures.Add(new Treasure { data = LogicDataManager.Instance.TreasureDataStorage.TreasureDataDict[target.option] });
                break;
            case CostType.kPassive:
                userPassive.UpdateRewardPassiveInfo(new DSClientData.RewardPassiveInfo { passiveId = target.option, passiveLevel = (int)target.count });
                break;
            default:
                currencies[type] = GetCurrency(type) + target.count;
                break;
        }
        Debug.Log($"reward({log}): {type} {target.option} x{target.count}");
    }

    /// <summary>
    /// 사용자 데이터를 서버에 백업합니다.
    /// </summary>
    public void BackupUserDataToServer()
    {
        GameServer.BackupUserData(JsonConvert.SerializeObject(new
        {
            currencies,
            pets = userPet.pets.Select(x => new { x.data.id, x.grade }),
            treasures = userTreasure.treasures.Select(x => x.data.id),
            reincarnationCount,
        }));
    }
}
