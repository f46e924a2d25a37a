/*
 * Scene singleton that holds the indexed list of paths fish can follow. Start builds every path
 * and then lets the time-control component in the same slot overwrite its key-point times. Fish
 * fetch a path by index through GetSplinePointList. AutoSetSpline rebuilds both paired arrays from
 * children of splineParent whose names are integer indices.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishSplineManager : MonoBehaviour
{
    public static FishSplineManager instance;

    public HowinSpline[] spline;
    public string[] info;
    public FishSplineTimeControl[] timeControl;

    [HowinInspectorLabel("河水一半宽度")] public float riverHalfWidth = 5;

    [HowinInspectorButton("自动处理路径", "AutoSetSpline")]
    [HowinInspectorLabel("路径点父对象")]
    public Transform splineParent;

    private void Awake()
    {
        // Set in Awake so fish Init calls in any later Update find it.
        instance = this;
    }

    private void Start()
    {
        for (int i = 0; i < spline.Length; i++)
        {
            if (spline[i] != null)
            {
                spline[i].Init();

                // timeControl is indexed in step with spline and must be at least as long.
                if (timeControl[i] != null)
                {
                    timeControl[i].InitSpline(spline[i]);
                }
            }
        }
    }

    public HowinSpline GetSplinePointList(int ind)
    {
        // Logs and returns null for an index past the end or an empty slot.
        if (spline.Length == 0 || ind >= spline.Length || spline[ind] == null)
        {
            HowinLog.Error("路径id不存在", ind);
            return null;
        }

        return spline[ind];
    }

    private void AutoSetSpline()
    {
        List<HowinSpline> lstSpline = new List<HowinSpline>();
        List<FishSplineTimeControl> lstSplineTime = new List<FishSplineTimeControl>();

        int num = 0;
        foreach (Transform iTrans in splineParent)
        {
            // Each child's name is its slot index; a non-numeric name makes int.Parse throw.
            num = int.Parse(iTrans.name);

            // Pads with nulls so gaps stay empty: children named "0" and "3" give length 4 with
            // slots 1 and 2 null.
            while (num >= lstSpline.Count)
            {
                lstSpline.Add(null);
                lstSplineTime.Add(null);
            }

            lstSpline[num] = iTrans.GetComponent<HowinSpline>();
            lstSplineTime[num] = iTrans.GetComponent<FishSplineTimeControl>();

            // Every found path gets a time-control component, adding one if missing.
            if (lstSplineTime[num] == null)
            {
                lstSplineTime[num] = iTrans.gameObject.AddComponent<FishSplineTimeControl>();
            }
        }


        spline = lstSpline.ToArray();
        timeControl = lstSplineTime.ToArray();
    }

    private void SplinePosReset()
    {
        splineParent.position = Vector3.zero;

        foreach (Transform iTrans in splineParent)
        {
            iTrans.position = Vector3.zero;
        }
    }

    [HowinInspectorButton("路径位置复位", "SplinePosReset")]
    public bool btn;
}
