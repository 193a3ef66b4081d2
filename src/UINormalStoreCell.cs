/*
 * Shows one product of the regular store and runs its purchase cooldown. SetProductInfo looks up
 * the product's sheet data by id, fills icon, name, reward text and stock-limit text, and picks
 * either the ad-view button or the cost button. When the last purchase plus cost_cooltime is still
 * in the future, Update counts down every frame on the ad button and re-enables it once the time
 * has passed. Purchases through the cost button only call back the delegate given to
 * SetSelectPurchaseButtonEvent, with the stored product info.
 */
using System;
using System.Collections.Generic;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;


public class UINormalStoreCell : MonoBehaviour
{
    // 아이템 아이콘 이미지.
    [SerializeField]
    private Image m_imageIcon;
    
    // 보상 타입 이미지.
    [SerializeField]
    private Image m_imageReward;
    
    // 보상 타입 이미지 리스트.
    [SerializeField]
    private List<Sprite> m_spriteCostType = null;

    // 상품 이름 텍스트.
    [SerializeField]
    private Text m_textName;
    
    // 상품 설명 텍스트.
    [SerializeField]
    private Text m_textDescription;
    
    // 구매 한계 설명 텍스트.
    [SerializeField]
    private Text m_textTip;
    
    // 광고 시청 버튼.
    [SerializeField] private Button m_buttonViewAd = null;
    
    // 유효한 버튼 스프라이트.
    [SerializeField]
    private Sprite m_spriteEnableButton = null;
    
    // 비활성화 된 버튼 스프라이트.
    [SerializeField]
    private Sprite m_spriteDisableButton = null;
    
    // 버튼 텍스트.
    [SerializeField]
    private Text m_textButton;
    
    // 아이템 쿨타임 오브젝트.
    [SerializeField]
    private GameObject m_objectCooltime;
    
    // 구입 쿨타임 텍스트.
    [SerializeField]
    private Text m_textCooltime;
    
    // 배경 이미지.
    [SerializeField]
    private Image m_imageBackground;
    
    // 과금 버튼.
    [SerializeField]
    private CostButton m_costButton;



        
    // 판매 중인 상품 정보.
    private DSClientData.StoreProductInfo m_info;
        
    // 판매 중인 상품 기획 데이터.
    private StoreProductData m_data;
        
    // 구입 버튼의 비활성화 여부.
    private bool m_isPurchaseButtonDisabled;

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
    /// 판매 상품 갱신함수
    /// </summary>
    private void Update()
    {
        // Stays idle until SetProductInfo has run and a cooldown is active.
        if (null != m_info && m_isPurchaseButtonDisabled)
        {
            // Remaining cooldown is last purchase time plus cost_cooltime seconds, minus the
            // current UTC time from ClientTimeManager.
            TimeSpan tempTimeSpan = (m_info.lastPurchaseTime.AddSeconds(m_data.cost_cooltime)
                                     - ClientTimeManager.Instance.UtcTime);

            if (tempTimeSpan.TotalSeconds > 0)
            {
                // The interactable check makes the sprite swap and object activation happen once,
                // on the first frame of the cooldown, not every frame.
                if (m_buttonViewAd.interactable)
                {
                    m_buttonViewAd.interactable = false;
                    m_buttonViewAd.image.sprite = m_spriteDisableButton;
                    m_objectCooltime.SetActive(true);   
                }

                // Hours are folded into minutes, so 1h 5m 30s left shows "65:30" and 4m 7s shows
                // "04:07".
                m_textCooltime.text = string.Format("{0:00}:{1:00}",
                    tempTimeSpan.Hours >= 1 ? tempTimeSpan.Hours * 60 + tempTimeSpan.Minutes : tempTimeSpan.Minutes,
                    tempTimeSpan.Seconds);
            }
            else if(tempTimeSpan.TotalSeconds <= 0)
            {
                // The button is restored only if the cooldown branch turned it off, and the flag
                // is then cleared so Update stops.
                if (!m_buttonViewAd.interactable)
                {
                    m_buttonViewAd.interactable = true;
                    m_buttonViewAd.image.sprite = m_spriteEnableButton;
                    m_objectCooltime.SetActive(false);    
                }
                    
                m_isPurchaseButtonDisabled = false;
            }
        }
    }

