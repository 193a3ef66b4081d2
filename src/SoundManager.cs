/*
 * Plays sound effects through one AudioSource added in Awake; PlayOneShot lets clips overlap
 * instead of cutting each other off.
 */
using PelbeLor.Library;
using UnityEngine;

/// <summary>
/// 효과음을 재생합니다.
/// </summary>
public class SoundManager : TMonoSingleton<SoundManager>
{
    private AudioSource m_audioSource;

    private void Awake()
    {
        m_audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySFX(AudioClip clip)
    {
        m_audioSource.PlayOneShot(clip);
    }
}
