using UnityEngine;

/// <summary>
/// 选人界面的模型：最高级角色模型和按等级的船模型。模型在面板上设置，没有设置时从 Resources 的 modelPath 加载
/// </summary>
public class BRAREDORTest : MonoBehaviour
{
    private static BRAREDORTest _instance;

    public static BRAREDORTest instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BRAREDORTest>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("BRAREDORTest");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<BRAREDORTest>();
                }
            }
            return _instance;
        }
    }

    public GameObject maxRoleModel;
    public GameObject[] boatModels;
    public string maxRolePath = "Players/Player_max";
    public string boatPath = "Players/Boat_";

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    public GameObject GetMaxRoleModel()
    {
        if (maxRoleModel == null)
        {
            maxRoleModel = Resources.Load<GameObject>(maxRolePath);
        }
        return maxRoleModel;
    }

    /// <summary>
    /// level 从1开始，超出范围的取最近的一级
    /// </summary>
    public GameObject GetBoatModelByLevel(int level)
    {
        if (boatModels != null && boatModels.Length > 0)
        {
            int index = Mathf.Clamp(level - 1, 0, boatModels.Length - 1);
            if (boatModels[index] != null) return boatModels[index];
        }
        return Resources.Load<GameObject>(boatPath + Mathf.Max(level, 1));
    }
}
