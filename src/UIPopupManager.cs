/*
 * Keeps a stack of open popups in a list, and treats the last entry as the active one. Each
 * Display method calls GeneratePopup, which disables the current top, loads a prefab chosen by
 * popup type and instantiates it under the popup root. The caller then sets the popup's depth,
 * view delegate and content, and appends it to the list. When a popup is destroyed, a static event
 * removes it from the list and re-enables whichever popup is now last. InitializePopupList and
 * SetPopupUIRoot must run before any popup is shown, and the destroy handler only runs between
 * AddPopupDestroyedEvent and RemovePopupDestroyedEvent.
 */
using System.Collections.Generic;

using UnityEngine;

using PelbeLor.Library;
using SPASProtocol;

// UIPopUp를 관리하는 Class입니다.
public class UIPopupManager
{
	// 전역으로 띄워지고 있는 UIPopup을 저장하는 List입니다.
	List<IUIPopUp> m_popupList;
	
	// UIPopup을 생성할 부모 transform입니다.
	Transform m_popupUIRoot;




	// Type에 해당하며 띄워지고 있는 UIPopup을 반환합니다.
	public IUIPopUp GetCurrentPopup(UIPopupType type)
	{
		// Find searches from the start of the list, so with two popups of the same type this
		// returns the lower one; with no match it returns null.
		return m_popupList.Find(x => x.GetPopupType() == type);
	}

	// 현재 팝업 개수를 반환합니다.
	public int GetCurrentEnablePopupCount()
	{
		// Counts every popup in the list, including those disabled beneath the top one; nothing
		// here filters by enabled state.
		return m_popupList.Count;
	}
	
	// UIPopup 생성 부모 transform을 연결합니다.
	public void SetPopupUIRoot(Transform popupUIRoot)
	{
		// The root is read only when GeneratePopup instantiates, so changing it affects only
		// popups created afterwards.
		m_popupUIRoot = popupUIRoot;
	}
	
	// List를 초기화합니다.
	public void InitializePopupList()
	{
		// Replaces the list with a new empty one and drops any references it held; every other
		// member reads m_popupList, so this must run first.
		m_popupList = new List<IUIPopUp>();
	}
	
	// UIPopup의 파괴를 감지하는 Event를 연결합니다.
	// 팝업의 destroy시, 해당된 팝업 리스트에서 지우고 이전 팝업이 있다면 이벤트를 받습니다.
	public void AddPopupDestroyedEvent()
	{
		// The event is static on UIPopupBase, so this handler hears the destruction of every
		// popup, including ones this manager did not create; each extra call adds another
		// subscription, and popupDestroyed then runs once per subscription.
		UIPopupBase.PopupDestroyedEvent += popupDestroyed;
	}
	public void RemovePopupDestroyedEvent()
	{
		// Pair this with AddPopupDestroyedEvent; after it runs, destroyed popups are no longer
		// taken out of the list.
		UIPopupBase.PopupDestroyedEvent -= popupDestroyed;
	}

	/// <summary>
	/// Offers the back press to popups from the top of the list down and stops at the first whose
	/// OnBackPressed returns true. With three popups where only the bottom one accepts, it asks
	/// indices 2, 1, then 0 and returns true. An empty list, or no popup accepting, returns false,
	/// and the list itself is not changed here.
	/// </summary>
	public bool CheckShoudCloseAPopupAndClose()
	{
		var length = m_popupList.Count;

		var close = false;

		for (var i = length - 1; i >= 0; i--)
		{
			if (m_popupList[i].OnBackPressed())
			{
				close = true;
				break;
			}
		}

		return close;
	}



	// 팝업리스트 맨 마지막에 추가합니다.
	void addPopup(IUIPopUp newPopup)
	{
		// Appending makes the new popup the top, the entry that GeneratePopup and popupDestroyed
		// reach through the last index.
		m_popupList.Add(newPopup);
	}
	
	// 팝업 리스트를 비웁니다.
	public void ClearPopups()
	{

		// Only drops the references; the popup objects are not disabled or destroyed here, and a
		// later destroy event finds nothing in the list to remove or re-enable.
		m_popupList.Clear();
	}

