/*
 * Adds EachHitComble to the combo display in GameUI's shoot UI each time the BulletReceiver,
 * either assigned or found on this object, raises its hit event.
 */
using UnityEngine;

public class HitCombleComponent : MonoBehaviour
{
    public int EachHitComble = 1;
    public BulletReceiver receiver;
    void Awake()
    {
        if (receiver == null)
        {
            receiver = this.GetComponent<BulletReceiver>();
        }

        if (receiver != null)
        {
            receiver.hitEvent.AddListener(OnHitEvent);
        }
    }

    void OnDestroy()
    {
        if (receiver != null)
        {
            // Removing the listener keeps the receiver from calling back into a destroyed
            // component.
            receiver.hitEvent.RemoveListener(OnHitEvent);
        }
    }

    private void OnHitEvent(BulletInfo arg0)
    {
        // Hits that arrive with no GameUI instance are ignored.
        if (GameUI.instance != null)
        {
            GameUI.instance.ShootUI.comb.showNextComb(EachHitComble);
        }
    }

}
