/*
 * A MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingSprite : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
