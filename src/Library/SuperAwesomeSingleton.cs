global using BigInteger = System.Numerics.BigInteger;

using UnityEngine;

namespace SuperAwesome.Library
{
    /// <summary>
    /// The library's older name for PelbeLor.Library.TMonoSingleton: both give the same instance.
    /// </summary>
    public class TMonoSingleton<T> : PelbeLor.Library.TMonoSingleton<T> where T : MonoBehaviour
    {
    }
}
