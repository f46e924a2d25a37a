/*
 * Trigger that ends the rainbow road once a Player-tagged collider enters it.
 */
using UnityEngine;

public class ExitRainbowRoad : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        RainbowManger.instance.ExitRainbowRoad();
    }
}
