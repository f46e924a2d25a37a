/*
 * Places copies of a marker prefab along a Bezier curve that is computed from the local positions
 * of the control objects. showPrefabPath samples the curve through getBezierPoint, which gets its
 * coefficients from the factorials in calculate. The markers it creates are kept in a list until
 * deletePathPrefabPoint destroys them. switchingMode(true) stores the control positions in
 * m_pathControlVec3List, and realtimeChangePosition writes them back. When no prefab or parent is
 * set, a Resources prefab and this object are used.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Lays out marker prefabs along a Bezier curve whose control points are the live localPositions of
/// m_pathControlGameObjectList.
/// </summary>
public class BezierPath : MonoBehaviour
{

    public GameObject m_pathPrefab;
    public GameObject m_pathParents;
    public float m_pathInterval = 0.05f;

    public List<Vector3> m_pathControlVec3List = new List<Vector3>();
    List<GameObject> m_pathPrefabList = new List<GameObject>();
    public List<GameObject> m_pathControlGameObjectList = new List<GameObject>();
    private int m_prefabOldDepth;
    /// <summary>
    /// Works out each axis in Bernstein form: with k = Count - 1, point j is weighted by
    /// k!/(j!(k-j)!) * (1-f)^(k-j) * f^j. For example, three points at f = 0.5 get weights 0.25,
    /// 0.5 and 0.25.
    /// </summary>
    public Vector3 getBezierPoint(float f){
        float n = calculate(m_pathControlGameObjectList.Count - 1);
        Vector3 v = Vector3.zero;
        for(int i = 0; i < 3; i++)
        {
            for(int j = 0; j < m_pathControlGameObjectList.Count; j++){
                v[i] += n / (calculate(j) * calculate(m_pathControlGameObjectList.Count - 1 - j)) * m_pathControlGameObjectList[j].transform.localPosition[i] * Mathf.Pow(1 - f, m_pathControlGameObjectList.Count - 1 - j) * Mathf.Pow(f, j);
            }
        }

        return v;
    }

    /// <summary>
    /// Recursive int factorial, so n must be zero or more. Values stay exact in int only up to 12!,
    /// which allows at most 13 control points.
    /// </summary>
    public int calculate(int n)
    {   
        if (n < 0)
        {
            Debug.LogError("n<0");
        }
        if (n == 0)
            return 1;
        return n * calculate(n - 1);
    }

    public GameObject getPrefab(){
        if (m_pathPrefab == null)
            m_pathPrefab = Resources.Load("UI/PathDefault", typeof(GameObject)) as GameObject;
        return m_pathPrefab;
    }

    public void showPrefabPath(){
        GameObject t;

        // Samples f = 0, interval, 2*interval and so on while f < 1, so f = 1 itself is never
        // sampled. The default 0.05 gives about 20 markers, and m_pathInterval must be positive
        // for the loop to end.
        float f = 0;
        while(f < 1)
        {
            t = GameObject.Instantiate(getPrefab());
            t.transform.parent = getPathParents().transform;
            t.transform.localScale = Vector3.one;
            t.transform.localPosition = getBezierPoint(f);
            f += m_pathInterval;
            // Markers from earlier calls stay in the list, so calling this twice without
            // deletePathPrefabPoint doubles the path.
            m_pathPrefabList.Add(t);
        }
        // The prefab needs an Image, and at least one marker always exists because the loop runs
        // for f = 0.
        var im = m_pathPrefabList[0].GetComponent<UnityEngine.UI.Image>();
        m_prefabOldDepth = im.depth;
    }

    public GameObject getPathParents(){
        if (m_pathParents == null)
            m_pathParents = gameObject;
        return m_pathParents;
    }

    public void deletePathPrefabPoint(){

        for (int i = 0; i < m_pathPrefabList.Count; i++)
            DestroyImmediate(m_pathPrefabList[i]);
        m_pathPrefabList.Clear();
    }

    public void showPathControlPoint(bool isShow, Color c){
        // Every control object needs an Image, whose colour is set even when the object is hidden.
        foreach(var item in m_pathControlGameObjectList)
        {
            item.gameObject.SetActive(isShow);
            var im = item.GetComponent<UnityEngine.UI.Image>();
            im.color = c;
        }
    }


    public void showPath(int x)
    {
        int i = x + m_prefabOldDepth;
        GameObject go;
        UnityEngine.UI.Image br;

        foreach(var item in m_pathPrefabList){
            go = item;
            br = go.GetComponent<UnityEngine.UI.Image>();
        }

        foreach(var item in m_pathControlGameObjectList){
            go = item;
            br = go.GetComponent<UnityEngine.UI.Image>();
        }
    }

    /// <summary>
    /// Captures the current control positions so that realtimeChangePosition can put them back.
    /// </summary>
    public void switchingMode(bool isRealTime){
        // Passing false keeps the earlier snapshot.
        if (isRealTime)
        {
            m_pathControlVec3List.Clear();
            for (int i = 0; i < m_pathControlGameObjectList.Count; i++)
            {
                m_pathControlVec3List.Add(m_pathControlGameObjectList[i].transform.localPosition);
            }
        }
    }

    public void realtimeChangePosition(){
        for (int i = 0; i < m_pathControlGameObjectList.Count; i++)
        {
            // m_pathControlVec3List must hold at least one entry per control object, in the same
            // order.
            m_pathControlGameObjectList[i].transform.localPosition = m_pathControlVec3List[i];
        }
    }
}
