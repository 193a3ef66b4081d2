/*
 * Shows one package store product with its localized price and purchase limit. SetProductInfo
 * looks up the package sheet row and its in-app purchase row, then takes the price from the
 * store's live product metadata when available and from a saved string otherwise. Clicking
 * purchase forwards the stored product info to the callback set by the parent list.
 */
using System;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class UIPackageStoreCell : MonoBehaviour
{
    // 아이템 아이콘 이미지.
    [SerializeField]
    private Image m_imageIcon;
    
    // 상품 이름 텍스트.
    [SerializeField]
    private Text m_textName;
    
    // 상품 설명 텍스트.
    [SerializeField]
    private Text m_textDescription;
    
    // 구매 한계 설명 텍스트.
    [SerializeField]
    private Text m_textTip;
    
    // 구매 버튼.
    [SerializeField] private Button m_button = null;
    
    // 버튼 텍스트.
    [SerializeField]
    private Text m_textButton;
    
    // 배경 이미지.
    [SerializeField]
    private Image m_imageBackground;

        
    // 판매 중인 상품 정보.
    private DSClientData.StoreProductInfo m_info;
        
    // 판매 중인 상품 기획 데이터.
    private StorePackageData m_data;

    // 구입 버튼 선택시 사용할 이벤트.
    private Action<DSClientData.StoreProductInfo> m_selectPurchaseButton;


    /// <summary>
    /// 구입 버튼 선택시 호출될 이벤트 설정(데이터를 갱신)
    /// </summary>
    /// <param name="selectPurchaseButton"> 이벤트 데이터 </param>
    public void SetSelectPurchaseButtonEvent(Action<DSClientData.StoreProductInfo> selectPurchaseButton)
    {
        m_selectPurchaseButton = selectPurchaseButton;
    }

    /// <summary>
    /// 판매 상품 정보 셋팅
    /// </summary>
    /// <param name="info">판매 상품 정보</param>
    /// <param name="defaultBackgroundSprite">default 백그라운드 스프라이트</param>
    public void SetProductInfo(DSClientData.StoreProductInfo info, Sprite defaultBackgroundSprite)
    {

        // Cells are reused by the scroll view, so the alternating background is reset on every
        // call.
        m_imageBackground.sprite = defaultBackgroundSprite;
        
        m_info = info;
        // The indexer throws when the id is not in the package sheet; the parent list only keeps
        // ids that are present.
        m_data = LogicDataManager.Instance.StorePackageDataStorage.StorePackageDataDict[info.storeProductDataId];

        m_imageIcon.sprite = Resources.Load<Sprite>($"Icon/{m_data.icon}");
        m_textName.text = LogicDataManager.Instance.StringBagStorage.GetString(m_data.name);
        m_textDescription.text = LogicDataManager.Instance.StringBagStorage.GetString(m_data.desc);

        // iap_id links the package to its billing row, which supplies the store product id.
        var iap = LogicDataManager.Instance.StoreIAPDataStorage.StoreIAPDataDict[m_data.iap_id];
        StockType stockType = (StockType)m_data.buy_type;

        var id = iap.GetProductID();
        var productMetaData = IAPManager.Instance.GetMetaData(id);
        var priceString = string.Empty;

        // With no live metadata, for example before the store has loaded, the last saved price
        // string is used.
        if (null == productMetaData)
        {
			priceString = IAPManager.Instance.LoadPriceString(id, iap);
        }
		else
		{
			priceString = productMetaData.localizedPriceString;
            // The live price is saved so later calls without metadata can still show it.
            IAPManager.Instance.SavePriceString(id, productMetaData.localizedPriceString);
		}

        // Limited types show "(sold/limit)" under the price, e.g. 1 bought of 3 gives "(1/3)";
        // unlimited shows the price alone.
        switch (stockType)
        {
            case StockType.kNolimit:
                m_textTip.text = string.Empty;
				m_textButton.text = priceString;
                break;

            case StockType.kDaily:
                m_textTip.text = LogicDataManager.Instance.StringBagStorage.GetString("ui_productpurchaselimit_daily");
                m_textButton.text = string.Format("{0}\n({1}/{2})", priceString, info.soldCount, m_data.buy_value);
                break;

            case StockType.kMonthly:
                m_textTip.text = LogicDataManager.Instance.StringBagStorage.GetString("ui_productpurchaselimit_monthly");
                m_textButton.text = string.Format("{0}\n({1}/{2})", priceString, info.soldCount, m_data.buy_value);
                break;

            case StockType.kDays:
                m_textTip.text = LogicDataManager.Instance.StringBagStorage.GetString("ui_productpurchaselimit_special");
                m_textButton.text = string.Format("{0}\n({1}/{2})", priceString, info.soldCount, m_data.buy_value);
                break;
        }
    }

    /// <summary>
    /// 구입 버튼 클릭 이벤트 
    /// </summary>
    public void OnClickPurchaseButton()
    {
        // The sound plays even when no callback is set.
        SoundManager.Instance.PlaySFX(DSAudioClipBox.GetAudioClip(AudioClipType.bt_activeSkill));

        if (null != m_selectPurchaseButton)
        {
            m_selectPurchaseButton.Invoke(m_info);
        }
    }
}
