/*
 * Builds a confirm dialog on demand under the scene object named "Canvas". It draws a label and
 * two buttons with immediate-mode GUI, reports the choice once through the callback, and then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestPayConfirm : MonoBehaviour
{
    static TestPayConfirm instance;
    private void Awake()
    {
        instance = this;
    }
    public static void Show(string text, CallBack_Void_B onCallback)
    {
        // AddComponent runs Awake at once, which sets instance before ShowPage is called below.
        if (instance == null)
        {
            GameObject go = new GameObject("计费确认框");
            go.transform.parent = GameObject.Find("Canvas").transform;
            Image image = go.AddComponent<Image>();
            image.GetComponent<RectTransform>().SetAsLastSibling();
            image.color = Color.white * 0.5019608f;
            RectTransform rt = image.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(0.5f,0.5f);
            go.transform.localPosition = new Vector3(0, 0, -3000);

            go.AddComponent<TestPayConfirm>();
        }
        instance.ShowPage(text, onCallback);
    }

    string title = "";
    CallBack_Void_B OnChooseResult = null;
    bool inited = false;
    void ShowPage(string text, CallBack_Void_B onCallback)
    {
        title = text;
        OnChooseResult = onCallback;
        inited = true;
    }

    /// <summary>
    /// OnGUI stays blank until ShowPage sets inited. After a button press the object is destroyed,
    /// so the next Show builds a fresh dialog.
    /// </summary>
    void OnGUI()
    {
        if (!inited)
        {
            return;
        }
        GUI.color = Color.black;
        // The area starts a third of the width from the left and two fifths down, and is half the
        // screen wide and a fifth high.
        GUILayout.BeginArea(new Rect(Screen.width/3, Screen.height/5*2, Screen.width/2, Screen.height/5));
        GUILayout.Label(title, GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10));
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("取消", GUILayout.Width(Screen.width / 5), GUILayout.Height(Screen.height / 20)))
        {
            if (OnChooseResult != null)
            {
                OnChooseResult(false);
            }
            Destroy(gameObject);
        }
        GUILayout.Space(20);
        if (GUILayout.Button("确认", GUILayout.Width(Screen.width / 5), GUILayout.Height(Screen.height / 20)))
        {
            if (OnChooseResult != null)
            {
                OnChooseResult(true);
            }
            Destroy(gameObject);
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();

    }
}
