/*
 * Serializable record of a prefab name with arrays of lightmap indices and scale-offset vectors.
 */
using UnityEngine;

[System.Serializable]
public class PrefabLightData
{
	public string prefabName="";
	
	public int[]      lightmapIndex       = new int[]{1};
	public Vector4[]  lightmapScaleOffset = new Vector4[]{Vector4.zero};
	
	
	public PrefabLightData clone()
	{
		PrefabLightData tmpData = new PrefabLightData();
		tmpData.prefabName = prefabName;
		// Arrays are assigned by reference, so the copy shares them with the source.
		tmpData.lightmapIndex = lightmapIndex;
		tmpData.lightmapScaleOffset = lightmapScaleOffset;

		return tmpData;
	}
}
