/*
 * Runs a jump clip and then a looping idle clip, centres the child at start, and resets the child
 * to a fixed offset on disable.
 */
using UnityEngine;
using System.Collections;

public class StartSceneFlog : MonoBehaviour {

    public Animation ani;

    bool isJump  = false;

    public Transform child;

    void Start()
    {
        StartCoroutine("playAnim");
        // Slerp clamps t to 0..1, so a clip one second or longer puts the child exactly at zero.
        child.localPosition = Vector3.Slerp(child.localPosition, Vector3.zero, ani["JumpFromWater"].length);

        if (child.localPosition == Vector3.zero)
        {
            isJump = true;
        }
    }

    void OnEnable()
    {
        isJump = false;
    }

    void OnDisable()
    {
        child.localPosition = new Vector3(1.831609f, -1.529627f, -1.661295f);
    }
    IEnumerator playAnim()
    {

        ani.Play("JumpFromWater");

        yield return new WaitForSeconds(ani["JumpFromWater"].length);
        ani.Play("AwaitLocal");
        ani.wrapMode = WrapMode.Loop;
    }
    void Update()
    {
    }
}
