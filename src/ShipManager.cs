/*
 * Lazily creates a single shared manager that, on first access, loads the ship configuration list
 * and indexes it by item ID. The loader is given OnCfgUpdateResult as a callback, which clears the
 * dictionary and reloads everything when the matching config name is reported. The current ship's
 * item ID is kept in player storage, and a start-coin amount is held until UseStartCoins adds it
 * to the player's coins.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;

public class ShipManager {
    private const string c_pathfileName = "ShipAttr";
    private static ShipManager s_instance;
    /// <summary>
    /// 实例对象
    /// </summary>
    /// 
    public static ShipManager instance {
        get {
            if (ShipManager.s_instance == null) {
                ShipManager.s_instance = new ShipManager ();
                // init runs right after construction, by which point the dictionary field
                // initializer has already run.
                ShipManager.s_instance.init ();
            }
            return ShipManager.s_instance;
        }
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    /// 
    private void init() {

        loadingConfig ();
    }

    private void createFile() {
        GameHelper.writeFile<ShipConfig>(new ShipConfig (), c_pathfileName,3);

    }

    private void loadingConfig() {
        m_dicShip.Clear ();

        { 
            List<ShipConfig> list = new List<ShipConfig>();
           
            // The list is passed by ref, so whatever it holds after the call is what gets indexed.
            FileUtil.loadConfig<List<ShipConfig>>(c_pathfileName, ref list, OnCfgUpdateResult, false);
            foreach (ShipConfig ship in list) {
                ship.init ();
                // Dictionary.Add throws if two configs share an itemID.
                m_dicShip.Add (ship.itemID, ship);
            }
        }
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if(cfgName.Equals(c_pathfileName))
        {
            loadingConfig();
        }
    }

    public ShipConfig getShipConfigByItemID(int itemID) {
        if (this.m_dicShip.ContainsKey (itemID)) {
            return this.m_dicShip [itemID];
        }

        return null;
    }

    public ShipConfig getShipConfigByIndex(int index) {
        // Linear scan returning the first config whose index matches, or null if none does.
        foreach (KeyValuePair<int ,ShipConfig> ship in m_dicShip) {
            if (ship.Value.index == index) {
                return ship.Value;
            }
        }

        return null;
    }

    public int getShipCount() {
        return m_dicShip.Count;
    }

    public int getCurrentShip() {
        // Reads the saved item ID, falling back to ItemID.ShipStartID when nothing has been saved.
        return PlayerUtils.GetInt ("ship__current_itemID", (int)ItemID.ShipStartID);
    }

    public void setCurrentShipByItemID(int itemID) {
        PlayerUtils.Save ("ship__current_itemID",itemID);
    }

    private Dictionary<int, ShipConfig> m_dicShip = new Dictionary<int, ShipConfig> ();

    private int m_startCoins;
    public void setStartCoins(int coin) {
        m_startCoins = coin;
    }

    public void UseStartCoins() {
        // Adds the stored amount each time it is called; the stored value is not reset afterward.
        GameDataManager.addVal (G_DataType.CoinsAmount, m_startCoins);
    }
}
