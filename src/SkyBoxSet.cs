/*
 * Each GUI pass gives mat the skybox texture for GroundManager's one-based SceneID.
 */
using UnityEngine;
public class SkyBoxSet : MonoBehaviour {

    public Texture2D[] skyBoxs = new Texture2D[4];

    public Material mat;

    public GroundManager groundsManager;
    void OnGUI()
    {
        mat.mainTexture = skyBoxs[groundsManager.SceneID-1];
    }
}
