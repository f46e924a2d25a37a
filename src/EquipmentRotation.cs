using UnityEngine;

public class EquipmentRotation : MonoBehaviour
{
    // Update is called once per frame
    public void Update()
    {
        var angles = transform.localRotation.eulerAngles;
        // Turns 100 degrees per second around local Y, independent of frame rate.
        angles.y += 100 * Time.deltaTime;
        transform.localRotation = Quaternion.Euler(angles);
    }
}
