/*
 * Each time this component is enabled, it waits two seconds, then activates the animation's object
 * and plays the fly clip once.
 */
using UnityEngine;
using System.Collections;

public class StartSceneMonkey : MonoBehaviour {

    public Animation ani;

    void OnEnable()
    {
        StartCoroutine("playAnim");
    }
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    IEnumerator playAnim()
    {
        yield return new WaitForSeconds(2);
        ani.gameObject.SetActive(true);
        ani.Play("fly");
        ani.wrapMode = WrapMode.Once;
    }
}
