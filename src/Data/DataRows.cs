/*
 * Declares one row class per design table and one storage class that holds that table's rows in a
 * dictionary. LogicDataManager fills each storage with Newtonsoft JSON, so the field names here
 * are what bind the JSON keys. Renaming a field silently leaves it at its default value.
 */
using System.Collections.Generic;

// 기획 데이터 테이블의 행과 저장소입니다. 각 테이블은 Resources/Data/<이름>.json 에서 id 를 키로 읽습니다.

public class StringBagStorage
{
    public Dictionary<string, string> StringBagDict;

    /// <summary>
    /// 키에 해당하는 문자열을 반환합니다. 없는 키는 키 그대로 반환합니다.
    /// </summary>
    public string GetString(string key)
    {
        string value;
        // A null key returns null instead of throwing, because TryGetValue would throw on a null
        // key. For example, GetString("button_ok") gives the table text when present, else
        // "button_ok" itself.
        return key != null && StringBagDict.TryGetValue(key, out value) ? value : key;
    }
}

public class StoreData
{
    public string name;
}

public class StoreDataStorage
{
    public Dictionary<int, StoreData> StoreDataDict;
}

public class StoreProductData
{
    public int open;
    public int order;
    public string name;
    public string icon;
    public int type;
    public int type_id;
    public long count;
    /// <summary>
    /// Holds a StockType value as an int. A row without it reads 0, which is kNolimit.
    /// </summary>
    public int stock_type;
    public int stock;
    /// <summary>
    /// Holds a CostType value as an int.
    /// </summary>
    public int cost_type;
    public double cost_value;
    public double cost_cooltime;
}

public class StoreProductDataStorage
{
    public Dictionary<int, StoreProductData> StoreProductDataDict;
}

public class StorePackageContent
{
    public int give_type;
    public int give_value;
    public int mail;
    public int reward_type;
    public int reward_product;
    public double reward_count;
}

public class StorePackageData
{
    public int open;
    public int order;
    public string name;
    public string desc;
    public string icon;
    public int buy_type;
    public int buy_value;
    public int iap_id;
    /// <summary>
    /// Stays null when a JSON row lacks contents.
    /// </summary>
    public List<StorePackageContent> contents;
}

public class StorePackageDataStorage
{
    public Dictionary<int, StorePackageData> StorePackageDataDict;
}

public class StoreIAPData
{
    public string product_id;
    /// <summary>
    /// IAPManager.LoadPriceString returns this text when no price string was saved for the product.
    /// </summary>
    public string price;

    /// <summary>
    /// IAPManager.IAPReadyRequest passes this id to the store purchase.
    /// </summary>
    public string GetProductID()
    {
        return product_id;
    }
}

public class StoreIAPDataStorage
{
    public Dictionary<int, StoreIAPData> StoreIAPDataDict;
}

public class MailData
{
    public string name;
    public string desc;
    public string popup;
    public double time_limit;
}

public class MailDataStorage
{
    public Dictionary<int, MailData> MailDataDict;
}

public class PassiveData
{
    /// <summary>
    /// The Passive constructor casts this to PassiveConditionType, and target_type to
    /// PassiveTargetType.
    /// </summary>
    public int condition_type;
    public int target_type;
    public string desc;
    public string icon;
}

public class PassiveDataStorage
{
    public Dictionary<int, PassiveData> PassiveDataDict;
}

public class PassiveGroupData
{
    public int passive_id;
}

public class PetData
{
    public int id;
    public string name;
    public string portrait;
    public int symbol;
    public int grade;
}

public class PetDataStorage
{
    public Dictionary<int, PetData> PetDataDict;
}

public class TreasureData
{
    public int id;
    public string name;
    public string icon;
}

public class TreasureDataStorage
{
    public Dictionary<int, TreasureData> TreasureDataDict;
}

public class GlobalValueData
{
    public double store_ads_gold_value;
    public double start_gold;
    public double start_gem;
}

public class GlobalValueDataStorage
{
    /// <summary>
    /// A single row rather than a dictionary, because the GlobalValueData JSON is deserialized as
    /// one object.
    /// </summary>
    public GlobalValueData GlobalValueData;
}

/// <summary>
/// 보상 하나: target 은 CostType, option 은 펫, 유물, 패시브의 id, count 는 수량(패시브는 레벨)입니다.
/// </summary>
public class RandomTableTargetData
{
    public int target;
    public int option;
    public double count;
}

public class TutorialData
{
    public string title;
    public string desc;
}

public class ContentsRankData
{
    public long rank_min;
    public long rank_max;
    public int reward_type;
    public double reward_count;
}
