// Stand-in for UnityEngine.EventSystems (engine stand-in): pointer handlers that the start's taps call, as the event system would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>The scene's event system: the first enabled one is current; it keeps the selected object.</summary>
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        static EventSystem() { StandIn.Engine.Resetting += systems.Clear; }

        GameObject selected;
        public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }
        public GameObject currentSelectedGameObject { get { return selected; } }
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

        protected override void OnEnable() { systems.Add(this); }
        protected override void OnDisable() { systems.Remove(this); }
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public GameObject pointerEnter { get; set; }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
    }

    public static class ExecuteEvents
    {
        /// <summary>The first object from target up to its root that has an active handler of type T.</summary>
        public static GameObject GetEventHandler<T>(GameObject target) where T : IEventSystemHandler
        {
            for (Transform t = target?.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Any()) return t.gameObject;
            return null;
        }

        static IEnumerable<T> Handlers<T>(GameObject go)
        {
            return go.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled);
        }

        public static bool Execute<T>(GameObject target, BaseEventData data, Action<T, BaseEventData> functor) where T : IEventSystemHandler
        {
            bool any = false;
            foreach (T h in Handlers<T>(target).ToList())
            {
                any = true;
                try { functor(h, data); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return any;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData data, Action<T, BaseEventData> functor) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null) Execute(handler, data, functor);
            return handler;
        }

        public static readonly Action<IPointerDownHandler, BaseEventData> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static readonly Action<IPointerUpHandler, BaseEventData> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static readonly Action<IPointerClickHandler, BaseEventData> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);

        /// <summary>A finger's tap on the object: down, up and click, each to the first handler up the hierarchy.
        /// As the input module does, a press off the selected control clears the selection first.</summary>
        public static bool Tap(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            EventSystem es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject != null && target.GetComponentInParent<UI.Selectable>()?.gameObject != es.currentSelectedGameObject)
                es.SetSelectedGameObject(null);
            var data = new PointerEventData { pointerEnter = target };
            GameObject down = ExecuteHierarchy(target, data, pointerDownHandler);
            ExecuteHierarchy(target, data, pointerUpHandler);
            GameObject click = ExecuteHierarchy(target, data, pointerClickHandler);
            return down != null || click != null;
        }
    }
}
