/*
 * Keeps the user's passives in three indexes at once: by condition type, by owner type and by
 * target type. Within this class, AddPassive and RemovePassive are the only places that change
 * those lists, and they keep all three in step. Reward passives come in as info records:
 * UpdateRewardPassiveInfo finds or creates the matching passive, raises it to the sent level and
 * hands it to AddPassive. Whenever a passive is added, or its level leaves zero,
 * CheckCumulativeConditions recomputes its condition count from user, pet, treasure and
 * daily-mission state. Through IPassiveOwner the class also acts as the owner of reward passives.
 */
using SuperAwesome.Library;
using System;
using System.Collections.Generic;

[Serializable]
public partial class UserPassive : IPassiveOwner
{
    /// <summary>
    /// Passives grouped by condition type. The same Passive objects also sit in the two
    /// dictionaries below, so every list change has to touch all three.
    /// </summary>
    private Dictionary<PassiveConditionType, List<Passive>> m_userPassives;
    /// <summary>
    /// Same passives grouped by their owner's type, as reported by passive.owner.GetOwnerType().
    /// </summary>
    private Dictionary<PassiveOwnerType, List<Passive>> m_ownerPassiveList;
    /// <summary>
    /// Same passives grouped by target type.
    /// </summary>
    private Dictionary<PassiveTargetType, List<Passive>> m_targetPassiveList;

	/// <summary>
	/// Every value of each enum gets an empty list up front, so the rest of the class indexes the
	/// dictionaries directly and never checks for a missing key.
	/// </summary>
	public UserPassive()
    {
		m_ownerPassiveList = new Dictionary<PassiveOwnerType, List<Passive>>();
		foreach (PassiveOwnerType type in Enum.GetValues(typeof(PassiveOwnerType)))
		{ 
			m_ownerPassiveList.Add(type, new List<Passive>());
		}

		m_userPassives = new Dictionary<PassiveConditionType, List<Passive>>();

        foreach (PassiveConditionType type in Enum.GetValues(typeof(PassiveConditionType)))
        {
			m_userPassives.Add(type, new List<Passive>());
		}

		m_targetPassiveList = new Dictionary<PassiveTargetType, List<Passive>>();

		foreach (PassiveTargetType type in Enum.GetValues(typeof(PassiveTargetType)))
		{
			m_targetPassiveList.Add(type, new List<Passive>());
		}
	}

    public void StartPassive(Passive passive)
    {
    }

    /// <summary>
    /// Passives built with this object as owner land in the kReward owner list, which is the list
    /// the reward methods search.
    /// </summary>
    public PassiveOwnerType GetOwnerType()
    {
		return PassiveOwnerType.kReward;
	}

    public ulong GetOwnerId()
    {
		return 0;
	}

    public bool EnableOwner()
    {
		return true;
	}

    public void UpdateRewardPassiveInfo(DSClientData.RewardPassiveInfo info)
    {
        // Static data is read only to learn the target type, which decides how an existing passive
        // is matched.
        PassiveData data = TMonoSingleton<LogicDataManager>.Instance.PassiveDataStorage.PassiveDataDict[info.passiveId];
        PassiveTargetType passType = (PassiveTargetType)data.target_type;
        bool isGameSpeedBuff = passType == PassiveTargetType.kGameSpeed_Fix;

        // Game-speed passives are matched by target type rather than id, so only one
        // kGameSpeed_Fix reward passive is kept: a speed passive with a different id replaces the
        // old one. Other passives are matched by id.
        Passive passive = m_ownerPassiveList[PassiveOwnerType.kReward].Find(x =>
        {
            if (isGameSpeedBuff)
            {
                return x.targetType == passType;
            }
            else
            {
                return x.id == info.passiveId;
            }
        });

        // 게임 배속 패시브는 기존 패시브 제거
        if (isGameSpeedBuff && passive != null)
        {
            // RemovePassive ends the old speed passive, and a fresh one is built at the sent
            // level, even when the id is the same.
            RemovePassive(passive);
            passive = new Passive(info.passiveId, info.passiveLevel, this);
        }
        // 배속 패시브 외의 패시브 추가
        else if (passive == null)
        {
            passive = new Passive(info.passiveId, info.passiveLevel, this);
        }

        // Raises the level one step at a time up to the sent level. For example, current level 3
        // and sent level 5 give two LevelUp(1) calls. A sent level at or below the current one
        // changes nothing, so levels are never lowered here. This loop calls LevelUp directly, so
        // no analytics event is sent; AddPassive below refreshes the condition count.
        for (int i = passive.level; i < info.passiveLevel; ++i)
        {
            passive.LevelUp(1);
        }

        // Called even when the passive was already present; AddPassive then swaps it in place in its
        // lists, so nothing is duplicated.
        AddPassive(passive);
    }

