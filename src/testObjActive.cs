/*
 * Writes a message to the error log each time this object is enabled or disabled.
 */
using UnityEngine;


public class testObjActive : MonoBehaviour
{
    private void OnEnable()
    {
        Debug.LogError("do 11111111111111111");
    }

    private void OnDisable()
    {
        Debug.LogError("do 22222222222222222");
    }
}
