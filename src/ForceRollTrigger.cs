/*
 * Starts or stops the player's looping roll animation when the player enters, chosen by open. It
 * fires once until Init clears the flag.
 */
using UnityEngine;

public class ForceRollTrigger : MonoBehaviour
{
    [HowinInspectorLabel("开启")]
    public bool open;

    private bool isTriggered = false;

    private void OnTriggerEnter(Collider collider)
    {
        if(isTriggered) return;


        if (collider.CompareTag("Player"))
        {
            if (!PlayerControl.Instance.character.isFly)
            {
                if (open)
                {
                    PlayerControl.Instance.characterModelCtrl.aniControl.PlayRollLoop();
                }
                else {
                    PlayerControl.Instance.characterModelCtrl.aniControl.StopRollLoop();
                }
                // Set only when not flying, so an entry while flying leaves the trigger armed.
                isTriggered = true;
            }
        }

    }

    public void Init() {
        isTriggered = false;
    }
}
