/*
 * When the player enters, updates whether fly equipment may be used and the target fly height,
 * then either ends item flight or hands the player the spline controller for guided flight. Every
 * player entry deactivates this object, so it fires once until Init reactivates it.
 */
using UnityEngine;

public class FlySplineTrigger : MonoBehaviour
{
    public SplineController splineController;

    [HowinInspectorLabel("结束飞行")]
    public bool stopFly = false;

    private bool isTriggered = false;

    [HowinInspectorLabel("修正飞行高度")]
    public float height = 10f;

    [HowinInspectorLabel("使用引导线飞行")]
    public bool useSpline = false;

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            PlayerControl.Instance.canUseFlyEquipment = !stopFly;
            PlayerControl.Instance.skillControl.targetFlyHeight = height;
            if (stopFly)
            {
                if (PlayerControl.Instance.character.isFly)
                {
                    PlayerControl.Instance.skillControl.endSkill(SkillType.FLY_BY_ITEM);
                }
                gameObject.SetActive(false);
                return;
            }

            if (!useSpline)
            {
                gameObject.SetActive(false);
                return;
            }

            if (!PlayerControl.Instance.character.isFly)
            {
                gameObject.SetActive(false);
                return;
            }

            // Reached only when stopFly is off, useSpline is on and the player is already flying.
            PlayerControl.Instance.SetFlySplineController(splineController);

            gameObject.SetActive(false);

        }
    }

    public void Init() {
        gameObject.SetActive(true);
    }
}
