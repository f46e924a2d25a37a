/*
 * Keeps a scene's route points and shows them in the editor: OnDrawGizmos puts an icon at each
 * point and joins consecutive points with yellow lines. GetChilds fills the points by ranking
 * allPoints' descendants by the number in their names.
 */
using UnityEngine;

public class RoadLine : MonoBehaviour {

    [HideInInspector]
    public GameObject allPoints;

    public ScenePoints ScenesPoint;//场景中的坐标点

    [HideInInspector]
    public Collider[] boxCollider;

    Mesh mesh;
    Vector3[] vertices;
    private string nameID = "";
    private int id;

    [HideInInspector]
    public Color[] colors;
    [HideInInspector]
    public Vector2[] uv;
    [HideInInspector]
    public Vector3[] nor;

    void OnDrawGizmos()
    {
        if(ScenesPoint != null)
            if (ScenesPoint.Points != null)
                for (int i = 0; i < ScenesPoint.Points.Length; i++)
                {
                    if (ScenesPoint.Points[i])
                    {
                        Gizmos.DrawIcon(ScenesPoint.Points[i].position, "TargetPosition.png");

                        if (i > 0)
                        {
                            Gizmos.color = Color.yellow;
                            Gizmos.DrawLine(ScenesPoint.Points[i].position, ScenesPoint.Points[i - 1].position);
                        }
                    }

                }
    }


    void GetChilds()
    {
        if (ScenesPoint == null)
            ScenesPoint = new ScenePoints();

        Transform[] temp = allPoints.GetComponentsInChildren<Transform>();
        string[] strName = new string[temp.Length - 1];
        int[] Indexs = new int[temp.Length - 1];

        // Index 0 of GetComponentsInChildren is allPoints itself, so the loops start at 1 and the
        // arrays are one shorter.
        for (int i = 1; i < temp.Length; i++)
        {
            string str = temp[i].name;

            int Max = 0;
            for (int j = 1; j < temp.Length; j++)
            {
                // A point's rank is how many names carry a smaller number: ScenePoint__5,
                // ScenePoint__2, ScenePoint__9 get ranks 1, 0, 2. Equal numbers share a rank, so
                // one overwrites the other and a slot stays null.
                if (CompareString(str, temp[j].name) > 0)
                {
                    Max += 1;
                }
            }
            Indexs[i - 1] = Max;
            Debug.Log("id:" + Max);
        }


        Transform[] AllStartMarker = new Transform[temp.Length - 1];

        for (int i = 1; i < temp.Length; i++)
            AllStartMarker[Indexs[i - 1]] = temp[i];

        ScenesPoint.Points = AllStartMarker;
    }

    int CompareString(string strA, string strB)
    {
        // Every name must begin with a prefix as long as "ScenePoint__" followed by an integer, or
        // int.Parse throws.
        if ( int.Parse( strA.Substring("ScenePoint__".Length)) > int.Parse(strB.Substring("ScenePoint__".Length)) )
            return 1;

        return -1;
    }
}