	// 팝업이 파괴됐는지 확인합니다.
	// 팝업이 파괴 됐을 경우, List에서 제거하고 이전 팝업이 있을 경우 Enabling 이벤트를 실행합니다.
	void popupDestroyed(IUIPopUp destroyedPopup)
	{
		// The Contains check guards only the removal; the re-enable step below runs for every
		// destroy event, even one for a popup that is not in the list.
		if (m_popupList.Contains(destroyedPopup))
		{
			m_popupList.Remove(destroyedPopup);
		}
		
		// 이전 팝업이 있을 경우 활성화 시킨다
		if (m_popupList.Count > 0)
		{
			// Enables whatever is now last, so if a popup below the top is destroyed, the current
			// top receives EnablePopup again.
			m_popupList[m_popupList.Count - 1].EnablePopup();
		}
	}
	
	/// <summary>
	/// Does not add the popup to the list; callers must call addPopup after configuring it, or the
	/// popup is never tracked as the top.
	/// </summary>
	IUIPopUp GeneratePopup(UIPopupType type)
	{
		// 이전 팝업이 있을 경우 비활성화 시킨다
		// 맨 마지막이 현재 활성화 된 팝업이라 판단하고 맨 마지막 팝업을 비활성화 합니다.
		if (m_popupList.Count > 0)
		{
			// Only the single previous top is disabled here; the popups below it were disabled
			// when their own successors were created.
			m_popupList[m_popupList.Count - 1].DisablePopup();
		}
		
		// The prefab name drops the first character of the enum name: kAlert becomes Alert, which
		// gives Prefabs/PopupUI/UIAlertPopup. Each UIPopupType member therefore needs a prefab
		// named to match.
		GameObject popupResource = TMonoSingleton<ResourceManager>.Instance.Load<GameObject>(string.Format("Prefabs/PopupUI/UI{0}Popup", type.ToString().Remove(0, 1)));
		// The prefab's root object must carry a component implementing IUIPopUp, because
		// GetComponent is called directly on the new instance.
		IUIPopUp popup = InstantiationHelper.Instantiate(popupResource, m_popupUIRoot, false).GetComponent<IUIPopUp>();
		popup.EnablePopup();
		return popup;
	}
	
	// 지정된 매개값을 이용해 앨럿 팝업을 생성합니다.
	public void DisplayAlertPopup(string title, string body, PopupViewDelegate viewDelegate = null, bool useTwoButton = false, bool ignoreESCKey = false)
	{
		// The depth is the list count taken before addPopup, so the first popup gets depth 0, the
		// next gets 1, and so on; every Display method below follows the same order.
		IUIPopUp popup = GeneratePopup(UIPopupType.kAlert);
		popup.SetDepth(m_popupList.Count);
		// The kAlert prefab must carry a UIAlertPopup, because the as cast and the calls that
		// follow rely on that type.
		UIAlertPopup alertPopup = popup as UIAlertPopup;
		// A null viewDelegate is replaced with a fresh PopupViewDelegate, so the popup always has
		// a delegate to report to.
		alertPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		// The third argument, false, turns reward drawing off, so the cost type and the two zeros
		// fill the rewardType, amount and option slots of the reward overload with fixed values.
		alertPopup.DrawPopup(title, body, false, CostType.kGold, 0, 0, useTwoButton);
		// SetDisplayAD is the one call that separates this overload from DisplayNoADAlertPopup,
		// which draws the same alert without it.
		alertPopup.SetDisplayAD();

		addPopup(popup);
	}

	public void DisplayAlertPopup(string title, string body, string okayButtonText, string cancelButtonText, PopupViewDelegate viewDelegate = null, bool useTwoButton = false, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kAlert);
		popup.SetDepth(m_popupList.Count);
		var alertPopup = popup as UIAlertPopup;
		alertPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		alertPopup.DrawPopup(title, body, false, CostType.kGold, 0, 0, useTwoButton);
		// Runs after DrawPopup, so any button labels DrawPopup sets are overwritten by these two
		// strings.
		alertPopup.SetButtonText(okayButtonText, cancelButtonText);
		alertPopup.SetDisplayAD();

