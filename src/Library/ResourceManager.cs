using UnityEngine;

namespace PelbeLor.Library
{
    /// <summary>
    /// Resources 폴더의 리소스를 불러옵니다.
    /// </summary>
    public class ResourceManager : TMonoSingleton<ResourceManager>
    {
        public T Load<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
