using UnityEngine;

/// <summary>
/// 鱼的触发器：玩家碰到时，奖励关的鱼开始逃离，普通的鱼被捕到
/// </summary>
public class FishTrigger : MonoBehaviour
{
    private FishSplineControl fishSplineControl;

    private bool isAward;

    public void SetFishSpineControl(FishSplineControl control, bool isAward)
    {
        fishSplineControl = control;
        this.isAward = isAward;
    }

    void OnTriggerEnter(Collider other)
    {
        if (fishSplineControl == null || !other.CompareTag("Player"))
            return;
        if (isAward)
            fishSplineControl.StartAward();
        else
            fishSplineControl.Catch();
    }
}
