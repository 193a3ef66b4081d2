/*
 * Checks how UserPassive, reached through UserManager.Instance, files, levels and drops passives.
 * Reward and Add push passives into that shared instance, and each test reads the result back
 * through the GetPassives indexes by owner type, target type and condition type, and through
 * GetPassive. The Character class is a minimal IPassiveOwner. Its id is reported as the owner id,
 * and its enabled flag is what EnableOwner returns, so a test can switch an owner off and watch
 * IsApplied follow.
 */
using System.Collections.Generic;
using System.Linq;
using DSClientData;
using UnityEngine;
using Xunit;

public class PassiveTests : GameTest
{
    /// <summary>
    /// StartPassive does nothing here. Flipping enabled is enough to make IsApplied false, as the
    /// level-up test shows.
    /// </summary>
    class Character : IPassiveOwner
    {
        public ulong id;
        public bool enabled = true;
        public void StartPassive(Passive passive) { }
        public PassiveOwnerType GetOwnerType() => PassiveOwnerType.kCharacter;
        public ulong GetOwnerId() => id;
        public bool EnableOwner() => enabled;
    }

    /// <summary>
    /// Read anew on every use, so it always follows whatever UserManager.Instance holds at that
    /// moment.
    /// </summary>
    static UserPassive User => UserManager.Instance.userPassive;

    /// <summary>
    /// Only passiveId and passiveLevel are set, and every other RewardPassiveInfo field keeps its
    /// default.
    /// </summary>
    static void Reward(int id, int level) => User.UpdateRewardPassiveInfo(new RewardPassiveInfo { passiveId = id, passiveLevel = level });

    /// <summary>
    /// Returns the exact instance it registered, so tests can use Assert.Same to check that the
    /// lookups hand back that object and not a copy.
    /// </summary>
    static Passive Add(int id, int level, IPassiveOwner owner)
    {
        var passive = new Passive(id, level, owner);
        User.AddPassive(passive);
        return passive;
    }

    [Fact]
    public void RewardPassiveIsAddedRaisedNeverLoweredAndRemoved()
    {
        // The same reward id arrives three times, at levels 2, 5 and 1. The expected level is 5:
        // the 5 raises it and the later 1 does not lower it.
        Reward(3, 2);
        Reward(3, 5);
        Reward(3, 1);

        // Assert.Single shows the three rewards merged into one passive, and that same object sits
        // in the target and condition lists as well.
        var passive = Assert.Single(User.GetPassives(PassiveOwnerType.kReward));
        Assert.Equal(5, passive.level);
        Assert.Same(passive, Assert.Single(User.GetPassives(PassiveTargetType.kAttack)));
        Assert.Same(passive, Assert.Single(User.GetPassives(PassiveConditionType.kInvalid)));
        Assert.True(passive.IsApplied);

        // Removal is keyed by passiveId alone. It must clear all three indexes and also turn
        // IsApplied off.
        User.RemoveRewardPassiveInfo(new RewardPassiveInfo { passiveId = 3 });
        Assert.Empty(User.GetPassives(PassiveOwnerType.kReward));
        Assert.Empty(User.GetPassives(PassiveTargetType.kAttack));
        Assert.Empty(User.GetPassives(PassiveConditionType.kInvalid));
        Assert.False(passive.IsApplied);
    }

    [Fact]
    public void GameSpeedPassiveReplacesTheOneBeforeIt()
    {
        // Both rewards target kGameSpeed_Fix, so the second one takes the first one's place, and
        // id 1 can no longer be found.
        Reward(1, 1);
        Reward(2, 1);

        Assert.Equal(2, Assert.Single(User.GetPassives(PassiveTargetType.kGameSpeed_Fix)).id);
        Assert.Single(User.GetPassives(PassiveOwnerType.kReward));
        Assert.Null(User.GetPassive(1));
    }

    [Fact]
    public void AddPassiveReplacesAnEqualPassiveInEveryList()
    {
        // Two id-3 passives with the same owner: the later one replaces the earlier in every list.
        // The character-owned id 3 has a different owner and stays beside it, so the expected
        // order is second, then other.
        Add(3, 1, User);
        var second = Add(3, 4, User);
        var other = Add(3, 1, new Character { id = 101 });

        Assert.Equal(new[] { second, other }, User.GetPassives(PassiveConditionType.kInvalid));
        Assert.Equal(new[] { second, other }, User.GetPassives(PassiveTargetType.kAttack));
        Assert.Same(second, User.GetPassive(3));
        User.RemovePassive(second);
        Assert.Empty(User.GetPassives(PassiveOwnerType.kReward));
    }