		addPopup(popup);
	}
	
	public void DisplayAlertPopup(string title, string body, CostType rewardType, double amount, int option = 0, PopupViewDelegate viewDelegate = null, bool useTwoButton = false, bool ignoreESCKey = false, bool autoClose = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kAlert);
		popup.SetDepth(m_popupList.Count);
		UIAlertPopup alertPopup = popup as UIAlertPopup;
		alertPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		// Passes true for the reward flag, together with the caller's cost type, amount and
		// option; only this overload forwards autoClose.
		alertPopup.DrawPopup(title, body, true, rewardType, amount, option, useTwoButton, autoClose);
		alertPopup.SetDisplayAD();

		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 던전 클리어 팝업을 생성합니다.
	public void DisplayDungeonClearPopup(CostType rewardType, double amount, PopupViewDelegate viewDelegate)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kDungeonClear);
		popup.SetDepth(m_popupList.Count);
		UIDungeonClearPopup dungeonClearPopup = popup as UIDungeonClearPopup;
		// Unlike most Display methods, a null viewDelegate is passed through unchanged rather than
		// replaced, and false goes in the slot other callers use for ignoreESCKey.
		dungeonClearPopup.SetViewDelegate(viewDelegate, false);
		dungeonClearPopup.DrawPopup(rewardType, amount);
		
		addPopup(popup);
	}

	/// <summary>
	/// Same setup as the reward overload above, but DrawPopup takes a RandomTableTargetData instead
	/// of a cost type and amount.
	/// </summary>
	public void DisplayDungeonClearPopup(RandomTableTargetData targetData, PopupViewDelegate viewDelegate)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kDungeonClear);
		popup.SetDepth(m_popupList.Count);
		UIDungeonClearPopup dungeonClearPopup = popup as UIDungeonClearPopup;
		dungeonClearPopup.SetViewDelegate(viewDelegate, false);
		dungeonClearPopup.DrawPopup(targetData);
		
		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 몬스터 공격 종료 팝업을 생성합니다.
	public void DisplayMonsterAttackEndPopup(int current, int best, PopupViewDelegate viewDelegate = null)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kMonsterAttackEnd);
		popup.SetDepth(m_popupList.Count);
		UIMonsterAttackEndPopup monsterAttackEndPopup = popup as UIMonsterAttackEndPopup;
		// This popup's SetViewDelegate is called without the ESC flag argument.
		monsterAttackEndPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate());
		monsterAttackEndPopup.DrawPopup(current, best);
		
		addPopup(popup);
	}

	// 지정된 매개값을 이용해 펫 대전 결과 팝업을 생성합니다.
	public void DisplayPetWarResultPopup(bool victory, int resultValue, int adjustValue, PopupViewDelegate viewDelegate = null)
	{
		var popup = GeneratePopup(UIPopupType.kPetWarResult);
		popup.SetDepth(m_popupList.Count);
		var petwarResultPopup = popup as UIPetWarResultPopup;
		petwarResultPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate());
		petwarResultPopup.DrawPopup(victory, resultValue, adjustValue);

		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 광고없는 앨럿 팝업을 생성합니다.
	public void DisplayNoADAlertPopup(string title, string body, PopupViewDelegate viewDelegate = null, bool useTwoButton = false, bool ignoreESCKey = false)
	{
		// Same steps as the first DisplayAlertPopup overload, except that SetDisplayAD is never
		// called.
		IUIPopUp popup = GeneratePopup(UIPopupType.kAlert);
		popup.SetDepth(m_popupList.Count);
		UIAlertPopup alertPopup = popup as UIAlertPopup;
		alertPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		alertPopup.DrawPopup(title, body, false, CostType.kGold, 0, 0, useTwoButton);

		addPopup(popup);
	}

	// 지정된 매개값을 이용해 판매 팝업으 ㄹ생성합니다.
	public void DisplaySellPopup(string title, string body, bool enableRewardObject, CostType type, double cost, bool enableCostButton, CostType costButtonType, double costButtonCost, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kSell);
		popup.SetDepth(m_popupList.Count);
		UISellPopup sellPopup = popup as UISellPopup;
		sellPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		sellPopup.DrawPopup(title, body, enableRewardObject, type, cost, enableCostButton, costButtonType, costButtonCost);
		
		addPopup(popup);
	}

	// 지정된 매개값을 이용해 부활 팝업을 생성합니다.
	public void DisplayReincarnationPopup(PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kReincarnation);
		popup.SetDepth(m_popupList.Count);
		UIReincarnation reincarnationPopup = popup as UIReincarnation;
		reincarnationPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		reincarnationPopup.DrawPopup();
		
		addPopup(popup);
	}

	// 지정된 매개값을 이용해 사용자 정보 팝업을 생성합니다
	public void DisplayUserInformationPopup(PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		var popup = GeneratePopup(UIPopupType.kUserInformation);
		popup.SetDepth(m_popupList.Count);
		var userInformationPopup = popup as UIUserInformationPopup;
		userInformationPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		userInformationPopup.DrawPopup();

		addPopup(popup);
	}

	// 지정된 매개값을 이용해 캐릭터 변경 팝업을 생성합니다
	public void DisplayChangeCharacterPopup(PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		var popup = GeneratePopup(UIPopupType.kChangeCharacter);
		popup.SetDepth(m_popupList.Count);
		var changeCharacter = popup as UIChangeCharacterPopup;
		changeCharacter.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		changeCharacter.DrawPopup();

		addPopup(popup);
	}

	// 지정된 매개값을 이용해 채릭터 첫 선택 팝업을 생성합니다
	public void DisplaySelectFirstCharacterPopup(PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		var popup = GeneratePopup(UIPopupType.kSelectFirstCharacter);
		popup.SetDepth(m_popupList.Count);
		var changeCharacter = popup as UISelectFirstCharacterPopup;
		changeCharacter.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		changeCharacter.DrawPopup();

		addPopup(popup);
	}

	// 지정된 매개값을 이용해 전투 실패 팝업을 생성합니다.
	public void DisplayBattleFailedPopup(CostType costType, double cost, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		var popup = GeneratePopup(UIPopupType.kBattleFailed);
		popup.SetDepth(m_popupList.Count);
		UIBattleFailedPopup battleFailedPopup = popup as UIBattleFailedPopup;
		battleFailedPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		battleFailedPopup.DrawPopup(costType, cost);

		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 도감 팝업을 생성합니다.
	public void DisplayCollectionPopup(int tabIndex = 0, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kCollection);
		popup.SetDepth(m_popupList.Count);
		UICollectionPopup collectionPopup = popup as UICollectionPopup;
		collectionPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		collectionPopup.DrawPopup(tabIndex);
		
		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 도감 펫 상세 팝업을 생성
	public void DisplayCollectionPetDetailPopup(PetData data, int grade, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kCollectionPetDetail);
		popup.SetDepth(m_popupList.Count);
		UICollectionPopupPetDetailPopup petDetailPopup = popup as UICollectionPopupPetDetailPopup;
		petDetailPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		petDetailPopup.SetPet(data, grade);
		
		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 도감 유물 상세 팝업을 생성
	public void DisplayCollectionTreasureDetailPopup(TreasureData data, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kCollectionTreasureDetail);
		popup.SetDepth(m_popupList.Count);
		UICollectionPopupTreasureDetailPopup treasureDetailPopup = popup as UICollectionPopupTreasureDetailPopup;
		treasureDetailPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		treasureDetailPopup.SetTreasure(data);
		
		addPopup(popup);
	}
	
	// 지정된 매개값을 이용해 미션 팝업을 생성합니다.
	public void DisplayMissionPopup(int tabIndex = 0, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		IUIPopUp popup = GeneratePopup(UIPopupType.kMission);
		popup.SetDepth(m_popupList.Count);
		UIMissionPopup missionPopup = popup as UIMissionPopup;
		missionPopup.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		missionPopup.DrawPopup(tabIndex);
		
		addPopup(popup);
	}

	// 지정된 매개값을 이용해 가챠 결과 팝업을 생성합니다
	public void DisplayGachaResultPopup(List<Pet> results, int summonId, System.Action<int> selectSummonId, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		var popup = GeneratePopup(UIPopupType.kGachaResult);
		popup.SetDepth(m_popupList.Count);
		var gachaResult = popup as UIGachaResultPopup;
		gachaResult.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		// Draws pet results through the UIGachaResultPopup overload that takes a summon id and the
		// selectSummonId callback.
		gachaResult.DrawPopup(results, summonId, selectSummonId);

		addPopup(popup);
	}

	// 지정된 매개값을 이용해 알 부화 결과 팝업을 생성합니다
	public void DisplayIncubationResultPopup(List<Pet> results, Pet egg, System.Action<Pet> reIncubation, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		// Reuses the kGachaResult prefab and UIGachaResultPopup, but draws with the egg and the
		// reIncubation callback instead of a summon id.
		var popup = GeneratePopup(UIPopupType.kGachaResult);
		popup.SetDepth(m_popupList.Count);
		var gachaResult = popup as UIGachaResultPopup;
		gachaResult.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		gachaResult.DrawPopup(results, egg, reIncubation);

		addPopup(popup);
	}
	
	/// <summary>
	/// Treasure overload of the gacha result popup; it uses the same prefab, with the results typed
	/// as Treasure.
	/// </summary>
	public void DisplayGachaResultPopup(List<Treasure> results, int summonId, System.Action<int> selectSummonId, PopupViewDelegate viewDelegate = null, bool ignoreESCKey = false)
	{
		var popup = GeneratePopup(UIPopupType.kGachaResult);
		popup.SetDepth(m_popupList.Count);
		var gachaResult = popup as UIGachaResultPopup;
		gachaResult.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate(), ignoreESCKey);
		gachaResult.DrawPopup(results, summonId, selectSummonId);

		addPopup(popup);
	}

	// 설정 팝업을 호출합니다
	public void DisplaySettingPopup()
	{
		var popup = GeneratePopup(UIPopupType.kSetting);
		popup.SetDepth(m_popupList.Count);
		var settingPopup = popup as UISettingPopup;
		// No delegate is accepted from the caller here; a fresh one is always created, so callers
		// get no delegate to listen on.
		settingPopup.SetViewDelegate(new PopupViewDelegate());
		settingPopup.DrawPopup();

		addPopup(popup);
	}

	// 우편함 팝업을 호출합니다
	public void DisplayPostBoxPopup()
	{
		var popup = GeneratePopup(UIPopupType.kPostBox);
		popup.SetDepth(m_popupList.Count);
		var postBoxPopup = popup as UIPostBoxPopup;
		postBoxPopup.SetViewDelegate(new PopupViewDelegate());
		postBoxPopup.DrawPopup();

		addPopup(popup);
	}

	// 출석 보상 팝업을 호출합니다.
	public void DisplayAttendancePopup(DSClientData.AttendanceInfoList list, DSClientData.AttendanceInfo info)
	{
		var popup = GeneratePopup(UIPopupType.kAttendance);
		popup.SetDepth(m_popupList.Count);
		var attendancePopup = popup as UIAttendancePopup;
		attendancePopup.SetViewDelegate(new PopupViewDelegate());
		attendancePopup.DrawPopup(list, info);

		addPopup(popup);
	}

	// 인 게임 튜토리얼 팝업을 호출합니다
	public void DisplayTutorialPopup(List<TutorialData> tutorials)
	{
		var popup = GeneratePopup(UIPopupType.kTutorial);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UITutorialPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup(tutorials);

		addPopup(popup);
	}

	// 게임 속도 구매 팝업을 호출합니다
	public void DisplayPurchaseGameSpeedPopup()
	{
		var popup = GeneratePopup(UIPopupType.kPurchaseGameSpeed);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIPurchaseGameSpeedPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 공격력, 체력 버프 구매 팝업을 호출합니다
	public void DisplayPurchaseAttackBuffPopup()
	{
		var popup = GeneratePopup(UIPopupType.kPurchaseAttackBuff);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIPurchaseAttackBuffPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}
	public void DisplayPurchaseHealthBuffPopup()
	{
		var popup = GeneratePopup(UIPopupType.kPurchaseHealthBuff);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIPurchaseHealthBuffPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 시리얼 코드 입력 팝업을 호출합니다
	public void DisplayCouponPopup()
	{
		var popup = GeneratePopup(UIPopupType.kInputCoupon);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIInputCouponPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 이관 코드 입력 팝업을 호출합니다.
	public void DisplayChangeDataPopup()
	{
		var popup = GeneratePopup(UIPopupType.kInputChangeData);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIInputChangeDataPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	public void DisplayTermsPopup(PopupViewDelegate viewDelegate)
	{
		var popup = GeneratePopup(UIPopupType.kTerms);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UITermsPopup;
		// The caller's delegate is passed on as given, with no replacement when it is null.
		popupScript.SetViewDelegate(viewDelegate);
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 게임 팁 팝업을 호출합니다.
	public void DisplayGameTipPopup()
	{
		var popup = GeneratePopup(UIPopupType.kGameTip);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIGameTipPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 젬 부족 팝업을 호출합니다
	public void DisplayNotEnoughCrystalPopup()
	{
		var delegation = new PopupViewDelegate();
		// Index 1 is taken as the second button of the two-button alert; it switches the game UI
		// to the store tab and then the store view to tab 3.
		delegation.ButtonClicked += index =>
		{
			if (index == 1)
			{
				// This lookup happens when the button is clicked, not when the popup opens; the
				// code assumes the kGame UI is a UIGame.
				var ui = TMonoSingleton<UIManager>.Instance.GetUI(UIType.kGame);

				var gameUI = ui as UIGame;

				gameUI.Tab(UIGame.kStoreTab);

				var subUI = gameUI.GetMainStoreView();

				subUI.Tab(3);
			}
		};

		// Uses the first DisplayAlertPopup overload with useTwoButton true, which provides the
		// second button that index 1 reacts to. The title and body come from string-table keys,
		// and the alert also gets SetDisplayAD.
		DisplayAlertPopup(TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString("popup_title_gem_lack"), TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString("popup_desc_gem_lack"), delegation, true);
	}

	// 스페셜 던전 편성 설명 팝업을 호출합니다
	public void DisplaySpecialDungeonPartyInfoPopup(PopupViewDelegate viewDelegate, bool enableOkayButton = true, string description = "")
	{
		var popup = GeneratePopup(UIPopupType.kSpecialDungeonPartyInfo);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UISpecialDungeonPartyInfoPopup;
		popupScript.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate());
		popupScript.DrawPopup(enableOkayButton, description);

		addPopup(popup);
	}

	// 부정 행위 감지 팝업을 호출합니다
	public void DisplayCheatingDetectorPopup()
	{
		var popup = GeneratePopup(UIPopupType.kCheatingDetector);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UICheatingDetectorPopup;
		// Passes true in the slot other callers use for ignoreESCKey; DisplayUserBannedPopup below
		// does the same.
		popupScript.SetViewDelegate(new PopupViewDelegate(), true);
		popupScript.DrawPopup();

		addPopup(popup);
	}

	public void DisplayUserBannedPopup()
	{
		var popup = GeneratePopup(UIPopupType.kUserBanned);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIUserBannedPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate(), true);
		popupScript.DrawPopup();

		addPopup(popup);
	}

	public void DisplaySetNicknamePopup(PopupViewDelegate viewDelegate)
	{
		var popup = GeneratePopup(UIPopupType.kInputNickname);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIInputNicknamePopup;
		// A null delegate is replaced here, unlike in DisplayTermsPopup.
		popupScript.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 랭킹 보상 팝업을 호출합니다
	public void DisplayRankingRewardPopup(long myRank, ContentsRankData rankData, PopupViewDelegate viewDelegate)
	{
		var popup = GeneratePopup(UIPopupType.kRankingReward);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIRankingRewardPopup;
		popupScript.SetViewDelegate(viewDelegate != null ? viewDelegate : new PopupViewDelegate());
		popupScript.DrawPopup(myRank, rankData);

		addPopup(popup);
	}

	// 랭킹 상세 팝업을 호출합니다
	public void DisplayRankingRewardDetailPopup(string title, List<ContentsRankData> data)
	{
		var popup = GeneratePopup(UIPopupType.kRankingRewardDetail);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIRankingRewardDetailPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup(title, data);

		addPopup(popup);
	}

	// 펫 대전 횟수 충전 팝업을 호출합니다
	public void DisplayPurchasePetWarTicketPopup()
	{
		var popup = GeneratePopup(UIPopupType.kPurchasePetWarTicket);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIPurchasePetWarTicketPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}

	// 펫 모델 조회 팝업을 호출합니다.
	public void DisplayPetModelPopup(PetData data)
	{
		var popup = GeneratePopup(UIPopupType.kPetModel);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIPetModelPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup(data);

		addPopup(popup);
	}

	// 팀 버프 선택 팝업을 호출합니다
	public void DisplaySelectTeamBuffPopup(System.Action<int> selectedEvent, int currentSelectedCollectionId)
	{
		var popup = GeneratePopup(UIPopupType.kSelectTeamBuff);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UISelectTeamBuffPopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		// The selection callback and the current collection id go straight to the popup; this
		// manager keeps no copy of either.
		popupScript.DrawPopup(selectedEvent, currentSelectedCollectionId);

		addPopup(popup);
	}

	// 언어 팝업을 호출합니다.
	public void DisplayChangeLanguagePopup()
	{
		var popup = GeneratePopup(UIPopupType.kChangeLanguage);
		popup.SetDepth(m_popupList.Count);
		var popupScript = popup as UIChangeLanguagePopup;
		popupScript.SetViewDelegate(new PopupViewDelegate());
		popupScript.DrawPopup();

		addPopup(popup);
	}
}
