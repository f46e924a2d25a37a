using UnityEngine;

/// <summary>
/// Leaderboard row component with empty Start and Update bodies.
/// </summary>
public class RankItemUI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
