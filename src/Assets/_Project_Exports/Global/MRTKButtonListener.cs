/*
 * Connects four actions to an MRTK button. Focus on and off go through an
 * InteractableOnFocusReceiver, and press and release go through an InteractableOnPressReceiver.
 * When a PressableButtonHoloLens2 is given, press and release are also hooked to its ButtonPressed
 * and ButtonReleased events. RemoveListener takes the same arguments, removes those actions, and
 * leaves the receivers in place.
 */
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine.Events;

/// <summary>
/// MRTK按钮监听：进入/离开对应Interactable的聚焦，按下/抬起对应Interactable的按压和PressableButton的按钮事件
/// </summary>
public static class MRTKButtonListener
{
    /// <summary>
    /// 添加按钮监听，pressableButton为空时只监听Interactable
    /// </summary>
    public static void AddListener(Interactable interactable, PressableButtonHoloLens2 pressableButton,
        UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
    {
        // Reuses the first receiver of that type already on the Interactable and adds one only if
        // none exists, so several callers share one receiver.
        InteractableOnFocusReceiver focusReceiver = interactable.GetReceiver<InteractableOnFocusReceiver>() ??
                                                    interactable.AddReceiver<InteractableOnFocusReceiver>();
        focusReceiver.OnFocusOn.AddListener(enter);
        focusReceiver.OnFocusOff.AddListener(exit);
        InteractableOnPressReceiver pressReceiver = interactable.GetReceiver<InteractableOnPressReceiver>() ??
                                                    interactable.AddReceiver<InteractableOnPressReceiver>();
        pressReceiver.OnPress.AddListener(pressed);
        pressReceiver.OnRelease.AddListener(release);
        // With a null pressableButton, press and release come only from the Interactable's press
        // receiver.
        if (pressableButton == null) return;
        pressableButton.ButtonPressed.AddListener(pressed);
        pressableButton.ButtonReleased.AddListener(release);
    }

    /// <summary>
    /// 移除按钮监听，参数与添加时相同，动作为空时不移除
    /// </summary>
    public static void RemoveListener(Interactable interactable, PressableButtonHoloLens2 pressableButton,
        UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
    {
        // Looks the receiver up without adding one; the null-conditional calls make removal a
        // no-op when it is absent, but interactable itself must not be null.
        InteractableOnFocusReceiver focusReceiver = interactable.GetReceiver<InteractableOnFocusReceiver>();
        focusReceiver?.OnFocusOn.RemoveListener(enter);
        focusReceiver?.OnFocusOff.RemoveListener(exit);
        InteractableOnPressReceiver pressReceiver = interactable.GetReceiver<InteractableOnPressReceiver>();
        pressReceiver?.OnPress.RemoveListener(pressed);
        pressReceiver?.OnRelease.RemoveListener(release);
        if (pressableButton == null) return;
        pressableButton.ButtonPressed.RemoveListener(pressed);
        pressableButton.ButtonReleased.RemoveListener(release);
    }
}
