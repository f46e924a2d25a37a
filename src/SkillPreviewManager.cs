/*
 * Keeps one scene-persistent preview stage and swaps the model shown on it.
 */
using UnityEngine;

public class SkillPreviewManager : MonoBehaviour {

    public static SkillPreviewManager instance;

    public GameObject objSceneBG;
    public Transform transModelFather;

    GameObject objModel;

	void Awake () {
        // A second manager destroys its own object, so instance keeps the first one.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
	}

    public SkillPreviewControl ShowSkillPreview(int _id)
    {
        // Destroy takes effect at the end of the frame, so the old model may still exist while the
        // new one is placed.
        if (objModel != null)
        {
            Destroy(objModel);
        }
        // The prefab name comes from the ID, e.g. 12 loads SkillPreview_12. It is placed at the
        // origin of transModelFather with unit scale.
        GameObject prefabObj = Resources.Load("SkillPreview_" + _id) as GameObject;
        objModel = Instantiate(prefabObj);
        objModel.transform.parent = transModelFather;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localScale = Vector3.one;
        objSceneBG.SetActive(true);
        return objModel.GetComponent<SkillPreviewControl>();
    }

    public void DestroySkillPreview()
    {
        if (objModel != null)
        {
            Destroy(objModel);
        }
        objSceneBG.SetActive(false);
    }
}
