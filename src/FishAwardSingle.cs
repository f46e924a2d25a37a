/*
 * Scene component that holds a gap time and fish species list, and copies them to and from a
 * serializable data object carrying its world position.
 */
using UnityEngine;
using System;

public class FishAwardSingle : MonoBehaviour
{
    [HowinInspectorLabel("出现时间（距离上一条鱼的时间）")]
    public float showGapTime = 0;
    public FishSpeciesData[] fishData;

    public FishAwardSingleData GetData()
    {
        FishAwardSingleData dataVal = new FishAwardSingleData();
        dataVal.showGapTime = this.showGapTime;
        // Assigns the array reference, so edits to entries of the returned data also change this
        // component.
        dataVal.fishData = this.fishData;
        dataVal.pos = this.transform.position;
        return dataVal;
    }

    /// <summary>
    /// The data's pos is not applied here, so the transform keeps its current position.
    /// </summary>
    public void SetData(FishAwardSingleData dataVal)
    {
        this.showGapTime = dataVal.showGapTime;
        this.fishData = dataVal.fishData;
    }
	
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}

[Serializable]
public class FishAwardSingleData : DortanorXMLItemInfo
{
    public Vector3 pos;
    public FishSpeciesData[] fishData;
    public float showGapTime = 0;
}
