/*
 * Holds a static reference to the latest awakened instance and a UI interface that callers assign.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameHelperManager : MonoBehaviour {
    public static GameHelperManager instance;

    public GameHelperInterface bearUIInf;   
	// Use this for initialization
	public void Awake () {
        // Every Awake overwrites this, so the last instance awakened wins.
        instance = this;
	}

    public void SetUIInterface(GameHelperInterface inf)
    {
        bearUIInf = inf;
    }

}
