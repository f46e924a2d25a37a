/*
 * Gives each subclass one shared instance. Instance returns the cached one, else searches the
 * scene, else creates a hidden, unsaved object and adds the component to it. Awake keeps the first
 * instance alive across scene loads and destroys the GameObject of any later duplicate.
 */
using UnityEngine;

/// <summary>
/// Mono的单件模板
/// </summary>
/// <typeparam name="T">继承于UnitySingleton或者是在此之上增加SingleTon的类</typeparam>
public class UnitySingleton<T> : MonoBehaviour where T : Component //继承以后可能需要调用，所以不能设置为抽象类，要放到修演器中
{
    private static T _instance;
    public static T Instance
    {
        get 
        {
            if (_instance == null)
            {

                _instance = FindObjectOfType(typeof(T)) as T;  //自定义会更合理一些
                if (_instance == null)
                {
                    GameObject tObj = new GameObject();
                    tObj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = (T)tObj.AddComponent(typeof(T));
                }
            }
            return _instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (_instance == null)//在父类中实现这部分的操作更合理而且更容易扩充
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }



}