    /// <summary>
    /// 판매 상품 정보 셋팅
    /// </summary>
    /// <param name="info">판매 상품 정보</param>
    /// <param name="defaultBackgroundSprite">default 백그라운드 스프라이트</param>
    public void SetProductInfo(DSClientData.StoreProductInfo info, Sprite defaultBackgroundSprite)
    {

        // Parent lists pass alternating backgrounds, so the sprite is reset on every call for a
        // reused cell.
        m_imageBackground.sprite = defaultBackgroundSprite;
        
        m_info = info;
        // The dictionary indexer throws if storeProductDataId has no sheet row.
        m_data = LogicDataManager.Instance.StoreProductDataStorage.StoreProductDataDict[info.storeProductDataId];

        m_isPurchaseButtonDisabled =
            m_info.lastPurchaseTime.AddSeconds(m_data.cost_cooltime) > ClientTimeManager.Instance.UtcTime;

        // While the cooldown still runs, the button's disabled look is left to Update, which
        // switches it on the next frame.
        if (!m_isPurchaseButtonDisabled)
        {
            m_objectCooltime.SetActive(false);
            m_buttonViewAd.interactable = true;
            m_buttonViewAd.image.sprite = m_spriteEnableButton;
        }

        m_imageIcon.sprite = Resources.Load<Sprite>($"Icon/{m_data.icon}");
        m_textName.text = LogicDataManager.Instance.StringBagStorage.GetString(m_data.name);

        // 재화 타입
        if(CostType.kGold == (CostType)m_data.type)
        {
            // Cost types are 1-based in the sprite list, so type n uses entry n - 1.
            CommonLogic.EnableSprite(m_imageReward, m_spriteCostType[m_data.type - 1]);
            m_imageReward.rectTransform.sizeDelta = new Vector2(30, 30);

            var normalDungeon = DungeonManager.Instance.GetNormalDungeon();
            var scaling = LogicDataManager.Instance.GlobalValueDataStorage.GlobalValueData.store_ads_gold_value * 0.01;
            // With count 100, store_ads_gold_value 110 (scaling 1.1) and level 3, the amount is
            // 100 * 1.1^2 = 121; at level 1 it is just 100.
            var amount = normalDungeon.Level > 1 ? m_data.count * Math.Pow(scaling, normalDungeon.Level - 1) : (double)m_data.count;
            m_textDescription.text = string.Format("+{0}", CommonLogic.ConvertScalingNumber(amount, (CostType)m_data.type));
        }
        else if (m_spriteCostType.Count > m_data.type)
        {
            CommonLogic.EnableSprite(m_imageReward, m_spriteCostType[m_data.type - 1]);
            m_imageReward.rectTransform.sizeDelta = new Vector2(30, 30);
            m_textDescription.text = string.Format("+{0}", CommonLogic.ConvertScalingNumber(m_data.count, (CostType)m_data.type));
        }
        // 패시브
        else if (CostType.kPassive == (CostType)m_data.type)
        { 
            // Passives show no reward icon; the zero size collapses its space in the layout.
            CommonLogic.DisableSprite(m_imageReward);
            m_imageReward.rectTransform.sizeDelta = Vector2.zero;
            // type_id, not the product id, selects the passive row whose description is shown.
            PassiveData passiveData = 
                    LogicDataManager.Instance.PassiveDataStorage.PassiveDataDict[m_data.type_id];
            
            m_textDescription.text = LogicDataManager.Instance.StringBagStorage.GetString(passiveData.desc);
        }

        // Limited stock types append "(sold/stock)" to both buttons, e.g. 2 sold of 5 shows
        // "(2/5)".
        switch ((StockType)m_data.stock_type)
        {
            case StockType.kNolimit:
                m_textTip.text = string.Empty;
                m_textButton.text = LogicDataManager.Instance.StringBagStorage.GetString("button_ads_view");
                m_costButton.SetName(LogicDataManager.Instance.StringBagStorage.GetString("ui_button_purchase"));
                break;

            case StockType.kDaily:
                m_textTip.text = LogicDataManager.Instance.StringBagStorage.GetString("ui_productpurchaselimit_daily");
                m_textButton.text = string.Format(
                    "{0}\n({1}/{2})",
                    LogicDataManager.Instance.StringBagStorage.GetString("button_ads_view"),
                    info.soldCount,
                    m_data.stock);
                m_costButton.SetName($"{LogicDataManager.Instance.StringBagStorage.GetString("ui_button_purchase")}({info.soldCount}/{m_data.stock})");
                break;

            case StockType.kMonthly:
                m_textTip.text =
                    LogicDataManager.Instance.StringBagStorage.GetString("ui_productpurchaselimit_monthly");
                m_textButton.text = string.Format("{0}\n({1}/{2})", LogicDataManager.Instance.StringBagStorage.GetString("button_ads_view"), info.soldCount, m_data.stock);
                m_costButton.SetName($"{LogicDataManager.Instance.StringBagStorage.GetString("ui_button_purchase")}({info.soldCount}/{m_data.stock})");
                break;
        }

        var costType = (CostType)m_data.cost_type;
        
        // Ad-view products show only the ad button; every other cost type shows the cost button
        // wired to OnClickPurchaseButton.
        if (CostType.kViewAD == costType)
        {
            m_costButton.gameObject.SetActive(false);
            m_buttonViewAd.gameObject.SetActive(true);
        }
        else
        {
            m_buttonViewAd.gameObject.SetActive(false);
            m_costButton.SetCost(costType, m_data.cost_value);
            m_costButton.SetButton(OnClickPurchaseButton);
            m_costButton.gameObject.SetActive(true);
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
