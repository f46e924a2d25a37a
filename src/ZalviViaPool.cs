/*
 * Keeps inactive GameObjects under one root, grouped in lists keyed by GameObject name, and hands
 * them back for reuse. Instance creates a "BulletPool" object on first access when none exists,
 * and Awake sets up the singleton and dictionary. Returning an object deactivates and reparents
 * it. Fetching takes the first stored object or instantiates the prefab, renaming the copy to the
 * prefab name so it later returns under the same key.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ZalviViaPool : MonoBehaviour {	
	private static ZalviViaPool instance;
	private Transform self;
	public Dictionary<string,List<GameObject>> objectDicPool;

	/// <summary>
	/// Scratch fields shared by every call.
	/// </summary>
	private List<GameObject> tmpList;
	private GameObject obj;
	public static ZalviViaPool Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = new GameObject("BulletPool");
				instance = go.AddComponent<ZalviViaPool>();
			}
			return instance;
		}
	}
	void Awake () {
		instance = this;
        self = transform;
        objectDicPool = new Dictionary<string, List<GameObject>>();
	}
	public void ClearPool()
	{
		for(int i = 0; i < self.childCount; i++)
		{
			Destroy(self.GetChild(i).gameObject);
		}
		if(tmpList != null && tmpList.Count > 0) tmpList.Clear();
		if(objectDicPool != null && objectDicPool.Count > 0) objectDicPool.Clear();
	}
	/// <summary>
	///  装入池无需判断是否存在父对象
	/// </summary>
	/// <param name="obj"></param>
	public void AddBulletToPool(GameObject obj)
    {
		if(self == null)
		{
            Destroy(obj);
			return;
		}
		if(obj == null)
		{
			return;
		}
		if(obj.activeSelf) obj.SetActive(false);
        obj.transform.parent = self;
		// The key is the object's name, which matches the prefab name only because
		// GetBulletFromPool renames new instances.
		if(objectDicPool.TryGetValue(obj.name,out tmpList)){
			if(!tmpList.Contains(obj)){
				tmpList.Add(obj);
			}
		}else{
			tmpList = new List<GameObject>();
			tmpList.Add(obj);
			objectDicPool.Add(obj.name,tmpList);
		}
    }
	/// <summary>
	/// 池子里有值则取出此值并将对象从根节点移除，
	/// 无值则新建对象
	/// </summary>
    public GameObject GetBulletFromPool(GameObject prefab)
    {
        try
        {
            if (objectDicPool.TryGetValue(prefab.name, out tmpList))
            {
                if (tmpList.Count > 0)
                {
                    // The object is handed back still inactive; the caller must activate it.
                    obj = tmpList[0];
                    tmpList.RemoveAt(0);
                    obj.transform.parent = null;
                    return obj;
                }
            }
            //创建并清除前后缀
            obj = Instantiate(prefab, new Vector3(0, 1000, 0), Quaternion.identity);
            obj.name = prefab.name;
            return obj;
        }
        catch(System.Exception exception)
        {
            Debug.Log(exception.Message);
            return null;
        }
    }
}
