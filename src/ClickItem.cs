/*
 * Implements a timed UI marker: Updata, called from outside, compares elapsed real time with
 * lifeTime. It changes the sprite at one third and at two thirds of that time, and clears isShow
 * once the time is up. Hide destroys the marker at once, and ClickDestroy destroys it after a 1.2
 * second wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClickItem : MonoBehaviour
{
    /// <summary>
    /// This must be set from Time.realtimeSinceStartup, because Updata subtracts it from that
    /// clock.
    /// </summary>
    public float startTime;

    public float lifeTime;

    public Vector3 position;

    public float clickDistance;

    public bool isShow = true;

    public int id;
    
    public void Hide()
    {        
        Debug.Log("this one is destroy  " + startTime);       
        Destroy(gameObject);
    }

    public void ClickDestroy()
    {
        StartCoroutine(HidenAfterTween());
    }

    IEnumerator HidenAfterTween()
    {
        Vector3 ends = transform.localScale * 1.5f;
        yield return new WaitForSeconds(1.2f);
        Destroy(gameObject);
    }
    public void SetSprite(string spriteName)
    {
        ImageUtil.SetSprite(GetComponent<Image>(), spriteName);
    }

    public void SetPosition(Vector3 setPosition)
    {
        position = setPosition;
        transform.localPosition = position;
    }

    /// <summary>
    /// With lifeTime 3: at time 1.5, the sprite becomes gq_bossdianjihong; at 2.5,
    /// gq_bossdianjihuang; at 3.1, isShow becomes false. Clearing isShow does not destroy the
    /// object, and the sprite is set again on every call within a band.
    /// </summary>
    public void Updata()
    {        
        float time = Time.realtimeSinceStartup - startTime;
        if (time > lifeTime)
        {            
            isShow = false;
        }
        else if (time > lifeTime * 2 / 3)        
        {            
            SetSprite("gq_bossdianjihuang");
        }
        else if (time > lifeTime / 3)
        {
            SetSprite("gq_bossdianjihong");
        }
    }
}
