// Stand-in for MRTK 2's Interactable and its receivers (Microsoft.MixedReality.Toolkit.UI, a Unity package not
// served by any registry). The device's input reaches it through InputSimulation.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Microsoft.MixedReality.Toolkit.UI
{
    public class Interactable : MonoBehaviour
    {
        public UnityEvent OnClick = new UnityEvent();
        public List<InteractableEvent> InteractableEvents = new List<InteractableEvent>();

        public bool HasFocus { get; internal set; }

        public T AddReceiver<T>() where T : ReceiverBase, new()
        {
            T receiver = new T();
            InteractableEvents.Add(new InteractableEvent { Receiver = receiver });
            return receiver;
        }

        public T GetReceiver<T>() where T : ReceiverBase => InteractableEvents.Select(e => e.Receiver).OfType<T>().FirstOrDefault();

        internal IEnumerable<T> Receivers<T>() => InteractableEvents.Select(e => e.Receiver).OfType<T>().ToList();

        /// <summary>As the scene's valves are set up: one event whose receiver is a touch receiver.</summary>
        internal override void SetUpPlaceholder()
        {
            AddReceiver<InteractableOnTouchReceiver>();
        }
    }

    public class InteractableEvent
    {
        public ReceiverBase Receiver;
    }

    public abstract class ReceiverBase
    {
    }

    public class InteractableOnFocusReceiver : ReceiverBase
    {
        public UnityEvent OnFocusOn = new UnityEvent();
        public UnityEvent OnFocusOff = new UnityEvent();
    }

    public class InteractableOnPressReceiver : ReceiverBase
    {
        public UnityEvent OnPress = new UnityEvent();
        public UnityEvent OnRelease = new UnityEvent();
    }

    public class InteractableOnTouchReceiver : ReceiverBase
    {
        public UnityEvent OnTouchStart = new UnityEvent();
    }

    /// <summary>Near-interaction button: a finger touches it, pushes it (pressed) and lets go (released).</summary>
    public class PressableButtonHoloLens2 : MonoBehaviour
    {
        public UnityEvent ButtonPressed = new UnityEvent();
        public UnityEvent ButtonReleased = new UnityEvent();

        public bool IsTouching { get; internal set; }
    }

    public class BoundingBox : MonoBehaviour
    {
    }
}

namespace Microsoft.MixedReality.Toolkit.CameraSystem
{
}
