/*
 * Shows a given string on an assigned Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogItem : MonoBehaviour {

    public Text DialogText;

    public void showDialogText(string text)
    {
        DialogText.text = text;
    }
}
