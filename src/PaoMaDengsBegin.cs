/*
 * Runs a start-up sequence for the child lamps named PMDeng_0, PMDeng_1 and so on. It collects and
 * hides them, switches them on one by one from the highest index down, then sets each one's Point
 * image, again from the highest index down. BeginSpeed and LightSpeed set the delays between
 * steps, and doingPaoMaDengsBegin stays true until both passes end. Awake sets the static
 * instance, which SharedPaoMaDengsBegin returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaoMaDengsBegin : MonoBehaviour {

    public static PaoMaDengsBegin instance;
    public float BeginSpeed;
    public float LightSpeed;
    public bool doingPaoMaDengsBegin = true;
    public Dictionary<int,Transform> PaoMaDengs;


    void Awake()
    {
        instance = this;
        doingPaoMaDengsBegin = true;
    }

	// Use this for initialization
	void Start () {
        doingPaoMaDengsBegin = true;
        StartCoroutine(DoPaoMaDengsBegin());
	}

    IEnumerator DoPaoMaDengsBegin()
    {
        // Defers the scan of children by one frame after Start.
        yield return null;

        int parentCount = this.gameObject.transform.childCount;
        PaoMaDengs = new Dictionary<int, Transform>();
        for (int i = 0; i < parentCount; i++)
        {
            if (transform.FindChild("PMDeng_" + i) != null)
            {
                PaoMaDengs.Add(i, transform.FindChild("PMDeng_" + i));
                PaoMaDengs[i].gameObject.SetActive(false);
                // Start colours cycle through the configured list: with 3 colours, lamp 4 gets
                // colour id 1. Odd-numbered lamps start in the flashing state.
                PaoMaDengs[i].gameObject.GetComponent<PaoMaDeng>().mStartColorId = i % UIGuessManager.SharedUIGuessManager().pmdColorsConfigList.Count;
                PaoMaDengs[i].gameObject.GetComponent<PaoMaDeng>().mStartFlash = (i % 2 == 0 ? false : true);
            }
        }

        yield return null;

        for (int i = parentCount - 1; i >= 0; i--)
        {
            PaoMaDengs[i].gameObject.SetActive(true);
            PaoMaDengs[i].GetComponent<PaoMaDeng>().ChangeFlash(false);
            yield return new WaitForSeconds(BeginSpeed);
        }
        for (int i = parentCount - 1; i >= 0; i--)
        {
            PaoMaDengs[i].gameObject.SetActive(true);
            ImageUtil.SetSprite(PaoMaDengs[i].FindChild("Point").gameObject.GetComponent<UnityEngine.UI.Image>(), PaoMaDengs[i].GetComponent<PaoMaDeng>().getStartFlash() == false ? PaoMaDeng.altasname_unflash : PaoMaDeng.altasname_flash);
            yield return new WaitForSeconds(LightSpeed);
        }
        doingPaoMaDengsBegin = false;
        yield return null;
    }

    public static PaoMaDengsBegin SharedPaoMaDengsBegin()
    { 
        return instance;
    }
}
