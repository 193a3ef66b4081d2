/*
 * Runs the normal store. Initialize loads the saved product list, brings it in line with the
 * product table through updateStoreInfo, and binds it to a recycled scroll list. Each cell gets
 * its product info and the purchase handler. A purchase first syncs the list again and checks the
 * stock limit, then shows a rewarded ad or spends currency. giveProduct grants the reward, counts
 * the sale, saves and refreshes the cells. m_storeInfo is the single in-memory copy that the cells
 * index into and that every save writes.
 */
using System;
using System.Collections.Generic;
using Advertisements;
using DSClientData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 일반 상점: 판매 중인 상품 목록과 재화(또는 광고 시청)로 하는 구매입니다.
/// </summary>
public class UINormalStore : MonoBehaviour
{
    [SerializeField]
    private LoopVerticalScrollRect m_scrollRect = null;
    [SerializeField]
    private Sprite m_spriteFirstCellBackground = null;
    [SerializeField]
    private Sprite m_spriteSecondCellBackground = null;

    private PackageStoreInfo m_storeInfo;

    /// <summary>
    /// UI 생성 시 초기화
    /// </summary>
    public void Initialize()
    {
        m_storeInfo = updateStoreInfo(ClientSaveData.LoadNormalStoreInfo());
        m_scrollRect.SetUpdateCellEvent(updateCell);
        m_scrollRect.prefabName = "NormalStore Cell";
        m_scrollRect.totalCount = m_storeInfo.products.Count;
        // An empty product list hides the scroll view entirely.
        m_scrollRect.gameObject.SetActive(0 < m_scrollRect.totalCount);
        m_scrollRect.RefillCells();
    }

    /// <summary>
    /// 세이브 데이터 업데이트: 판매 중인 상품을 더하고, 일간과 월간 구매 수를 초기화하고,
    /// 판매하지 않는 상품을 지우고 order 순으로 정렬해 저장합니다.
    /// </summary>
    private PackageStoreInfo updateStoreInfo(PackageStoreInfo beforeStoreInfo)
    {
        Dictionary<int, StoreProductData> dataDict = LogicDataManager.Instance.StoreProductDataStorage.StoreProductDataDict;
        // With no saved data the sync starts from a new, empty store info.
        PackageStoreInfo storeInfo = beforeStoreInfo ?? new PackageStoreInfo();

        foreach (KeyValuePair<int, StoreProductData> aData in dataDict)
        {
            // Only products whose open value is exactly 1 are added or get their counts reset.
            if (1 != aData.Value.open)
            {
                continue;
            }
            StoreProductInfo productInfo = storeInfo.products.Find(x => x.storeProductDataId == aData.Key);
            if (null == productInfo)
            {
                storeInfo.products.Add(new StoreProductInfo { storeProductDataId = aData.Key });
            }
            else if ((StockType.kDaily == (StockType)aData.Value.stock_type && productInfo.lastPurchaseTime < ClientTimeManager.Instance.TodayResetTime)
                || (StockType.kMonthly == (StockType)aData.Value.stock_type && productInfo.lastPurchaseTime < ClientTimeManager.Instance.CurrentMonthResetTime))
            {
                // Example: a daily product last bought before today's reset time starts again from
                // 0 sold; a monthly product resets against the start of the current month.
                productInfo.soldCount = 0;
            }
        }

        StoreProductData data;
        // Drops products missing from the table or with open 0; entries with any other open value
        // besides 1 are kept but neither added nor reset.
        storeInfo.products.RemoveAll(x => !dataDict.TryGetValue(x.storeProductDataId, out data) || 0 == data.open);
        // Sorted by ascending order; each lookup succeeds because the removal above left only ids
        // present in the table.
        storeInfo.products.Sort((x1, x2) => dataDict[x1.storeProductDataId].order.CompareTo(dataDict[x2.storeProductDataId].order));

        // Saved on every sync, which includes every purchase tap.
        ClientSaveData.SaveNormalStoreInfo(storeInfo);
        return storeInfo;
    }

    /// <summary>
    /// 스크롤 재정비
    /// </summary>
    public void RefreshScrollView()
    {
        m_scrollRect.totalCount = m_storeInfo.products.Count;
        m_scrollRect.RefreshCells();
    }

    private void updateCell(GameObject cellObject, int index)
    {
        UINormalStoreCell cell = cellObject.GetComponent<UINormalStoreCell>();

        cell.SetSelectPurchaseButtonEvent(selectPurchaseButton);
        // Even and odd rows alternate backgrounds.
        cell.SetProductInfo(m_storeInfo.products[index], index % 2 == 0 ? m_spriteFirstCellBackground : m_spriteSecondCellBackground);
    }

    /// <summary>
    /// 상품 구입: 구매 한도, 광고 시청 또는 비용 지불 후 보상을 지급합니다.
    /// </summary>
    private void selectPurchaseButton(StoreProductInfo info)
    {
        // Synced again first, so a count from before a daily or monthly reset is cleared before
        // the limit check; when given an existing info, updateStoreInfo returns that same object.
        m_storeInfo = updateStoreInfo(m_storeInfo);
        StoreProductData data = LogicDataManager.Instance.StoreProductDataStorage.StoreProductDataDict[info.storeProductDataId];

        // A stock of 0 means no limit; e.g. stock 3 with 3 already sold shows the alert and stops.
        if (0 != data.stock && info.soldCount >= data.stock)
        {
            UIManager.Instance.PopupController.DisplayAlertPopup(
                LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_information"),
                LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_cannotpurchasemore"));
            return;
        }

        CostType costType = (CostType)data.cost_type;
        if (CostType.kViewAD == costType)
        {
            // No currency is spent for ad products, and the product is given only if the ad
            // reports it was watched.
            RewardedAd.Show(watched =>
            {
                if (watched)
                {
                    giveProduct(info, data);
                }
            });
        }
        else if (UserManager.Instance.UseCost(costType, data.cost_value))
        {
            // Reached only when UseCost returned true.
            giveProduct(info, data);
        }
        else if (CostType.kGem == costType)
        {
            // A gem shortage has its own popup; any other currency shortage gets the generic
            // alert.
            UIManager.Instance.PopupController.DisplayNotEnoughCrystalPopup();
        }
        else
        {
            UIManager.Instance.PopupController.DisplayAlertPopup(
                LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_information"),
                LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_notenoughcost"));
        }
    }

    /// <summary>
    /// 보상 지급(골드는 셀에 표시한 것처럼 스테이지에 따라 늘어남), 구매 수와 시각 저장.
    /// </summary>
    private void giveProduct(StoreProductInfo info, StoreProductData data)
    {
        double amount = data.count;
        int level = DungeonManager.Instance.GetNormalDungeon().Level;
        if (CostType.kGold == (CostType)data.type && level > 1)
        {
            // Gold grows by store_ads_gold_value percent per level above 1: e.g. count 100, value
            // 110, level 3 gives 100 × 1.1² = 121. At level 1 or below the table count is used.
            amount = data.count * Math.Pow(LogicDataManager.Instance.GlobalValueDataStorage.GlobalValueData.store_ads_gold_value * 0.01, level - 1);
        }

        UserManager.Instance.AddReward(new RandomTableTargetData { target = data.type, option = data.type_id, count = amount }, "NormalStore");
        // The count and purchase time are saved together, so updateStoreInfo can compare
        // lastPurchaseTime with the reset times on the next sync.
        info.soldCount++;
        info.lastPurchaseTime = ClientTimeManager.Instance.UtcTime;
        ClientSaveData.SaveNormalStoreInfo(m_storeInfo);
        RefreshScrollView();
    }
}
