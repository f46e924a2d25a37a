using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene data of the guess-the-size game. pmdColorsConfigList holds the marquee light colours;
/// each light takes the colour at its index modulo the list's length.
/// </summary>
public class UIGuessManager : MonoBehaviour
{
    public static UIGuessManager instance;

    public List<Color> pmdColorsConfigList = new List<Color>();

    void Awake()
    {
        instance = this;
    }

    public static UIGuessManager SharedUIGuessManager()
    {
        return instance;
    }
}
