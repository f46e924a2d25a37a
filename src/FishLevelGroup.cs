using UnityEngine;

/// <summary>
/// 一个障碍方案的鱼群：子物体为 FishSpeciesControl 组，组下为 FishSpeciesControl。
/// 位置存为 float[3]，旋转存为欧拉角 float[3]
/// </summary>
public class FishLevelGroup : MonoBehaviour
{
    public int obstacleId;

    public void SetFishLevelGroupData(FishLevelGroupData data)
    {
        obstacleId = data.obstacleId;
        gameObject.name = data.name;
        if (data.fishSpeciesControlArrayList == null)
            return;
        for (int i = 0; i < data.fishSpeciesControlArrayList.Length; i++)
        {
            FishSpeciesControlArrayData arrayData = data.fishSpeciesControlArrayList[i];
            Transform array = CreateChild(transform, arrayData.name, arrayData.localPosition, arrayData.localRotation);
            if (arrayData.fishSpeciesControlArray == null)
                continue;
            for (int j = 0; j < arrayData.fishSpeciesControlArray.Length; j++)
            {
                FishSpeciesControlData controlData = arrayData.fishSpeciesControlArray[j];
                Transform control = CreateChild(array, controlData.name, controlData.localPosition, controlData.localRotation);
                control.gameObject.AddComponent<FishSpeciesControl>().fishSpeciesData = controlData.fishSpeciesData;
            }
        }
    }

    public FishLevelGroupData GetFishLevelGroupData()
    {
        FishLevelGroupData data = new FishLevelGroupData();
        data.obstacleId = obstacleId;
        data.name = gameObject.name;
        data.fishSpeciesControlArrayList = new FishSpeciesControlArrayData[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform array = transform.GetChild(i);
            FishSpeciesControlArrayData arrayData = new FishSpeciesControlArrayData();
            arrayData.name = array.name;
            arrayData.localPosition = ToArray(array.localPosition);
            arrayData.localRotation = ToArray(array.localEulerAngles);
            FishSpeciesControl[] controls = array.GetComponentsInChildren<FishSpeciesControl>(true);
            arrayData.fishSpeciesControlArray = new FishSpeciesControlData[controls.Length];
            for (int j = 0; j < controls.Length; j++)
            {
                FishSpeciesControlData controlData = new FishSpeciesControlData();
                controlData.name = controls[j].name;
                controlData.localPosition = ToArray(controls[j].transform.localPosition);
                controlData.localRotation = ToArray(controls[j].transform.localEulerAngles);
                controlData.fishSpeciesData = controls[j].fishSpeciesData;
                arrayData.fishSpeciesControlArray[j] = controlData;
            }
            data.fishSpeciesControlArrayList[i] = arrayData;
        }
        return data;
    }

    private static Transform CreateChild(Transform parent, string name, float[] pos, float[] rot)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.localPosition = pos != null && pos.Length >= 3 ? new Vector3(pos[0], pos[1], pos[2]) : Vector3.zero;
        t.localEulerAngles = rot != null && rot.Length >= 3 ? new Vector3(rot[0], rot[1], rot[2]) : Vector3.zero;
        t.localScale = Vector3.one;
        return t;
    }

    private static float[] ToArray(Vector3 v)
    {
        return new float[] { v.x, v.y, v.z };
    }
}