    [Fact]
    public void LevelUpRecountsOnlyOnTheFirstLevelAndLogsTheOwnersCategory()
    {
        // At add time the condition count is taken from reincarnationCount (3). A level-0 passive
        // is not applied.
        var hammer = new Character { id = 101 };
        UserManager.Instance.reincarnationCount = 3;
        var passive = Add(8, 0, hammer);
        Assert.Equal(3, passive.conditionCount);
        Assert.False(passive.IsApplied);

        // Level 0 to 1 at reincarnation count 5 sets conditionCount to 5. The later +2 at count 9
        // leaves it at 5 and brings the level to 3.
        UserManager.Instance.reincarnationCount = 5;
        User.LevelUpPassive(passive);
        UserManager.Instance.reincarnationCount = 9;
        User.LevelUpPassive(passive, 2);
        Assert.Equal((3, 5.0), (passive.level, passive.conditionCount));
        Assert.True(passive.IsApplied);
        hammer.enabled = false;
        Assert.False(passive.IsApplied);

        // The analytics lines carry the owner's category, the passive id and the amount levelled:
        // 1, then 2 for the hammer's id 8, and 4 for the user-owned id 3, whose category logs as
        // None.
        User.LevelUpPassive(Add(3, 1, User), 4);
        Assert.Equal(new[] { "analytics: LevelUp_CharacterPassive Character_Hammer 8 1", "analytics: LevelUp_CharacterPassive Character_Hammer 8 2", "analytics: None None 3 4" },
            Debug.Logged.Where(x => x.StartsWith("analytics")));
    }

    [Fact]
    public void CumulativeConditionsCountWeaponsSymbolsGradesAndDungeonClears()
    {
        // Sets up two characters, three pets with grades, and mission goal counts in PlayerPrefs,
        // which the cumulative conditions read when a passive is added.
        var hammer = new Character { id = 101 };
        var sword = new Character { id = 102 };
        Add(3, 1, hammer);
        Add(1, 1, hammer);
        Add(2, 0, hammer);
        Add(3, 1, sword);
        var pets = LogicDataManager.Instance.PetDataStorage.PetDataDict;
        foreach (var (id, grade) in new[] { (1, 1), (3, 3), (2, 1) })
        {
            UserManager.Instance.userPet.pets.Add(new Pet { data = pets[id], grade = grade });
        }
        PlayerPrefs.SetString("MissionGoalCount_kClearNormalStage", "10");
        PlayerPrefs.SetString("MissionGoalCount_kClearDungeonWand", "5");

        Assert.Equal(2, Add(4, 1, sword).conditionCount);
        Assert.Equal(2, Add(5, 1, User).conditionCount);
        Assert.Equal(1, Add(6, 1, User).conditionCount);
        // 15 equals the two stored mission goal counts, 10 plus 5.
        Assert.Equal(15, Add(7, 1, User).conditionCount);

        // The passive data dictionary can be written to, so id 9 is inserted with only a condition
        // type. Its count is checked only after RefreshCharacterPassiveCountCondition recomputes
        // it.
        LogicDataManager.Instance.PassiveDataStorage.PassiveDataDict[9] = new PassiveData { condition_type = 511 };
        var enabledCount = Add(9, 1, User);
        User.RefreshCharacterPassiveCountCondition();
        Assert.Equal(4, enabledCount.conditionCount);
    }

    [Fact]
    public void ReincarnationPassivesChangedTwiceLeaveOnlyTheSecondSet()
    {
        // The first set (ids 3 and 8 at level 2) is replaced whole by the second set (id 1 at
        // level 1). The empty attack list shows that id 3 left the target index too.
        User.ChangeReincarnationPassives(new List<PassiveGroupData> { new PassiveGroupData { passive_id = 3 }, new PassiveGroupData { passive_id = 8 } }, 2);
        User.ChangeReincarnationPassives(new List<PassiveGroupData> { new PassiveGroupData { passive_id = 1 } }, 1);

        var left = Assert.Single(User.GetPassives(PassiveOwnerType.kReincarnation));
        Assert.Equal((1, 1), (left.id, left.level));
        Assert.Empty(User.GetPassives(PassiveTargetType.kAttack));
        Assert.Contains("reincarnation passive 1 Lv.1 started", Debug.Logged);
    }

    [Fact]
    public void PassivesAreFoundByIdAndOwnerAndCharacterOnesCleared()
    {
        // With no owner id, GetPassive(4) returns the first match, the hammer's. Passing 102 picks
        // the sword's, and 103 finds nothing.
        var reward = Add(3, 1, User);
        var hammer = Add(4, 1, new Character { id = 101 });
        var sword = Add(4, 2, new Character { id = 102 });

        Assert.Same(hammer, User.GetPassive(4));
        Assert.Same(sword, User.GetPassive(4, 102));
        Assert.Null(User.GetPassive(4, 103));

        // Only character-owned passives are cleared, and the reward passive stays reachable.
        User.ClearCharacterPassives();
        Assert.Empty(User.GetPassives(PassiveOwnerType.kCharacter));
        Assert.Null(User.GetPassive(4));
        Assert.Same(reward, User.GetPassive(3));
    }
}
