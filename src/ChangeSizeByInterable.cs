/*
 * Resizes this element and its text between two presets as the target's interactable flag changes,
 * checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSizeByInterable : MonoBehaviour {
    public Selectable target;
    public RectTransform ToChangeTrans;
    public Vector2[] sizes;

    public Text toChangeText;
    public int[] TextSizes;
    private bool preState;
    void Start () {
        ToChangeTrans = (RectTransform)transform;
        refresh();
    }
	
	// Update is called once per frame
	void Update () {
        if(preState != target.interactable){
            refresh();
        }
	}

    void refresh(){
        preState = target.interactable;
        if(ToChangeTrans != null){
            // Index 1 is the interactable preset and index 0 the other, so both arrays need two
            // entries.
            ToChangeTrans.sizeDelta = sizes[preState? 1:0];
        }
        
        if(toChangeText != null){
            toChangeText.fontSize = TextSizes[preState? 1:0];
        }
    }
}
