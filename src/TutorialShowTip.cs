/*
 * Shows a tutorial tip once when something enters the trigger; each OnEnable clears the flag so it
 * can fire again.
 */
using UnityEngine;

public class TutorialShowTip : MonoBehaviour {

    public string textString;
    public float showTime = 2.0f;

    [HideInInspector]
    public bool isTriggered = false;

    private void OnEnable() {
        isTriggered = false;
    }

    private void OnTriggerEnter(Collider other) {
        if(!isTriggered) {
            isTriggered = true;
            TutorialManager.instance.ShowTutorialTip(textString, 2.0f);
        }
    }

}
