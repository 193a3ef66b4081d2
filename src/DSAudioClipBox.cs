using PelbeLor.Library;
using UnityEngine;

/// <summary>
/// 효과음 클립을 Resources/Sound 에서 불러옵니다.
/// </summary>
public static class DSAudioClipBox
{
    public static AudioClip GetAudioClip(AudioClipType type)
    {
        return ResourceManager.Instance.Load<AudioClip>($"Sound/{type}");
    }
}
