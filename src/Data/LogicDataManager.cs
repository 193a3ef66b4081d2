/*
 * Each public storage property builds its storage on first read through ??=. It wraps the
 * Newtonsoft deserialization of the table's TextAsset, which it gets from ResourceManager. Later
 * reads return the cached object for the life of the singleton. StringBag is keyed by string,
 * GlobalValueData is a single object, and every other table is keyed by int id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PelbeLor.Library;
using UnityEngine;

/// <summary>
/// 기획 데이터 테이블을 처음 쓸 때 한 번 Resources/Data 에서 읽어 보관합니다.
/// </summary>
public class LogicDataManager : TMonoSingleton<LogicDataManager>
{
    private StringBagStorage m_stringBagStorage;
    private StoreDataStorage m_storeDataStorage;
    private StoreProductDataStorage m_storeProductDataStorage;
    private StorePackageDataStorage m_storePackageDataStorage;
    private StoreIAPDataStorage m_storeIAPDataStorage;
    private MailDataStorage m_mailDataStorage;
    private PassiveDataStorage m_passiveDataStorage;
    private PetDataStorage m_petDataStorage;
    private TreasureDataStorage m_treasureDataStorage;
    private GlobalValueDataStorage m_globalValueDataStorage;

    /// <summary>
    /// The ??= assigns only when the field is null, so each table is parsed at most once. JSON that
    /// deserializes to null still produces a non-null storage wrapping a null dictionary.
    /// </summary>
    public StringBagStorage StringBagStorage => m_stringBagStorage ??= new StringBagStorage { StringBagDict = load<Dictionary<string, string>>("StringBag") };
    public StoreDataStorage StoreDataStorage => m_storeDataStorage ??= new StoreDataStorage { StoreDataDict = load<Dictionary<int, StoreData>>("StoreData") };
    public StoreProductDataStorage StoreProductDataStorage => m_storeProductDataStorage ??= new StoreProductDataStorage { StoreProductDataDict = load<Dictionary<int, StoreProductData>>("StoreProductData") };
    public StorePackageDataStorage StorePackageDataStorage => m_storePackageDataStorage ??= new StorePackageDataStorage { StorePackageDataDict = load<Dictionary<int, StorePackageData>>("StorePackageData") };
    public StoreIAPDataStorage StoreIAPDataStorage => m_storeIAPDataStorage ??= new StoreIAPDataStorage { StoreIAPDataDict = load<Dictionary<int, StoreIAPData>>("StoreIAPData") };
    public MailDataStorage MailDataStorage => m_mailDataStorage ??= new MailDataStorage { MailDataDict = load<Dictionary<int, MailData>>("MailData") };
    public PassiveDataStorage PassiveDataStorage => m_passiveDataStorage ??= new PassiveDataStorage { PassiveDataDict = load<Dictionary<int, PassiveData>>("PassiveData") };
    public PetDataStorage PetDataStorage => m_petDataStorage ??= new PetDataStorage { PetDataDict = load<Dictionary<int, PetData>>("PetData") };
    public TreasureDataStorage TreasureDataStorage => m_treasureDataStorage ??= new TreasureDataStorage { TreasureDataDict = load<Dictionary<int, TreasureData>>("TreasureData") };
    /// <summary>
    /// The only table read as one object instead of a dictionary.
    /// </summary>
    public GlobalValueDataStorage GlobalValueDataStorage => m_globalValueDataStorage ??= new GlobalValueDataStorage { GlobalValueData = load<GlobalValueData>("GlobalValueData") };

    private T load<T>(string tableName)
    {
        // A missing asset makes Load return null, and reading .text then throws. The field stays
        // null, so the next access tries the load again.
        return JsonConvert.DeserializeObject<T>(ResourceManager.Instance.Load<TextAsset>($"Data/{tableName}").text);
    }
}
