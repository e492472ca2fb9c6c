// Plain stand-in for the Unity engine's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems).
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current
        {
            get { return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Select(Host.objects, o => o.GetComponent<EventSystem>()), e => e != null && e.gameObject.activeInHierarchy); }
        }

        /// <summary>True while the pointer pressed an object of the UI (one under a Canvas).</summary>
        public bool IsPointerOverGameObject()
        {
            return Host.pressedUI;
        }
    }
}
