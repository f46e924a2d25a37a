/*
 * Bakes the skinned mesh's current pose into a trigger MeshCollider it adds itself. Rebakes happen
 * only while the component is enabled, and at most once every refreshStep seconds.
 */
using UnityEngine;
//游戏刚刚开始的时候可以设置为关闭
public class RealTimeMeshCollider : MonoBehaviour
{
    public float refreshStep=0.7f;
    private SkinnedMeshRenderer meshRender;
    private MeshCollider collider;
    private Mesh colliderMesh = null;
    private void Start()
    {

        meshRender = this.GetComponent<SkinnedMeshRenderer>();

        collider = gameObject.AddComponent<MeshCollider>();
        collider.isTrigger = true;
        colliderMesh = new Mesh();
    }
    private bool isStart = false;
    void OnDestroy()
    {
        isStart = false;
    }
    void OnDisable()
    {
        isStart = false;
    }
    void OnEnable()
    {
        isStart = true;
    }

    private float stepTime = 0f;
    private void Update()
    {
        if (!isStart) return;
        stepTime += Time.deltaTime;
        if (stepTime < refreshStep) return;
        stepTime = 0f;
        meshRender.BakeMesh(colliderMesh);
        // Clearing sharedMesh before assigning the same re-baked Mesh object again makes the
        // collider rebuild from the new vertex data.
        collider.sharedMesh = null;
        collider.sharedMesh = colliderMesh;
    }
}
