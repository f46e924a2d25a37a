/*
 * Abstract list data source whose subclasses supply count, items, objects and per-item setup;
 * OnNotify only sets isDirty, which nothing here clears.
 */
using UnityEngine;

public abstract class ListAdapter
{
	public bool isDirty=false;
	public void OnNotify()
	{
		isDirty=true;
	}
	public virtual bool isInitFinish()
	{
		return true;
	}
	public abstract void OnItem(int index,int viewIndex,GameObject obj);
	public abstract int getCount();
	public abstract  object getItem(int index);
		
	public abstract GameObject getGameObejct(int index);
}
