/*
 * Shows an integer as a row of digit images, with one NumItem copy created under this object per
 * character of the number's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowNumberWithPicComponent : MonoBehaviour {

    public GameObject NumItem;

    public void ShowNum(int point)
    {
        string curPointStr = point.ToString();
        for (int i = 0; i < curPointStr.Length; i++)
        {
            GameObject numObj = GameObject.Instantiate(NumItem);
            numObj.transform.parent = transform;
            numObj.transform.localScale = new Vector3(1, 1, 1);
            Image numImg = numObj.GetComponent<Image>();
            // For example, 42 yields sprites "number_4" then "number_2"; a negative number also
            // yields "number_-" for its sign.
            string numSpriteName = "number_" + curPointStr[i];
            ImageUtil.SetSprite(numImg, numSpriteName);
        }
    }
    
	
}
