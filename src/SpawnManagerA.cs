/*
 * Object pool keyed by prefab name. Initialize and LoadSceneObject preload copies of each prefab,
 * taking counts from the current scene's array. The copies are parked inactive under this
 * transform, and the callback runs when preloading is done. GetSpawnObject hands out the oldest
 * pooled copy for a SpawnType, whose integer value indexes prefabs, or instantiates a new one when
 * the pool is empty. PutbackSpawnObject strips the clone suffix so the name matches the pool key,
 * then returns the object to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class ObstacleLoadInfo
{
	public int levelId;
	public string obstacleInfo;
	public string buildInfo;
}

public class SpawnManagerA : MonoBehaviour {
	public delegate void LoadSceneAssetCallback();
	/// <summary>
	/// Set in Awake so other code can reach the pool.
	/// </summary>
	public static SpawnManagerA instance;
	public GameObject[] prefabs;
	public Dictionary<string,List<GameObject>> objectDicPool;
	/// <summary>
	/// Preload counts per prefab index, one array for each scene id from 1 to 3.
	/// </summary>
	public int[] prefabsNum1 = new int[] {9,5,3,12,6,2,4,5,1,2,1,8,12,7,6,2,18};
	public int[] prefabsNum2 = new int[] {9,5,3,12,6,2,4,5,1,2,1,8,12,7,6,2,18};
	public int[] prefabsNum3 = new int[] {9,5,3,12,6,2,4,5,1,2,1,8,12,7,6,2,18};
	
	private LoadSceneAssetCallback callback;
	private int[] curPrefabNumArr;
	void Awake()
	{
		instance = this;
		
	}
	
	// Use this for initialization
	void Start () 
	{
	}

	public void Initialize(LoadSceneAssetCallback _callback)
	{
		// Must run before any get or put, since it creates the pool dictionary.
		objectDicPool = new Dictionary<string, List<GameObject>>();
		callback = _callback;
		// Starts with scene 1's counts.
		StartCoroutine("LoadAsset", 1);//默认

	}

	public void LoadSceneObject(int sceneID, LoadSceneAssetCallback _callback)
	{
		callback = _callback;
		StartCoroutine("LoadObjectAsset", sceneID);//默认
	}

	IEnumerator LoadObjectAsset(int sceneId)
	{
		//移除已加载对象
		while (transform.childCount > 0)
		{
			Destroy(transform.GetChild(0).gameObject);
			yield return 1;
		}
		objectDicPool.Clear();
		System.GC.Collect();
		
		//设置对象对应的当前加载关卡的数量
		if(sceneId == 1)curPrefabNumArr = prefabsNum1;
		else if(sceneId == 2)curPrefabNumArr = prefabsNum2;
		else if(sceneId == 3)curPrefabNumArr = prefabsNum3;
		
		//预加载常用对象
		for (int i = 0; i < prefabs.Length; i++)
		{
			for (int j = 0; j < curPrefabNumArr[i]; j++)
			{
				PutbackSpawnObject(Instantiate(prefabs[i], new Vector3(0, 1000, 0), Quaternion.identity));
				// One instance per frame spreads the load over time.
				yield return 1;
			}
		}
		if (callback != null)
			callback();

	}

	IEnumerator LoadAsset(int sceneId)
	{
		Debug.Log("SpawnManager LoadAsset");
		//设置对象对应的当前加载关卡的数量
		if(sceneId == 1)curPrefabNumArr = prefabsNum1;
		else if(sceneId == 2)curPrefabNumArr = prefabsNum2;
		else if(sceneId == 3)curPrefabNumArr = prefabsNum3;
		
		//预加载常用对象
		for (int i = 0; i < curPrefabNumArr.Length; i++)
		{
			// Each prefab's copies are made in one frame. In total, progress rises by 0.1 across
			// all prefabs, about 0.0059 per step with 17 entries.
			for (int j = 0; j < curPrefabNumArr[i]; j++)
			{
				PutbackSpawnObject(Instantiate(prefabs[i], new Vector3(0, 1000, 0), Quaternion.identity));
			}
			
			yield return 1;
			AssetManager.instance.loadedAssetPercent += 0.1f/curPrefabNumArr.Length;
		}
		if(callback != null)callback();
		Debug.Log("SpawnManager LoadAsset Finish");
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	private List<GameObject> tmpList;
	private GameObject obj;
	public GameObject GetSpawnObject(SpawnType type)
	{
		// The key is the prefab's name, which matches pooled objects because PutbackSpawnObject
		// strips the clone suffix.
		if (objectDicPool.TryGetValue(prefabs[(int)type].name, out tmpList))
		{
			if (tmpList.Count > 0)
			{
				obj = tmpList[0];
				// Taking index 0 returns the oldest pooled object first.
				tmpList.RemoveAt(0);
				obj.transform.parent = null;
				return obj;
			}
		}
		// An empty pool creates a fresh copy at the parking position; it joins the pool only when
		// put back.
		obj = Instantiate(prefabs[(int)type], new Vector3(0, 1000, 0), Quaternion.identity);
		Debug.Log("Instantiate : "+obj);
		return obj;
	}
	public void PutbackSpawnObject(GameObject obj)
	{
		if(transform == null) Destroy(obj);
		
		// For example, "Rock(Clone)" becomes "Rock"; a name starting with "(" is left alone
		// because IndexOf returns 0.
		if(obj.name.IndexOf("(")>0){//去掉后面的(Clone)
			obj.name = obj.name.Substring(0,obj.name.IndexOf("("));
		}
		obj.SetActive(false);
		obj.transform.parent = transform;
		if (objectDicPool.TryGetValue(obj.name, out tmpList))
		{
			// Duplicates are logged and not added twice.
			if(tmpList.Contains(obj)){
				Debug.Log(obj +" already exist");
			}else tmpList.Add(obj);
		}
		else
		{
			// The first object with a given name creates its list.
			tmpList = new List<GameObject>();
			tmpList.Add(obj);
			objectDicPool.Add(obj.name, tmpList);
		}
	}
	
	private SpawnType GetObjectSpawnType(string objName)
	{
		// Linear search over prefab names; unknown names fall back to Shikuai1.
		for (int i = 0; i < prefabs.Length; i++)
		{
			if (prefabs[i].name == objName)
			{
				return (SpawnType)i;
			}
		}
		return  SpawnType.Shikuai1;
	}
}
