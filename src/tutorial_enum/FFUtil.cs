using UnityEngine.Events;

namespace tutorial_enum
{
    /// <summary>
    /// 事件监听的添加和移除。添加前先移除同一个监听，重复添加也只会调用一次
    /// </summary>
    public static class FFUtil
    {
        public static void AddListener(UnityEvent evt, UnityAction call)
        {
            evt.RemoveListener(call);
            evt.AddListener(call);
        }

        public static void RemoveListener(UnityEvent evt, UnityAction call)
        {
            evt.RemoveListener(call);
        }

        public static void AddListener<T>(UnityEvent<T> evt, UnityAction<T> call)
        {
            evt.RemoveListener(call);
            evt.AddListener(call);
        }

        public static void RemoveListener<T>(UnityEvent<T> evt, UnityAction<T> call)
        {
            evt.RemoveListener(call);
        }
    }
}
