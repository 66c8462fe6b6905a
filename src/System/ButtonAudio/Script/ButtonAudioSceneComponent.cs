/*
 * Plays the button press and unpress clips as one-shots on this object's own AudioSource, which
 * StartComponent fetches. The two private handlers are reached through listener events, so
 * StartComponent must have run first.
 */
using DltFramework;
using UnityEngine;

/// <summary>
/// 按钮音效：用自己的AudioSource播放，不打断语音讲解
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ButtonAudioSceneComponent : SceneComponent
{
    public AudioClip buttonPressAudio;
    public AudioClip buttonUnpressAudio;
    private AudioSource audioSource;

#region 生命周期

    public override void StartComponent()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public override void EndComponent()
    {
    }

#endregion

#region 事件监听

    [AddListenerEvent]
    private void PlayButtonPressAudio()
    {
        audioSource.PlayOneShot(buttonPressAudio);
    }

    [AddListenerEvent]
    private void PlayButtonUnpressAudio()
    {
        audioSource.PlayOneShot(buttonUnpressAudio);
    }

#endregion
}
