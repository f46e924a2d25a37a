/*
 * Scene singleton that maps fish names to hurt materials through a serialized table of material
 * and name-list pairs.
 */
using UnityEngine;

public class FishHurtMaterialManager : MonoBehaviour
{
	
	private static FishHurtMaterialManager instance;
	
	public static FishHurtMaterialManager Instance 
	{
		get
		{
            if (instance == null)
            {
                // If no Awake has run yet, the instance is found by its scene path under
                // FishPrefab.
                instance = GameObject.Find("FishPrefab/FishHurtMaterialManager").GetComponent<FishHurtMaterialManager>();
            }
            return instance;
		}
	}
	
	void Awake()
	{
		instance = this;	
	}
	
    
	public FishHurtMaterialInfo [] materialInfo;
	
	/// <summary>
	/// Scans the groups in order, so the first group listing the name wins; returns null when no
	/// group matches.
	/// </summary>
	public Material GetHurtMaterial(string fishName)
	{		
		for (int i = 0; i < materialInfo.Length; i++)
		{
			for (int j = 0; j < materialInfo[i].fishName.Length; j++)
			{
				if (materialInfo[i].fishName[j] == fishName)
				{
					return materialInfo[i].material;	
				}
			}
		}
		
		return null;
	}
}
[System.Serializable]
public class FishHurtMaterialInfo
{
	public Material material;
	public string [] fishName;
}
