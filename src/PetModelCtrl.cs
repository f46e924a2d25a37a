/*
 * Displays one pet by enabling only the child model for its level and scaling the transform by
 * level. That scale is either set at once or grown in Update at a fixed rate. AutoFit fills
 * LevelModels from the first child's pet/levelN objects.
 */
using UnityEngine;

public class PetModelCtrl : MonoBehaviour
{
	public int petID;
   
	private PetManager petManager ; 
    
	private PetAttribute petAttr;

    public GameObject[] LevelModels ;//模型替换列表

    public static int MaxPetLevel = 5;
	private Transform mTrans ;

    //default value of curScale and destScale is 0
    private float curScale = 0f;
    private float destScale = 0f;
    private float growTime = 0.5f; 

    private bool update = false;

    public bool isShowNext = false;

    void Awake()
    {
		
        mTrans = transform;
    }

    void OnEnable()
    {
        
    }

    public void UpdatePetModel()
    {
        UpdatePetModel(true);
    }

	public void ShowNextModel()
	{
		isShowNext = true ;
		UpdatePetModelNext(true);
	}

    public void UpdatePetModel(bool quick)
    {
		
    }
    public void UpdateSkin(int level) {

		UpdateToLevel (level,false);
    }
    public void UpdatePetModelNext(bool quick)
    {
		
    }

    public void UpdateToLevel(int level,bool quick)
    {
        Debug.Log("UpdateToLevel");
        petManager = PetManager.SharedPetManager();
        if (petManager != null)
        {
            petAttr = petManager.GetPetAttribute(petID);
            for (int i = 0; i < LevelModels.Length; i++) {
                // Only the model at index level - 1 stays active, so level 3 shows LevelModels[2].
                LevelModels[i].active = (i == level - 1 );
            }
        }
        if (!quick)
        {
            // Scale is 1 at level 4 and changes 0.15 per level: level 1 gives 0.55 and level 5
            // gives 1.15.
            destScale = 1f - (4 - level) * 0.15f;
            update = true;
        }
        else
        { 
            // The quick path stores the value without touching localScale. The transform changes
            // only later, in Update, while update is true.
            curScale = 1f - (4 - level) * 0.15f;
        }
    }

    void Update()
    { 
        if(update && curScale != destScale)
        {
            // Grows at growTime units per second. Since it only adds, a target below the current
            // scale is passed on the first step and snaps to the target.
            curScale += Time.deltaTime*growTime;
            if(curScale>destScale)
            {
                curScale = destScale;
                update = false;
            }
            mTrans.localScale = Vector3.one * curScale;
        }
    }

	public void AutoFit()
	{
		//宠物级别生成模型
		Transform transform=gameObject.transform.GetChild(0);
		// An array shorter than MaxPetLevel is replaced. Children pet/level1 to level5 must exist
		// under the first child, or Find returns null and this throws.
		if (LevelModels == null || LevelModels.Length < MaxPetLevel)
			LevelModels = new GameObject[MaxPetLevel];
		for (int i = 0; i < MaxPetLevel; i++)
		{
			LevelModels[i] = transform.Find("pet/level" + (i + 1)).gameObject;
		}
        UpdatePetModel();
	}

}
