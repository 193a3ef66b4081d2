/*
 * Serializes each record with Newtonsoft JSON under a fixed PlayerPrefs key and reads it back the
 * same way. Every save writes the prefs to disk at once. The two store loads can return null. The
 * post and daily package loads put a new empty holder in place of missing data.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace DSClientData
{
    /// <summary>
    /// 사용자 데이터를 JSON 으로 PlayerPrefs 에 저장하고 불러옵니다. 저장된 적 없는 목록은 빈 목록입니다.
    /// </summary>
    public static class ClientSaveData
    {
        private static T load<T>(string key)
        {
            // Passing null as the default makes a missing key come back as null. That case returns
            // default(T) instead of reaching the JSON parser.
            string json = PlayerPrefs.GetString(key, null);
            return json == null ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        private static void save(string key, object data)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(data));
            // Flushing right after each set keeps a just-recorded purchase or post from depending
            // on a normal app exit to reach disk.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 저장된 적이 없으면 null 을 반환합니다.
        /// </summary>
        public static PackageStoreInfo LoadPackageStoreInfo()
        {
            return load<PackageStoreInfo>("PackageStoreInfo");
        }

        public static void SavePackageStoreInfo(PackageStoreInfo info)
        {
            save("PackageStoreInfo", info);
        }

        public static PackageStoreInfo LoadNormalStoreInfo()
        {
            // Uses the same PackageStoreInfo shape as the package store but its own key, so the
            // two stores' purchase records never mix.
            return load<PackageStoreInfo>("NormalStoreInfo");
        }

        public static void SaveNormalStoreInfo(PackageStoreInfo info)
        {
            save("NormalStoreInfo", info);
        }

        public static PostInfoList LoadPostInfoList()
        {
            // Unlike the store loads, this never returns null, so callers can add to postInfoList
            // directly.
            return load<PostInfoList>("PostInfoList") ?? new PostInfoList();
        }

        public static void SavePostInfoList(PostInfoList list)
        {
            save("PostInfoList", list);
        }

        public static DailyPackageContentList LoadDailyPackageContentList()
        {
            return load<DailyPackageContentList>("DailyPackageContentList") ?? new DailyPackageContentList();
        }

        public static void SaveDailyPackageContentList(DailyPackageContentList list)
        {
            save("DailyPackageContentList", list);
        }
    }
}
