/*
 * Sets this object's drawing order on Start. UI objects get a Canvas with overrideSorting and the
 * given sortingOrder; other objects have every Renderer below them set to that order. UITipStrings
 * holds fixed prompt texts, some with {0} and {1} placeholders for formatting.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

	public int order;
	public bool isUI = true;
	// Use this for initialization
	void Start () {
		setDepth ();
	}
	
	void setDepth () {
		if (isUI) {
			var c = GetComponent<Canvas> ();
			if (c == null) {
				// A Canvas is added when missing, because overrideSorting and sortingOrder exist
				// only on a Canvas.
				c = gameObject.AddComponent<Canvas> ();
			} 
			c.overrideSorting = true;
			c.sortingOrder = order;
		} else {
				// GetComponentsInChildren includes this object's own Renderer and, by default,
				// only active children.
				var renders = GetComponentsInChildren<Renderer> ();
				foreach (var render in renders) {
					render.sortingOrder = order;
				}
		}
		
	}
		/// <summary>
		/// A context menu entry that reapplies the order in the editor after the value changes.
		/// </summary>
		[ContextMenu("刷新")]
		void reSet(){
			setDepth ();
		}
}








public class UITipStrings{

	//这是退出游戏的提示语句
	public const string Exit = "确认退出游戏？";
	public const string NeedModel = "请先联网下载模型!";
	public const string OutofInternet = "没有网络连接";
	//送达的名词
	public const string DeliverLeftTime = "还有X送达";
    public const string TryEnd = "{0:%s}试用已过期，{1:%s}即可获得,是否立即购买？";
    public const string unlockDiscount = "{0:%s}即可永久获得{1:%s},是否立即购买？";
    public const string NeedBuyRole = "尚未购买{0:%s},是否花费{1:%s}立即购买？";

}