    public void RemoveRewardPassiveInfo(DSClientData.RewardPassiveInfo info)
    {
        // Matches by id only and removes the first reward passive found, including a game-speed
        // one.
        Passive passive = m_ownerPassiveList[PassiveOwnerType.kReward].Find(x => x.id == info.passiveId);
        if (passive != null)
        {
            RemovePassive(passive);
        }
    }


	/// <summary>
	/// Passive.IsEqual decides replacement. On a match the new passive takes the old one's slot in
	/// the condition, owner and target lists alike. Targets and cumulative counts are set again
	/// either way.
	/// </summary>
	public void AddPassive(Passive passive)
	{
		bool exist = false;

		// A match is looked for only in the list for the new passive's condition type, so a
		// passive stored under another condition type is never replaced.
		for (int i = 0; i < m_userPassives[passive.conditionType].Count; i++)
		{
			if (Passive.IsEqual(m_userPassives[passive.conditionType][i], passive) == true)
			{
				Passive old = m_userPassives[passive.conditionType][i];
				m_userPassives[passive.conditionType][i] = passive;
				// The old passive is looked up in the owner list and target list of the new
				// passive. Replacing therefore assumes both share owner type and target type;
				// otherwise IndexOf returns -1 and the indexer throws.
				List<Passive> owners = m_ownerPassiveList[passive.owner.GetOwnerType()];
				owners[owners.IndexOf(old)] = passive;
				List<Passive> targets = m_targetPassiveList[passive.targetType];
				targets[targets.IndexOf(old)] = passive;
				exist = true;
				break;
			}
		}

		if (exist == false)
		{
            m_userPassives[passive.conditionType].Add(passive);
			m_ownerPassiveList[passive.owner.GetOwnerType()].Add(passive);
			m_targetPassiveList[passive.targetType].Add(passive);
		}

		// These run for new and replaced passives alike.
		passive.SetTargets();
		CheckCumulativeConditions(passive);
	}

    public void LevelUpPassive(Passive passive, int addLevel = 1)
	{
		int oldLevel = passive.level;
        passive.LevelUp(addLevel);

        // Only this passive's own count is refreshed, and only on activation. For example, 0 to 2
        // with addLevel 2 triggers it, but 1 to 2 does not.
        if (oldLevel == 0 && passive.level >= 1)
        {
            CheckCumulativeConditions(passive);
        }

        // 패시브 레벨 업은 1경기당 많으면 500번 이상 호출이 되기 때문에 유의해서 사용해야한다. 로그 전송 및 부하.
        postGALog(passive, addLevel);
	}

