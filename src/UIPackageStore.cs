/*
 * Builds the package store list from saved purchase records and runs purchases through in-app
 * billing. updateStoreInfo merges the save with the package sheet: it adds open packages, resets
 * sold counts when their limit period has passed, drops closed or unknown ones, sorts by sheet
 * order and saves. Initialize and each purchase attempt run it. Cells are filled lazily by the
 * scroll view through updateCell, and their purchase button leads to selectPurchaseButton. A
 * successful purchase grants rewards or posts mail, records the sale, saves and refreshes the
 * list.
 */
using DSClientData;
using PelbeLor.Library;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class UIPackageStore : MonoBehaviour
{
    [SerializeField]
    private LoopVerticalScrollRect m_scrollRect = null;
    [SerializeField]
    private Sprite m_spriteFirstCellBackground = null;
    [SerializeField]
    private Sprite m_spriteSecondCellBackground = null;

    /// <summary>
    /// Shared by updateCell, RefreshScrollView and selectPurchaseButton; cells get direct
    /// references to its product entries.
    /// </summary>
    private PackageStoreInfo m_storeInfo;

    /// <summary>
    /// UI 생성 시 초기화
    /// </summary>
    public void Initialize()
    {
        // Merging runs before totalCount is set, so the count already reflects added and removed
        // packages.
        m_storeInfo = updateStoreInfo(ClientSaveData.LoadPackageStoreInfo());
        m_scrollRect.SetUpdateCellEvent(updateCell);
        m_scrollRect.prefabName = "PackageStore Cell";
        m_scrollRect.totalCount = m_storeInfo.products.Count;
        // With no products the scroll view is hidden and no cells are built.
        if(0 < m_scrollRect.totalCount)
        {
            m_scrollRect.gameObject.SetActive(true);
            m_scrollRect.RefillCells();
        }
        else
        {
            m_scrollRect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 세이브 데이터 업데이트
    /// </summary>
    /// <param name="beforeStoreInfo"></param>
    /// <returns></returns>
    private DSClientData.PackageStoreInfo updateStoreInfo(DSClientData.PackageStoreInfo beforeStoreInfo)
    {
        // A missing save starts from an empty store record.
        if(null == beforeStoreInfo)
        {
            beforeStoreInfo = new DSClientData.PackageStoreInfo();
        }

        int storeType = 2;
        StoreData storeData = LogicDataManager.Instance.StoreDataStorage.StoreDataDict[storeType];
        foreach(KeyValuePair<int, StorePackageData> aData in LogicDataManager.Instance.StorePackageDataStorage.StorePackageDataDict)
        {
            // Only packages with open == 1 gain or keep a record; RemoveAll below drops the
            // others.
            if(1 == aData.Value.open)
            {
                // Finding by id reuses the saved entry, so sold counts and purchase times carry
                // over.
                DSClientData.StoreProductInfo productInfo = beforeStoreInfo.products.Find(x => x.storeProductDataId == aData.Key);
                if(null == productInfo)
                {
                    productInfo = new DSClientData.StoreProductInfo();
                    productInfo.soldCount = 0;
                    productInfo.storeProductDataId = aData.Key;
                    beforeStoreInfo.products.Add(productInfo);
                }
                else
                {
                    switch((StockType)aData.Value.buy_type)
                    {
                        case StockType.kDaily:
                            // The daily count resets when the last purchase came before today's
                            // reset time.
                            if(productInfo.lastPurchaseTime < ClientTimeManager.Instance.TodayResetTime)
                            {
                                productInfo.soldCount = 0;
                            }
                            break;
                        case StockType.kMonthly:
                            if(productInfo.lastPurchaseTime < ClientTimeManager.Instance.CurrentMonthResetTime)
                            {
                                productInfo.soldCount = 0;
                            }
                            break;
                        // Day-based packages take their period from the largest give_value among
                        // contents whose give_type is 2.
                        case StockType.kDays:
                            int dateType = 2;
                            int dateValue = 0;
                            for(int i = 0; i < aData.Value.contents.Count; ++i)
                            {
                                if(aData.Value.contents[i].give_type == dateType)
                                {
                                    dateValue = Mathf.Max(dateValue, aData.Value.contents[i].give_value);
                                }
                            }

                            // The purchase time is cut to midnight of its day, then the period is
                            // added: bought at 10:30 with a period of 7 days resets once now
                            // passes midnight seven days later.
                            if(productInfo.lastPurchaseTime.AddSeconds(-productInfo.lastPurchaseTime.TimeOfDay.TotalSeconds).AddDays(dateValue) < ClientTimeManager.Instance.UtcTime)
                            {
                                productInfo.soldCount = 0;
                            }
                            break;
                    }
                }
            }
        }

        // 세이브데이터에만 기록중인 상품 제거.
        beforeStoreInfo.products.RemoveAll(x => 
        {
            StorePackageData storePackageData = null;
            // Entries whose id is missing from the sheet, or whose package has open == 0, are
            // removed.
            return LogicDataManager.Instance.StorePackageDataStorage.StorePackageDataDict.TryGetValue(x.storeProductDataId, out storePackageData) == true ? storePackageData.open == 0 : true;
        });

        // Ascending sheet order gives the display order; every id left after RemoveAll is in the
        // dictionary, so the indexer does not throw.
        beforeStoreInfo.products.Sort((x1, x2)=>LogicDataManager.Instance.StorePackageDataStorage.StorePackageDataDict[x1.storeProductDataId].order 
            .CompareTo(LogicDataManager.Instance.StorePackageDataStorage.StorePackageDataDict[x2.storeProductDataId].order));
        
        // The merged result is saved on every call, including the one from Initialize.
        ClientSaveData.SavePackageStoreInfo(beforeStoreInfo);
        return beforeStoreInfo;
    }

    /// <summary>
    /// 스크롤 재정비
    /// </summary>
    public void RefreshScrollView()
    {
        // Count is set again because products can be added or removed by updateStoreInfo between
        // refreshes.
        m_scrollRect.totalCount = m_storeInfo.products.Count;
        m_scrollRect.RefreshCells();
    }
    
    /// <summary>
    /// 스크롤 뷰 갱신 함수.
    /// </summary>
    /// <param name="cellObject">스크롤 뷰 셀.</param>
    /// <param name="index">셀의 인덱스</param>
    private void updateCell(GameObject cellObject, int index)
    {
        UIPackageStoreCell cell = cellObject.GetComponent<UIPackageStoreCell>();
        
        cell.SetSelectPurchaseButtonEvent(selectPurchaseButton);
        // Even rows get the first background and odd rows the second, e.g. rows 0 and 2 share one
        // sprite.
        cell.SetProductInfo(m_storeInfo.products[index], index % 2 == 0 ? m_spriteFirstCellBackground : m_spriteSecondCellBackground);
    }

    /// <summary>
    /// 상품 구입 버튼 선택 이벤트.
    /// </summary>
    /// <param name="info">상품 정보</param>
    private void selectPurchaseButton(DSClientData.StoreProductInfo info)
    {
        // Merging first applies any period reset, so a daily package bought out yesterday can be
        // bought again today.
        m_storeInfo = updateStoreInfo(m_storeInfo);
        
        
        StorePackageData storePackageData = LogicDataManager.Instance.StorePackageDataStorage.StorePackageDataDict[info.storeProductDataId];

        // A buy_value of 0 means no purchase limit; otherwise 3 sold of a buy_value of 3 blocks
        // the purchase.
        if(0 != storePackageData.buy_value && info.soldCount >= storePackageData.buy_value)
        {
            UIManager.Instance.PopupController.DisplayAlertPopup(
                LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_information"),
                LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_cannotpurchasemore"));

            return;
        }

        // The indicator stays up until the billing callback runs, and it is hidden on success and
        // on failure.
        UIIndicator.Display(true);
        IAPManager.Instance.IAPReadyRequest(info.storeProductDataId, false, storePackageData.iap_id, (result, purchaseEventArgs, error) =>
        {
            if (result == true)
            {
                PostInfoList postInfoList = ClientSaveData.LoadPostInfoList();
                DailyPackageContentList dailyPackageContentList = ClientSaveData.LoadDailyPackageContentList();

                for (int i = 0; i < storePackageData.contents.Count; ++i)
                {
                    // Contents with mail 0 are granted at once and skip the mailbox, the popup and
                    // the daily record.
                    if(0 == storePackageData.contents[i].mail)
                    {
                        RandomTableTargetData random = new RandomTableTargetData();
                        random.target = storePackageData.contents[i].reward_type;
                        random.option = storePackageData.contents[i].reward_product;
                        random.count = storePackageData.contents[i].reward_count;
                        UserManager.Instance.AddReward(random, "IAP(우편x)");
                        continue;
                    }

                    MailData mailData = LogicDataManager.Instance.MailDataStorage.MailDataDict[storePackageData.contents[i].mail];
                    PostInfo postInfo = new PostInfo();
                    // The mail expires time_limit seconds after the purchase, in UTC.
                    postInfo.expiredTime = ClientTimeManager.Instance.UtcTime.AddSeconds(mailData.time_limit);
                    postInfo.titleKey = mailData.name;
                    postInfo.messageKey = mailData.desc;
                    postInfo.rewardInfo = new PostRewardInfo();
                    postInfo.rewardInfo.id = storePackageData.contents[i].reward_product;
                    postInfo.rewardInfo.costType = storePackageData.contents[i].reward_type;
                    postInfo.rewardInfo.amount = storePackageData.contents[i].reward_count;

                    // Only the first content can raise the popup, and only when that content goes
                    // by mail.
                    if(0 == i)
                    {
                        UIManager.Instance.PopupController.DisplayAlertPopup(
                    LogicDataManager.Instance.StringBagStorage.GetString("popup_desc_information"),
                    LogicDataManager.Instance.StringBagStorage.GetString(mailData.popup));
                    }

                    // Contents with give_type 2 also get a daily record that counts this first
                    // delivery as 1 of give_value, and the mail title is formatted with 1.
                    if(2 == storePackageData.contents[i].give_type)
                    {
                        DailyPackageContent dailyPackageContent = new DailyPackageContent();
                        dailyPackageContent.resetTimeOfPurchaseDay = ClientTimeManager.Instance.TodayResetTime;
                        dailyPackageContent.lastReceivedTime = ClientTimeManager.Instance.UtcTime;
                        dailyPackageContent.rewardId = storePackageData.contents[i].reward_product;
                        dailyPackageContent.costType = storePackageData.contents[i].reward_type;
                        dailyPackageContent.amount = (int)storePackageData.contents[i].reward_count;
                        dailyPackageContent.receivedCount = 1;
                        dailyPackageContent.totalReceiveCount = storePackageData.contents[i].give_value;
                        dailyPackageContent.mailId = storePackageData.contents[i].mail;
                        dailyPackageContentList.dailyPacakgeContentList.Add(dailyPackageContent);

                        postInfo.titleUseStringKey = false;
                        postInfo.titleKey = string.Format(LogicDataManager.Instance.StringBagStorage.GetString(mailData.name), 1);
                    }
                    postInfoList.postInfoList.Add(postInfo);
                }

                // Both lists are saved once after the loop, not per content.
                ClientSaveData.SaveDailyPackageContentList(dailyPackageContentList);
                ClientSaveData.SavePostInfoList(postInfoList);
                (UIManager.Instance.GetUI(UIType.kGame) as UIGame).EnableNewPostImage(true);

                // info is the entry that updateCell passed from m_storeInfo.products, so the save
                // below stores its new count and time.
                info.soldCount++;
                info.lastPurchaseTime = ClientTimeManager.Instance.UtcTime;
                ClientSaveData.SavePackageStoreInfo(m_storeInfo);
                RefreshScrollView();
                // Local saves come first, then the user data is backed up to the server.
                UserManager.Instance.BackupUserDataToServer();
            }
            UIIndicator.Display(false);
        });
    }
}
