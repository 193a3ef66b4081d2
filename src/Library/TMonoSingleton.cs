/*
 * Instance caches one component per type T in a static field. On the first access, or after the
 * cached one is gone, it searches for an object named after T. If there is no such object or it
 * lacks T, it creates a new object with that name and adds T.
 */
using UnityEngine;

namespace PelbeLor.Library
{
    /// <summary>
    /// 씬에 하나만 존재하는 컴포넌트입니다. Instance는 타입 이름의 오브젝트를 찾고, 없으면 만듭니다.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T m_instance;

        public static T Instance
        {
            get
            {
                // Unity's overloaded == makes a destroyed component equal null, so a destroyed
                // singleton is found again or recreated on the next access.
                if (m_instance == null)
                {
                    // GameObject.Find sees only active objects, so an inactive object with this
                    // name leads to a second one being created.
                    GameObject found = GameObject.Find(typeof(T).Name);
                    m_instance = found != null ? found.GetComponent<T>() : null;
                    if (m_instance == null)
                    {
                        m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return m_instance;
            }
        }
    }
}
