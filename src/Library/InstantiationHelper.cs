using UnityEngine;

namespace PelbeLor.Library
{
    /// <summary>
    /// 프리팹을 부모 transform 아래에 생성합니다.
    /// </summary>
    public static class InstantiationHelper
    {
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            return Object.Instantiate(original, parent, worldPositionStays);
        }
    }
}
