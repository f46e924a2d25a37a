/*
 * Opens the SDK activity page from a button whose click listener exists only while this component
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LatestAvtivity : MonoBehaviour
{
    public Button AvtivityButton;
    public void OnEnable()
    {
        AvtivityButton.onClick.AddListener(StartActivity);
    }

    public void OnDisable()
    {
        AvtivityButton.onClick.RemoveListener(StartActivity);
    }
    public void StartActivity()
    {
        AldeniaManager.instance.aldeniaSDK.showActivityPage(true);
    }
}
