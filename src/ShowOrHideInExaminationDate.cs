/*
 * Reads once on Awake whether DataController reports an examination date. On every enable it then
 * activates ShowObj and deactivates HideObj on such a date, and does the reverse otherwise.
 */
using UnityEngine;

public class ShowOrHideInExaminationDate : MonoBehaviour
{
    
    bool isExaminationDate=false;
    public GameObject[] HideObj;
    public GameObject[] ShowObj;
    // Use this for initialization
    public void Awake()
    {
        isExaminationDate = DataController.instance.IsExaminationDate();
    }

    public void OnEnable()
    {
        for (int i = 0; i < ShowObj.Length; i++)
        {
            ShowObj[i].gameObject.SetActive(isExaminationDate);
        }

        for (int i = 0; i < HideObj.Length; i++)
        {
            HideObj[i].SetActive(!isExaminationDate);
        }
    }
}
