/*
 * Re-sorts the parent's AutoSort whenever this child is enabled or disabled.
 */
using UnityEngine;

public class UISortItem : MonoBehaviour
{

    AutoSort sort;

	void Awake ()
	{
	    // Needs a parent transform.
	    sort = transform.parent.GetComponent<AutoSort>();
	}
	
	void OnEnable () {
	    if (sort!=null)
	    {
	        sort.Sort();
	    }
	}

    void OnDisable()
    {
        if (sort != null)
        {
            sort.Sort();
        }
    }

}