    /// <summary>
    /// Maps the owner type to an analytics category. Only character passives get an action, which
    /// is derived from the owner id. Owner types not listed, such as reward or reincarnation, are
    /// sent with category and action None. The passive id goes as text, along with addLevel.
    /// </summary>
    private void postGALog(Passive passive, int addLevel)
    {
        AnalyticsCategory category = AnalyticsCategory.None;
        AnalyticsAction action = AnalyticsAction.None;

        if(passive.owner.GetOwnerType() == PassiveOwnerType.kCharacter)
        {
            category = AnalyticsCategory.LevelUp_CharacterPassive;
            action = DSGoogleAnalyticsV4Support.GetCharacterAction(passive.owner.GetOwnerId());
        }
        else if(passive.owner.GetOwnerType() == PassiveOwnerType.kPet)
        {
            category = AnalyticsCategory.LevelUp_PetPassive;
        }
        else if(passive.owner.GetOwnerType() == PassiveOwnerType.kTreasure)
        {
            category = AnalyticsCategory.LevelUp_Treasure;
        }
        else if (passive.owner.GetOwnerType() == PassiveOwnerType.kBuffStore)
        {
            category = AnalyticsCategory.LevelUp_StoreBuff;
        }

        DSGoogleAnalyticsV4Support.LogEvent(category, action, passive.id.ToString(), addLevel);
    }

