using System;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 인앱 결제: 스토어의 상품 정보, 가격 문자열, 구매 요청입니다.
/// </summary>
public class IAPManager : TMonoSingleton<IAPManager>
{
    /// <summary>
    /// 스토어가 준 상품 정보입니다. 받지 못했으면 null 입니다.
    /// </summary>
    public ProductMetadata GetMetaData(string productId)
    {
        ProductMetadata metadata;
        return StandInStore.Metadata.TryGetValue(productId, out metadata) ? metadata : null;
    }

    /// <summary>
    /// 저장된 가격 문자열, 없으면 테이블의 가격입니다.
    /// </summary>
    public string LoadPriceString(string productId, StoreIAPData iap)
    {
        return PlayerPrefs.GetString($"price_{productId}", iap.price);
    }

    public void SavePriceString(string productId, string priceString)
    {
        PlayerPrefs.SetString($"price_{productId}", priceString);
    }

    /// <summary>
    /// 상품 구매를 스토어에 요청하고 결과(결제 여부, 구매 정보, 오류)를 돌려줍니다.
    /// </summary>
    public void IAPReadyRequest(int storeProductDataId, bool isNormalStore, int iapId, Action<bool, PurchaseEventArgs, string> finished)
    {
        StoreIAPData iap = LogicDataManager.Instance.StoreIAPDataStorage.StoreIAPDataDict[iapId];
        StandInStore.Purchase(iap.GetProductID(), finished);
    }
}
