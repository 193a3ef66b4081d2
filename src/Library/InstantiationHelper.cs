using UnityEngine;

namespace PelbeLor.Library
{
    /// <summary>
    /// 프리팹을 부모 transform 아래에 생성합니다.
    /// 엔진은 복제본 이름에 "(Clone)"을 붙이지만, 팝업 종류를 이름에서 읽으므로 프리팹 이름을 유지합니다.
    /// </summary>
    public static class InstantiationHelper
    {
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            GameObject clone = Object.Instantiate(original, parent, worldPositionStays);
            clone.name = original.name;
            return clone;
        }
    }
}