    /// <summary>
    /// Each case computes a current total from live state and passes it to AddConditionCount.
    /// Condition types with no case make no call at all.
    /// </summary>
    public void CheckCumulativeConditions(Passive passive)
	{
		switch (passive.conditionType)
		{
			case PassiveConditionType.kInvalid: passive.AddConditionCount(0); break;
			// 재환생 횟수.
			case PassiveConditionType.kReincarnationCount_Infinite:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.reincarnationCount);
				break;
			// 현재 활성화된 캐릭터 패시브 개수.
			case PassiveConditionType.kEnableCharacterPassiveCount_Infinite_All:
				// Counts active character passives of every character, that is, those with level
				// above zero.
				passive.AddConditionCount(m_ownerPassiveList[PassiveOwnerType.kCharacter].FindAll(x => (x.level > 0)).Count);
				break;
			// 현재 활성화된 캐릭터 무기별 패시브 개수.
			case PassiveConditionType.kEnableCharacterPassiveCount_Infinite_Hammer:
			case PassiveConditionType.kEnableCharacterPassiveCount_Infinite_Sword:
			case PassiveConditionType.kEnableCharacterPassiveCount_Infinite_Bow:
			case PassiveConditionType.kEnableCharacterPassiveCount_Infinite_Wand:
				// The distance from the Hammer condition is compared with owner id minus
				// CharacterStartId. The four weapon conditions therefore have to sit at consecutive
				// enum values matching character id order, e.g. the Bow condition matches character
				// CharacterStartId + 2.
				ulong conditionTypeIndex = (ulong)passive.conditionType - (ulong)PassiveConditionType.kEnableCharacterPassiveCount_Infinite_Hammer;
				// For example, with the Sword condition the index is 1, so only active passives
				// whose owner id is CharacterStartId + 1 are counted.
				passive.AddConditionCount(m_ownerPassiveList[PassiveOwnerType.kCharacter]
					.FindAll(x =>
						(x.level > 0)
						&& (long)x.owner.GetOwnerId() - GameConstant.CharacterStartId == (long)conditionTypeIndex
					).Count);
				break;
			// 현재 보유중인 펫의 수.
			case PassiveConditionType.kPetCollectionCount_Infinite_All:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.Count);
				break;
			// 현재 보유중인 펫 중 무기 타입에 따른 펫의 수.
			case PassiveConditionType.kPetCollectionCount_Infinite_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Wand:
                // The index here is 0-based, and symbol is compared with index + 1, so the Hammer
                // condition matches symbol 1 and the Wand condition symbol 4.
                int conditionTypeIndex1 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.data.symbol == conditionTypeIndex1 + 1)).Count);
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_All:
				// Sums seven goal counts, covering normal stage clears plus all six dungeon kinds,
				// as a BigInteger.
				BigInteger clearCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearNormalStage);
				clearCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonSoulStone);
				clearCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonGold);
				clearCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonHammer);
				clearCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonSword);
				clearCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonBow);
				clearCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonWand);

				// BigInteger is turned into a double by formatting it to a string and parsing it
				// back.
				passive.AddConditionCount(double.Parse(clearCount.ToString()));
				break;

			case PassiveConditionType.kDungeonClearLevelCount_Infinite_Normal:
				BigInteger clearNormalCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearNormalStage);
				passive.AddConditionCount(double.Parse(clearNormalCount.ToString()));
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_SoulStone:
				BigInteger clearSoulStoneCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonSoulStone);
				passive.AddConditionCount(double.Parse(clearSoulStoneCount.ToString()));
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_Gold:
				BigInteger clearGoldCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonGold);
				passive.AddConditionCount(double.Parse(clearGoldCount.ToString()));
				break;
			// Unlike the _All case, only the four weapon dungeons are summed. Normal stage, soul
			// stone and gold clears are left out.
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_AllGradeUp:
				BigInteger clearGradeUpAllCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonHammer);
				clearGradeUpAllCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonSword);
				clearGradeUpAllCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonBow);
				clearGradeUpAllCount += TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonWand);
				passive.AddConditionCount(double.Parse(clearGradeUpAllCount.ToString()));
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_GradeUpHammer:
				BigInteger clearGradeUpHammerCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonHammer);
				passive.AddConditionCount(double.Parse(clearGradeUpHammerCount.ToString()));
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_GradeUpSword:
				BigInteger clearGradeUpSwordCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonSword);
				passive.AddConditionCount(double.Parse(clearGradeUpSwordCount.ToString()));
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_GradeUpBow:
				BigInteger clearGradeUpBowCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonBow);
				passive.AddConditionCount(double.Parse(clearGradeUpBowCount.ToString()));
				break;
			case PassiveConditionType.kDungeonClearLevelCount_Infinite_GradeUpWand:
				BigInteger clearGradeUpWandCount = TMonoSingleton<DailyMissionManager>.Instance.GetMissionGoalCount(MissionGoalType.kClearDungeonWand);
				passive.AddConditionCount(double.Parse(clearGradeUpWandCount.ToString()));
				break;

			// 현재 보유중인 펫의 수.
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade1_All:
				// Counts pets of grade 1 whatever their symbol.
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 1)).Count);
				break;
			// 현재 보유중인 펫 중 무기 타입에 따른 펫의 수.
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade1_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade1_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade1_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade1_Wand:
                // Each grade block counts from its own Hammer condition, with the same
                // symbol = index + 1 rule, so the enum values must follow that layout.
                int conditionTypeIndex2 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Grade1_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 1) && (x.data.symbol == conditionTypeIndex2 + 1)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade2_All:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 2)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade2_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade2_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade2_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade2_Wand:
                // Same layout as the grade 1 block. For example, Grade2_Bow gives index 2, so
                // grade-2 pets with symbol 3 are counted.
                int conditionTypeIndex3 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Grade2_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 2) && (x.data.symbol == conditionTypeIndex3 + 1)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade3_All:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 3)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade3_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade3_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade3_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade3_Wand:
                int conditionTypeIndex4 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Grade3_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 3) && (x.data.symbol == conditionTypeIndex4 + 1)).Count);
				break;
			// Grades 4 to 6 repeat the same two cases: an _All count by grade, and a per-symbol
			// count based on that grade's Hammer condition.
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade4_All:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 4)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade4_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade4_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade4_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade4_Wand:
                int conditionTypeIndex5 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Grade4_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 4) && (x.data.symbol == conditionTypeIndex5 + 1)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade5_All:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 5)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade5_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade5_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade5_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade5_Wand:
                int conditionTypeIndex6 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Grade5_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 5) && (x.data.symbol == conditionTypeIndex6 + 1)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade6_All:
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 6)).Count);
				break;
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade6_Hammer:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade6_Sword:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade6_Bow:
			case PassiveConditionType.kPetCollectionCount_Infinite_Grade6_Wand:
                int conditionTypeIndex7 = (int)passive.conditionType - (int)PassiveConditionType.kPetCollectionCount_Infinite_Grade6_Hammer;
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userPet.pets.FindAll(x => (x.grade == 6) && (x.data.symbol == conditionTypeIndex7 + 1)).Count);
				break;
			// 현재 보유중인 유물의 수.
			case PassiveConditionType.kTreasureCollectionCount_Infinite_All:
				// Counts every treasure held, with no filter.
				passive.AddConditionCount(TMonoSingleton<UserManager>.Instance.userTreasure.treasures.Count);
				break;
		}

	}

    // 캐릭터 레벨업 시 증가한 캐릭터 패시브들도 반영하기 위해 수동으로 처리한다.
	public void RefreshCharacterPassiveCountCondition()
    {
		// Only the _All character-count condition is refreshed here. The per-weapon
		// character-count conditions are left as they were.
		var passiveList = GetPassives(PassiveConditionType.kEnableCharacterPassiveCount_Infinite_All);

		for (int i = 0; i < passiveList.Count; i++)
        {
			CheckCumulativeConditions(passiveList[i]);
		}
	}

	public void ClearCharacterPassives()
	{
        // Works on a copy because RemovePassive removes from this same owner list. Iterating the
        // live list while removing would skip entries.
        List<Passive> list = new List<Passive>(m_ownerPassiveList[PassiveOwnerType.kCharacter]);

		for (int i = 0; i < list.Count; i++)
		{
            RemovePassive(list[i]);
		}
	}

    /// <summary>
    /// The lists are found from the passive's current condition type, owner type and target type.
    /// List.Remove simply returns false for an absent item, so a passive not stored here still gets
    /// EndPassive without throwing.
    /// </summary>
    public void RemovePassive(Passive passive)
	{
		m_userPassives[passive.conditionType].Remove(passive);
		m_ownerPassiveList[passive.owner.GetOwnerType()].Remove(passive);
		m_targetPassiveList[passive.targetType].Remove(passive);
		passive.EndPassive();
	}

	/// <summary>
	/// Returns the live list, not a copy. A caller that changes it changes this index without
	/// updating the other two.
	/// </summary>
	public List<Passive> GetPassives(PassiveConditionType type)
	{
		return m_userPassives[type];
	}

	public List<Passive> GetPassives(PassiveOwnerType type)
	{
		return m_ownerPassiveList[type];
	}

	public List<Passive> GetPassives(PassiveTargetType type)
	{
		return m_targetPassiveList[type];
	}

	public Passive GetPassive(int dataId)
	{
		// The static data's condition type selects which list to search. The first passive with
		// the id is returned, or null when there is none.
		PassiveData passiveData = TMonoSingleton<LogicDataManager>.Instance.PassiveDataStorage.PassiveDataDict[dataId];
		List<Passive> passiveList;
		passiveList = GetPassives((PassiveConditionType)passiveData.condition_type);
		for (int i = 0; i < passiveList.Count; i++)
		{
			Passive passive = passiveList[i];
			if (passive.id == dataId)
				return passive;
		}

		return null;
	}

	public Passive GetPassive(int dataId, ulong ownerId)
	{
		PassiveData passiveData = TMonoSingleton<LogicDataManager>.Instance.PassiveDataStorage.PassiveDataDict[dataId];
		List<Passive> passiveList;
		passiveList = GetPassives((PassiveConditionType)passiveData.condition_type);
		for (int i = 0; i < passiveList.Count; ++i)
		{
			Passive passive = passiveList[i];
			// Also requires the owner id to match, which tells apart passives with the same data
			// id held by different owners.
			if (passive.id == dataId && passive.owner.GetOwnerId() == ownerId)
				return passive;
		}

		return null;
	}

	// NOTE: 런타임에서 패시브의 효과를 직접 조정할 수 있도록 패시브 타겟을 설정. 예) 과거 페트 해제시 펫 패시브 사용 불가 함수가 들어간 코드를 대체.
	public void UpdateCurrentPassiveTargets()
	{
		// Re-targets and recounts every stored passive. AddPassive puts each passive in exactly
		// one condition list, so each is visited once.
		foreach (var passiveList in m_userPassives.Values)
		{
			for (int i = 0; i < passiveList.Count; i++)
			{
				passiveList[i].SetTargets();
				CheckCumulativeConditions(passiveList[i]);
			}
		}
	}
}
