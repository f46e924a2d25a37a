/*
 * Loads ModelLevelConfig as a lazy static singleton from the "model_level_config" file through
 * FileUtil. When FileUtil reports an upgraded config under that name, it reloads. getInstance
 * falls back to a default instance when loading yields nothing.
 */
using UnityEngine;
using System;
[Serializable]
public class ModelLevelConfig{

	public const int endLessPayConfigId = 31;
	public const int physicPayConfigId = 30;

	public const int physicAdd = 10;//体力包++


    public static ModelLevelConfig instance;

    private static void Init()
    {
        LoadModelLevelCfg();
    }
    private static void LoadModelLevelCfg()
    {
        ModelLevelConfig cfg = new ModelLevelConfig();
        // cfg is passed by ref and may be replaced or set to null. Only a non-null result replaces
        // instance, so a failed reload keeps the previous config.
        FileUtil.loadConfig<ModelLevelConfig>("model_level_config", ref cfg, OnCfgUpgradeResult);
        if (cfg != null)
        {
            instance = cfg;
        }
    }
    private static void OnCfgUpgradeResult(string cfgName)
    {
        if (cfgName == "model_level_config")
        {
            LoadModelLevelCfg();
        }
    }

    public  static ModelLevelConfig getInstance()
    {
        if (instance == null)
        {
            Init();
            // A default object is created when loading leaves instance null, so callers never
            // receive null.
            if (instance == null)
            {
                instance = new ModelLevelConfig();
            }

        }
        return instance;
    }

    /// <summary>
    /// Writes a default-constructed config to the same file name that LoadModelLevelCfg reads.
    /// </summary>
    public static void CreateDefaultConfig()
    {
        ModelLevelConfig cfg = new ModelLevelConfig();
        FileUtil.writeConfigToFile<ModelLevelConfig>("model_level_config", cfg);
    }
}
