/*
 * Exposes a single inspector-editable integer, activeDis, and defines no behaviour of its own.
 */
using UnityEngine;

public class AbsorbCoins : MonoBehaviour
{
    public int activeDis;
}
