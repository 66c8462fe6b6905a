// Stand-in for the headset's hands and gaze (MRTK 2 has an input simulation for the editor): focus, press,
// release, a far click and a near touch on the Interactable at a scene path. A disabled component, or one
// on an inactive object, gets no input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Microsoft.MixedReality.Toolkit.UI
{
    public static class InputSimulation
    {
        public static void Focus(string path) => Focus(Target(path), true);

        public static void Unfocus(string path) => Focus(Target(path), false);

        public static void Press(string path)
        {
            Interactable interactable = Target(path);
            if (interactable == null) return;
            foreach (InteractableOnPressReceiver receiver in interactable.Receivers<InteractableOnPressReceiver>())
            {
                receiver.OnPress.Invoke();
            }
        }

        public static void Release(string path)
        {
            Interactable interactable = Target(path);
            if (interactable == null) return;
            foreach (InteractableOnPressReceiver receiver in interactable.Receivers<InteractableOnPressReceiver>())
            {
                receiver.OnRelease.Invoke();
            }

            if (interactable.HasFocus)
            {
                interactable.OnClick.Invoke();
            }
        }

        /// <summary>A far click: focus, press, release, the loop run, focus off.</summary>
        public static void Click(string path)
        {
            Focus(path);
            Press(path);
            Release(path);
            PlayerLoop.RunUntilIdle();
            Unfocus(path);
        }

        /// <summary>A finger touches the object, pushes its button if it has one, and leaves.</summary>
        public static void Touch(string path)
        {
            Interactable interactable = Target(path);
            if (interactable == null) return;
            PressableButtonHoloLens2 button = interactable.gameObject.FindComponent<PressableButtonHoloLens2>();
            if (button != null) button.IsTouching = true;
            foreach (InteractableOnTouchReceiver receiver in interactable.Receivers<InteractableOnTouchReceiver>())
            {
                receiver.OnTouchStart.Invoke();
            }

            if (button == null) return;
            button.ButtonPressed.Invoke();
            button.ButtonReleased.Invoke();
            PlayerLoop.RunUntilIdle();
            button.IsTouching = false;
        }

        private static void Focus(Interactable interactable, bool focus)
        {
            if (interactable == null) return;
            interactable.HasFocus = focus;
            foreach (InteractableOnFocusReceiver receiver in interactable.Receivers<InteractableOnFocusReceiver>())
            {
                (focus ? receiver.OnFocusOn : receiver.OnFocusOff).Invoke();
            }
        }

        private static Interactable Target(string path)
        {
            GameObject target = SceneManager.Find(path);
            if (target == null)
            {
                throw new ArgumentException("nothing at " + path);
            }

            Interactable interactable = target.FindComponent<Interactable>();
            return interactable != null && interactable.enabled && target.activeInHierarchy ? interactable : null;
        }
    }
}
