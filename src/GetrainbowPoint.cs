/*
 * Moves the Rainbow object onto Point and passes the new height to the rainbow's bobbing script.
 */
using UnityEngine;

public class GetrainbowPoint : MonoBehaviour {

    public Transform Rainbow;
    public Transform Point;
    public scenes SceneID;

    Getrainbow_Scene_Spc getrainbow_Scene_Spc;
    void Awake()
    {
        if (Rainbow)
            getrainbow_Scene_Spc = Rainbow.gameObject.GetComponent<Getrainbow_Scene_Spc>();
    }

    void OnBecameVisible()
    {
    }

    public void newPos()
    {
        if (Rainbow && Point)
        {
            Rainbow.position = Point.position;
            // Update rebuilds y from NowH each frame, so without this the rainbow would snap back
            // to its old height.
            getrainbow_Scene_Spc.NowH = Point.position.y;
        }
    }
}
