/*
 * Shows one of two sets of extra skin objects by rider advance stage. The first stage or any other
 * value hides both sets, the second stage shows only the first set, and the third stage shows only
 * the second set. On enable, the stage is read from the rider with DriverID. SetSkinByStage
 * applies a given stage without a lookup.
 */
using UnityEngine;

public class DriverSkinSet : MonoBehaviour {

    public GameObject[] FirstAdvSkin;
    public GameObject[] SecondAdvSkin;

    public int DriverID;

    public void OnEnable()
    {
        Refresh();
    }
    public void Refresh()
    {
        // When DataController.instance is null, the rider lookup is skipped and the third-stage
        // skin is shown instead.
        if (DataController.instance != null)
        {
            Rider rider = RiderManager.instance.getRider(DriverID);
            switch (rider.GetRiderAdvanceStage())
            {
                case RiderAdvanceStage.FirstStage:
                    NormalStage();
                    break;
                case RiderAdvanceStage.SecondStage:
                    SecondStage();
                    break;
                case RiderAdvanceStage.ThirdStage:
                    ThirdStage();
                    break;
                default:
                    NormalStage();
                    break;
            }
        }
        else
        {
            ThirdStage();
        }
    }

    /// <summary>
    /// Uses the same stage-to-skin mapping as Refresh, for callers that already hold a stage value.
    /// </summary>
    public void SetSkinByStage(RiderAdvanceStage pStage)
    {
        switch (pStage)
        {
            case RiderAdvanceStage.FirstStage:
                NormalStage();
                break;
            case RiderAdvanceStage.SecondStage:
                SecondStage();
                break;
            case RiderAdvanceStage.ThirdStage:
                ThirdStage();
                break;
            default:
                NormalStage();
                break;
        }
    }

    private void NormalStage()
    {
        SetFirstSkin(false);
        SetSecondSkin(false);
    }

    private void SecondStage()
    {
        SetFirstSkin(true);
        SetSecondSkin(false);
    }
    private void ThirdStage()
    {
        SetFirstSkin(false);
        SetSecondSkin(true);
    }

    /// <summary>
    /// Elements are toggled one by one, so every entry must be assigned; an empty array changes
    /// nothing.
    /// </summary>
    private void SetFirstSkin(bool isShow)
    {
        for (int i = 0; i < FirstAdvSkin.Length;i++ )
        {
            FirstAdvSkin[i].SetActive(isShow);
        }
    }
    private void SetSecondSkin(bool isShow)
    {
        for (int i = 0; i < SecondAdvSkin.Length; i++)
        {
            SecondAdvSkin[i].SetActive(isShow);
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}
