/*
 * Activates this object in Start only when LoadingUI.roadType matches an entry in showRoadType;
 * otherwise it deactivates it.
 */
using UnityEngine;

public class isShowPaoPaoO0o : MonoBehaviour
{

    public RoadType[] showRoadType;
    // Use this for initialization
    void Start()
    {
        // True here means the object stays shown; an empty array leaves it false.
        bool isDefaultClose = false;
        foreach (RoadType roadItem in showRoadType)
        {
            if (roadItem == LoadingUI.roadType)
            {
                isDefaultClose = true;
                break;
            }
        }
        gameObject.SetActive(isDefaultClose);
    }
}
