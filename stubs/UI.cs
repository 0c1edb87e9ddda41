// Stand-in of the Unity engine, written from what the game's scripts call: UI texts and buttons,
// their events, the event system's selection, and one placeholder type for each namespace that
// the scripts import and use nothing from.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void Awake() => current = this;

        /// <summary>
        /// Only records the object, while Unity also sends deselect and select events to the
        /// objects involved.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => SetSelectedGameObject(selected);
    }
}

namespace UnityEngine.Video
{
    internal class VideoPlaceholder
    {
    }
}

namespace UnityEngine.Rendering
{
    internal class RenderingPlaceholder
    {
    }
}

namespace UnityEngine.Rendering.Universal
{
    internal class UniversalPlaceholder
    {
    }
}

namespace TMPro
{
    internal class TextMeshProPlaceholder
    {
    }
}

namespace Cinemachine
{
    internal class CinemachinePlaceholder
    {
    }
}
