/*
 * Holds the user records kept on the device: store purchase counts, client posts with their
 * rewards, daily package schedules and attendance entries. Each list holder starts with an empty
 * list, so a newly constructed holder never has a null list.
 */
using System;
using System.Collections.Generic;

// 기기에 저장하는 사용자 데이터입니다. ClientSaveData 가 JSON 으로 PlayerPrefs 에 저장합니다.
namespace DSClientData
{
    public class StoreProductInfo
    {
        public int storeProductDataId;
        public int soldCount;
        public DateTime lastPurchaseTime;
    }

    public class PackageStoreInfo
    {
        public List<StoreProductInfo> products = new List<StoreProductInfo>();
    }

    public class PostRewardInfo
    {
        public int id;
        public int costType;
        public double amount;
    }

    /// <summary>
    /// 클라이언트 우편: 제목과 내용은 기본으로 문자열 테이블의 키입니다.
    /// </summary>
    public class PostInfo
    {
        public DateTime expiredTime;
        public string titleKey;
        /// <summary>
        /// Defaults to true, so a post deserialized from JSON that lacks this field still treats
        /// titleKey as a string-table key. messageUseStringKey works the same way.
        /// </summary>
        public bool titleUseStringKey = true;
        public string messageKey;
        public bool messageUseStringKey = true;
        public PostRewardInfo rewardInfo;
    }

    public class PostInfoList
    {
        public List<PostInfo> postInfoList = new List<PostInfo>();
    }

    /// <summary>
    /// 기간제 패키지: 구매일(resetTimeOfPurchaseDay)이 1일째이며, totalReceiveCount 일째까지 날마다 그날의 우편을 받습니다.
    /// </summary>
    public class DailyPackageContent
    {
        /// <summary>
        /// Day numbers for the package count from this reset time, not from the exact purchase
        /// moment.
        /// </summary>
        public DateTime resetTimeOfPurchaseDay;
        public DateTime lastReceivedTime;
        public int rewardId;
        public int costType;
        public int amount;
        /// <summary>
        /// Counts the daily posts already delivered, out of totalReceiveCount.
        /// </summary>
        public int receivedCount;
        public int totalReceiveCount;
        public int mailId;
    }

    public class DailyPackageContentList
    {
        /// <summary>
        /// The field name is the JSON key in saved data, spelling included, so renaming it stops
        /// earlier saves from loading into this list.
        /// </summary>
        public List<DailyPackageContent> dailyPacakgeContentList = new List<DailyPackageContent>();
    }

    public class RewardPassiveInfo
    {
        public int passiveId;
        public int passiveLevel;
    }

    public class AttendanceInfo
    {
        public int day;
        public int costType;
        public double amount;
    }

    public class AttendanceInfoList
    {
        public List<AttendanceInfo> attendanceInfoList = new List<AttendanceInfo>();
    }
}
