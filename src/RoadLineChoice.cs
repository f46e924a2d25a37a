/*
 * When the player enters its trigger, picks route A or B from the boat's local x and applies it.
 * The route's scene points go to roadLine and the boat's guide points, and the matching ground
 * points become the ground's start and end.
 */
using UnityEngine;

public class RoadLineChoice : MonoBehaviour
{
    public RoadLine roadLine;
    public ScenePoints ScenesPointA;
    public ScenePoints ScenesPointB;

    public bool A_B;

    public Ground ground;
    public groundPoints GroundPointA;
    public groundPoints GroundPointB;

    void Start()
    {

    }

    /// <summary>
    /// 选择路线
    /// </summary>
    [ContextMenu("ChoiceRoad")]
    void ChoiceRoad()
    {
        // Without roadLine nothing changes; ground and the chosen point set must be assigned or
        // the lines below throw.
        if (roadLine)
        {
            roadLine.ScenesPoint = A_B ? ScenesPointA : ScenesPointB;
            ground.StartPoint = A_B ? GroundPointA.Point_A : GroundPointB.Point_A;
            ground.EndPoint = A_B ? GroundPointA.Point_B : GroundPointB.Point_B;
            GameControl.instance.rowingBoatControl.GuidePoints = roadLine.ScenesPoint.Points;
            Debug.Log("ChoiceRoad:" + (A_B ? "A" : "B"));
        }
    }

    void OnTriggerEnter(Collider Boat)
    {
        if (Boat.CompareTag("Player"))
        {
            // Only an exactly zero x gets a coin flip; integer Random.Range excludes 2, so it
            // yields 0 or 1. Positive x chooses A, negative x chooses B.
            if (Boat.transform.localPosition.x == 0)
            {
                A_B = (Random.Range(0, 2) == 1 ? true : false);
            }
            else
            {
                A_B = (Boat.transform.localPosition.x > 0 ? true : false);
            }
            ChoiceRoad();
        }
    }

    [System.Serializable]
    public class groundPoints
    {
        public Transform Point_A;
        public Transform Point_B;
    }
}
