/*
 * Stores loosely typed values by string key in separate stores, one per tag, each created on first
 * request by GameDataControl.Get and cached. Every typed setter creates the key's item on first
 * use, replaces its boxed value and calls CheckNeedSendEvent. That call sends a new
 * GameDataChangeEvent with the old and new values through GameEventDispatcher when the key is
 * registered. Registration is counted and shared by all stores, so a key stays registered until
 * UnRegisterGameDataEvent has run once for each RegisterGameDataEvent, or once with force.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据控制接口。
/// </summary>
public abstract class IGameDataControl
{
	public abstract void Clear(string key = "");
	public abstract void SetObj(string key, object value);
	public abstract object GetObj(string key, object defaultVal = null);
	public abstract void SetInt(string key, int value);
	public abstract int GetInt(string key, int defaultVal = -1);
	public abstract void SetFloat(string key, float value);
	public abstract float GetFloat(string key, float defaultVal = -1);
	public abstract void SetString(string key, string value);
	public abstract string GetString(string key, string defaultVal = "");
}

/// <summary>
/// 数据控制者。
/// </summary>
public class GameDataControl : IGameDataControl
{
	private string TAG = "";
	private DataControllCollection mDataCollection;
	private static Dictionary<string,GameDataControl> controls = new Dictionary<string, GameDataControl>();
	/// <summary>
	/// Keyed by data key alone, so a registered key sends events from every tag's store; controlTag
	/// in the event tells them apart.
	/// </summary>
	private static Dictionary<string , GameDataListenerRef> needSendEvtGameDataMap = new Dictionary<string,GameDataListenerRef> ();

	public static GameDataControl Get(string tag = "")
	{
		// The empty tag is the default store; a store, once created, stays in controls.
		if (!controls.ContainsKey (tag)) {
			controls[tag] = new GameDataControl(tag);
		}
		return controls[tag];
	}

	private GameDataControl(string tag)
	{
		TAG = tag;
		mDataCollection = new DataControllCollection();
	}

	public bool IsGameDataListener(string key)
	{
		return needSendEvtGameDataMap.ContainsKey (key);
	}

	/// <summary>
	/// 注册需要发送的游戏数据.
	/// </summary>
	public static int RegisterGameDataEvent(string key , string tag)
	{
		// A repeated registration only raises the count and keeps the tag given first; the new
		// count is returned, e.g. 2 after two calls.
		if (needSendEvtGameDataMap.ContainsKey (key)) {
			needSendEvtGameDataMap[key].registerCount++;
		}else{
			GameDataListenerRef data = new GameDataListenerRef();
			data.tag = tag;
			data.registerCount = 1;
			needSendEvtGameDataMap[key] = data;
		}
		return needSendEvtGameDataMap[key].registerCount;
	}

	public static bool UnRegisterGameDataEvent(string key , bool force)
	{
		// Returns true only while registrations remain: after two registrations the first call
		// returns true, and the second removes the key and returns false. force removes the key at
		// once; an unknown key gives false.
		if (needSendEvtGameDataMap.ContainsKey (key)) {
			if(force)
			{
				needSendEvtGameDataMap.Remove (key);
				return false;
			}

			GameDataListenerRef dta = needSendEvtGameDataMap[key];
			if((-- dta.registerCount) <= 0)
			{
				needSendEvtGameDataMap.Remove (key);
				return false;
			}
			else return true;
		}
		return false;
	}

	private static void CheckNeedSendEvent(string key , string controlTag , object oldVal , object newVal)
	{
		// Unregistered keys send nothing; each send builds a fresh event holding the boxed old and
		// new values.
		if (needSendEvtGameDataMap.ContainsKey (key)) {
			GameDataChangeEvent evt = new GameDataChangeEvent(needSendEvtGameDataMap[key].tag , 
			                                                  key,
			                                                  controlTag,
			                                                  oldVal,
			                                                  newVal);
			GameEventDispatcher.dispatcherEvent(null , evt);
		}
	}
	
	public override void Clear(string key = "")
	{
		mDataCollection.Clear (key);
	}

	public override void SetObj(string key, object value)
	{
		DataControlItem item = GetItem(key);
		if (item == null) {
			item = new DataControlItem();
			mDataCollection[key] = item;
		}
		object oldVal = item.value;
		item.value = value;
		CheckNeedSendEvent(key , TAG , oldVal , value);
	}

	public override object GetObj(string key, object defaultVal = null)
	{
		// A missing key returns defaultVal, but a key whose stored value is null returns -1 or an
		// empty string from DataControlItem instead.
		if (!mDataCollection.HasData (key))	return defaultVal;
		return GetItem (key).value;
	}

	public override void SetInt(string key, int value)
	{
		DataControlItem item = GetItem(key);
		if (item == null) {
			item = new DataControlItem() ;
			mDataCollection[key] = item;
		}
		int oldVal = item.iVal;
		item.iVal = value;
		CheckNeedSendEvent(key , TAG , oldVal , value);
	}


	
	public override int GetInt(string key, int defaultVal = -1)
	{
		if (!mDataCollection.HasData (key))	return defaultVal;
		// Reading a key written as another type throws InvalidCastException because the item
		// unboxes its object to int; only GetString works for every type, through ToString.
		return GetItem (key).iVal;
	}

	public override void SetFloat(string key, float value)
	{
		DataControlItem item = GetItem(key);
		if (item == null) {
			item = new DataControlItem();
			mDataCollection[key] = item;
		}
		float oldVal = item.fVal;
		item.fVal = value;
		CheckNeedSendEvent(key , TAG , oldVal , value);
	}

	
	public override float GetFloat(string key, float defaultVal = -1)
	{
		if (!mDataCollection.HasData (key))	return defaultVal;
		return GetItem (key).fVal;
	}

	public override void SetString(string key, string value)
	{
		DataControlItem item = GetItem(key);
		if (item == null) {
			item = new DataControlItem();
			mDataCollection[key] = item;
		}
		string oldVal = item.sVal;
		item.sVal = value;
		CheckNeedSendEvent(key , TAG , oldVal , value);
	}

	public override string GetString(string key, string defaultVal = "")
	{
		if (!mDataCollection.HasData (key))	return defaultVal;
		return GetItem (key).sVal;
	}

	private DataControlItem GetItem(string key){
		return mDataCollection [key];
	}
}

/// <summary>
/// 数据控制存储类
/// </summary>
class DataControllCollection{

	private Dictionary<string , DataControlItem> list = new Dictionary<string, DataControlItem>();

	public bool HasData(string key)
	{
		return list.ContainsKey (key);
	}
	
	/// <summary>
	/// The getter returns null for a missing key instead of throwing, which the setters use to
	/// decide whether to create an item.
	/// </summary>
	public DataControlItem this[string key]
	{
		get{
			if(HasData(key))
			{
				return list[key];
			}
			return null;
		}
		set{
			list[key] = value;
		}
	}

	internal void Clear(string key = "")
	{
		// A null or empty key clears the whole store; no change events are sent either way.
		if (!string.IsNullOrEmpty (key)) {
			list.Remove(key);
		} else {
			list.Clear();
		}
	}
}

class DataControlItem{
	public int iVal{
		get{
			if(value == null) return -1;
			return (int)value;
		}
		set{
			this.value = value;
		}
	}
	
	public float fVal{
		get{
			if(value == null) return -1;
			return (float)value;
		}
		set{
			this.value = value;
		}
	}
	
	public string sVal{
		get{
			if(value == null) return "";
			return value.ToString();
		}
		set{
			this.value = value;
		}
	}

	/// <summary>
	/// One boxed value serves all three typed properties, so a write of any type replaces the
	/// earlier one.
	/// </summary>
	public object value = null;
}

class GameDataListenerRef
{
	public string tag = "";
	public int registerCount = 0;
}

public class GameDataChangeEvent : GameEvent{
	/**发生改变的键，*/
	public string changedKey = "";
	public string controlTag = "";
	public object oldVal = null;
	public object newVal = null;

	internal GameDataChangeEvent(string tag , string key, string controlTag , object oldVal , object newVal) : base(tag){
		changedKey = key;
		this.controlTag = controlTag;
		this.oldVal = oldVal;
		this.newVal = newVal;
	}
}
