using System;
using System.Collections.Generic;

/// <summary>
/// 游戏事件。在GameEventDispatcher中的listener里调用
/// 注意：要发送事件的话，创建新的GameEvent实例通知，不要直接修改GameEvent
/// 这样在每个listener里，可以设置自己的局部变量值，而不影响其它listener的内容
/// </summary>
public delegate void OnGameEvent(object sender, GameEvent evt);

/// <summary>
/// 事件派发器
/// </summary>
public class GameEventDispatcher
{
	private static Dictionary<string , List<OnGameEvent>> events = new Dictionary<string, List<OnGameEvent>> ();

	/// <summary>
	/// 派发事件
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="evt">Evt.</param>
	public static void dispatcherEvent(object sender , GameEvent evt){
		// While dispatching, removals are queued rather than applied. So a listener can
		// unsubscribe itself without changing the list mid-loop.
		if (evt == null) return;

		bool wasDispatching = isDispatching;
		isDispatching = true;
		
		if(events.ContainsKey(evt._TAG)){
			List<OnGameEvent> listeners = events[evt._TAG];
			// The count is taken before the loop, so listeners added during dispatch are not
			// called for this event.
			int count = listeners.Count;
			OnGameEvent listener;
			for(int i=0; i<count; i++){
				listener = listeners[i];
				if(listener != null){
					listener(sender , evt);
				}
			}
		}

		if (!wasDispatching && cacheRemove.Count > 0) {
			foreach(KeyValuePair<string ,OnGameEvent> item in cacheRemove)
			{
				if(events.ContainsKey(item.Key))	events[item.Key].Remove(item.Value);
				if(events.ContainsKey(item.Key))	events[item.Key].Remove(item.Value);
			}
			cacheRemove.Clear();
		}

		isDispatching = wasDispatching;
	}

	/// <summary>
	/// 添加事件监听
	/// </summary>
	/// <param name="tag">事件tag.</param>
	/// <param name="evt">Evt.</param>
	public static void addListener(string tag , OnGameEvent evt){
		if(!events.ContainsKey(tag)){
			events.Add(tag , new List<OnGameEvent>());
		}
		if(!events[tag].Contains(evt)){
			events[tag].Add(evt);
		}
	}

	/// <summary>
	/// 移除事件监听
	/// </summary>
	/// <param name="tag">事件tag.</param>
	/// <param name="evt">Evt.</param>
	public static void removeListener(string tag , OnGameEvent evt){
		// The removal is deferred while a dispatch runs and applied when the outermost dispatch ends.
		if(isDispatching){
			cacheRemove.Add(new KeyValuePair<string, OnGameEvent >(tag , evt) );
		}else{
			if(events.ContainsKey(tag)){
				if(events[tag].Contains(evt)){
					events[tag].Remove(evt);
				}
			}
		}
	}

	private static List<KeyValuePair<string ,OnGameEvent> > cacheRemove = new List<KeyValuePair<string, OnGameEvent> >();
	private static bool isDispatching = false;
}
