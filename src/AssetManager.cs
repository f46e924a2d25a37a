using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源加载进度和公用特效。loadedAssetPercent 为加载进度（0~1）；getPickupParticle 从池中取一个拾取特效
/// </summary>
public class AssetManager
{
    private static AssetManager _instance;

    public static AssetManager instance
    {
        get
        {
            if (_instance == null) _instance = new AssetManager();
            return _instance;
        }
    }

    public string pickupParticlePath = "Effects/PickupParticle";

    private float percent = 0;
    private GameObject pickupPrefab;
    private List<GameObject> pickupPool = new List<GameObject>();

    public float loadedAssetPercent
    {
        get { return percent; }
        set { percent = Mathf.Clamp01(value); }
    }

    public bool isLoaded
    {
        get { return percent >= 1f; }
    }

    /// <summary>
    /// 返回一个激活的拾取特效；池里没有未激活的就新建一个
    /// </summary>
    public GameObject getPickupParticle()
    {
        for (int i = pickupPool.Count - 1; i >= 0; i--)
        {
            if (pickupPool[i] == null)
            {
                pickupPool.RemoveAt(i);
            }
            else if (!pickupPool[i].activeSelf)
            {
                pickupPool[i].SetActive(true);
                return pickupPool[i];
            }
        }
        if (pickupPrefab == null)
        {
            pickupPrefab = Resources.Load<GameObject>(pickupParticlePath);
            if (pickupPrefab == null) return null;
        }
        GameObject go = Object.Instantiate(pickupPrefab);
        go.SetActive(true);
        pickupPool.Add(go);
        return go;
    }
}
