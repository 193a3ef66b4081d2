using UnityEngine;

namespace PelbeLor.Reso.Resource.Tools
{
    /// <summary>
    /// Resources/Icon 아래의 아이콘 스프라이트를 불러옵니다.
    /// </summary>
    public static class IconSprite
    {
        public static Sprite Load(string name)
        {
            return Resources.Load<Sprite>($"Icon/{name}");
        }
    }
}
