/*
 * Sets a Text to mPrefix followed by the localized string for mKey, formatted with mParams, once
 * in Start; it uses the Text on this object when none is assigned.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class LanguageShowDesByKey : MonoBehaviour {

    public String mKey;

    public Text mText;

    public string mPrefix;

    public string[] mParams;

    public void Awake()
    {
        if (mText == null)
        {
            mText = this.GetComponent<Text>();
        }
    }

    public void Start()
    {
        InitInfo();
    }

    private void InitInfo()
    {
        mText.text = mPrefix + String.Format(SimpleLanguageManager.Instance.GetContentByKey(mKey),mParams);
    }
}
