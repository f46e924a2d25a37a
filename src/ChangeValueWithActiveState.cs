/*
 * Mirrors whether targetObject is active onto a RectTransform. It picks element 1 of anchoredPos
 * or size when the target is active and element 0 when it is not.
 */
using UnityEngine;

public class ChangeValueWithActiveState : MonoBehaviour { 

    public GameObject targetObject;
    public RectTransform toChangeRecttransform;
    public Vector3[] anchoredPos;
    public Vector2[] size;

    public bool setPos;
    public bool setSize;

    private bool activeState;

	// Use this for initialization
	void Awake () {
        activeState = targetObject.activeInHierarchy;
        setValue();
	}

    public void setValue()
    {
        
        if (setPos)
        {
            toChangeRecttransform.anchoredPosition = anchoredPos[targetObject.activeInHierarchy ? 1 : 0];
        }
        if (setSize)
        {

            toChangeRecttransform.sizeDelta = size[targetObject.activeInHierarchy ? 1 : 0];
        }
    }

	// Update is called once per frame
	void Update () {

        // Polls every frame but reapplies only when the active state changes. Each array whose
        // flag is set needs at least two entries.
        if (activeState != targetObject.activeInHierarchy)
        {
            activeState = targetObject.activeInHierarchy;
            setValue();
        }
	}
}
