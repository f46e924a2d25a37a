/*
 * Panel that shows an item's model and label. The static Show opens the panel and refreshes the
 * instance stored in Awake. Refresh stores an optional callback, and the check button or OnClose
 * runs it before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowModelUI : IptvPanel
{
    /// <summary>
    /// Set in Awake; Show uses it right after ShowPanel, so it must already be non-null by then.
    /// </summary>
    public static ShowModelUI instance;

    public UIModelHelper uiModel;
    public Text modelName;
    public Button goCheckBtn;

    /// <summary>
    /// Replaced on every Refresh, including with null.
    /// </summary>
    CallBack_Void mCallback = null;
    public void Awake()
    {
        Debug.Log("awake");
        ShowModelUI.instance = this;
    }
   
    
    public override void OnEnable()
    {
        base.OnEnable();
        goCheckBtn.onClick.AddListener(OnGoCheckBtnClick);
    }
    public override void OnDisable()
    {
        base.OnDisable();
        goCheckBtn.onClick.RemoveListener(OnGoCheckBtnClick);
    }
    public static void Show(Item item, bool isTouch = false, EggState state = EggState.Hatched,CallBack_Void callback = null)
    {
        Debug.Log("111");
        UIManager.instance.ShowPanel(UIPanelNames.ShowModelUI);
        instance.Refresh(item, isTouch, state,callback);
    }
    public void Refresh(Item item,bool isTouch = false, EggState state = EggState.Hatched,CallBack_Void callback = null )
    {
        modelName.text = GetText(item.itemId, state);   
        uiModel.init(item, isTouch, state);
        this.mCallback = callback;
    }

    void Start()
    {


    }
    void Update()
    {

    }
    public void OnGoCheckBtnClick()
    {
        // The callback runs before the panel is hidden.
        if(mCallback != null) mCallback();
        UIManager.instance.HidePanel(UIPanelNames.ShowModelUI,true);;
    }
    string GetText(int id,EggState state)
    {
        string text = "";
        Item item = ItemManager.instance.GetItem(id);
        // Only ids 31 to 35 get a label; for example, id 32 with EggState.Egg gives the item name
        // plus the egg suffix. Any other id returns an empty string.
        if(id >= 31 && id <= 35)
        {
            switch(state)
            {
                case EggState.Egg:
                    text = item.name + " (宠物蛋)";
                    break;
                case EggState.BrokenEgg:
                    text = item.name + " (分开蛋)";
                    break;
                case EggState.Hatched:
                    text = item.name + " (宠物)";
                    break;
                default:
                    text = "";
                    break;
            }
        }
        return text;
    }

    /// <summary>
    /// Same result as the check button.
    /// </summary>
    void OnClose()
    {
        if(mCallback != null) mCallback();
        UIManager.instance.HidePanel(UIPanelNames.ShowModelUI, true); ;
    }
}
