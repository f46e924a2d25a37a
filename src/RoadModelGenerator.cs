/*
 * Builds the road once, at Start or from a context menu, by handing the child
 * SegmentGeneratorEditorBehavior's generator to RoadModelConfig, then destroys that child in play
 * mode or hides it in the editor. DeleteRoadMode undoes the build in edit mode and shows the
 * generator again.
 */
using UnityEngine;

public class RoadModelGenerator :MonoBehaviour
{
    [HideInInspector]
    public bool isCreated;

    SegmentGeneratorEditorBehavior behavior;
    void Start ()
    {
        CreateRoadModel();
    }

    [ContextMenu("CreateRoadModel")]
    public void CreateRoadModel()
    {
        if (isCreated)
            return;
        // The flag is set before the search, so an object without a generator child is still
        // marked built.
        isCreated = true;

        behavior = transform.GetComponentInChildren<SegmentGeneratorEditorBehavior>();
        if (behavior != null)
        {
            // Any earlier "model" child is removed first; DestroyImmediate is used because Destroy
            // cannot be used in edit mode.
            Transform model = transform.Find("model");
            if (model)
            {
                Object.DestroyImmediate(model.gameObject);
            }

            model = new GameObject("model").transform;
            model.parent = transform;
            model.localPosition = behavior.transform.localPosition;
            model.localRotation = behavior.transform.localRotation;
            model.localScale = behavior.transform.localScale;

            RoadModelConfig.CreateChunkFromSegmentGenerator(behavior.segmentGenerator, transform, model);

            if (Application.isPlaying)
                Object.DestroyImmediate(behavior.gameObject);
            else
                behavior.gameObject.SetActive(false);
        }
    }

    [ContextMenu("DeleteRoadMode")]
    public void DeleteRoadMode()
    {
        // behavior is private and not serialized, so this does nothing until CreateRoadModel has
        // run since the last load.
        if (Application.isPlaying || behavior==null)
            return;

        isCreated = false;
        //删除障碍
        Obstacles obs = GetComponent<Obstacles>();
        if (obs != null)
        {
            if (obs.obstacle != null)
            {
                for (int j = 0; j < obs.obstacle.Length; j++)
                {
                    if (obs.obstacle[j] != null)
                    {
                        Object.DestroyImmediate(obs.obstacle[j]);
                    }
                }
                obs.obstacle = null;
            }
            if (obs.build != null)
            {
                for (int j = 0; j < obs.build.Length; j++)
                {
                    if (obs.build[j] != null)
                    {
                        Object.DestroyImmediate(obs.build[j]);
                    }
                }
                obs.build = null;
            }
            Object.DestroyImmediate(obs);
        }

        Ground g = GetComponent<Ground>();
        if (g != null)
        {
            // The ground's end points are children of this object, not of model, so removing model
            // would leave them; trackNode must hold both.
            Object.DestroyImmediate(g.trackNode[0].gameObject);
            Object.DestroyImmediate(g.trackNode[1].gameObject);
            Object.DestroyImmediate(g);
        }

        Spline s = GetComponent<Spline>();
        if (s != null)
            Object.DestroyImmediate(s);

        if(transform.Find("model"))
            Object.DestroyImmediate(transform.Find("model").gameObject);

        behavior.gameObject.SetActive(true);
    }
}
