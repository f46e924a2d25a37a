/*
 * Shows or hides a max-level skin object for one pet, based on whether the item with the same id
 * as the pet has reached the pet config's maxLevel. The check runs once in Start and again
 * whenever an ItemUpgradeEvent names this pet's id. The listener is added in Awake and removed in
 * OnDestroy, so the component only reacts while it exists. UIShowChangeSkin flips the skin
 * object's active state while Is_ShowChangeSkin is true, and resets the i_GapTime counter.
 */
using UnityEngine;

namespace ValbeVo
{
    /// <summary>
    /// 更换宠物皮肤
    /// </summary>
    public class ChangePetSkin : MonoBehaviour
    {
        public int m_PetId;
        public GameObject objMaxLevelSkin;
        /// <summary>
        /// Cleared by CheckPetSkin when the pet is at max level, which stops UIShowChangeSkin from
        /// toggling the skin.
        /// </summary>
        public bool Is_ShowChangeSkin = false;
        public float m_GapTime = 5f;  //间隔时间
        private float i_GapTime = 0f;  //计时时间

        void Awake()
        {
            GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        }

        void OnDestroy()
        {
            GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
        }

        void Start()
        {
            CheckPetSkin();
        }

        /// <summary>
        /// 是否满级
        /// </summary>
        /// <returns></returns>
        public bool CheckPetSkin() 
        {
            // Returns false when the object is null, when either lookup fails, or when the pet is
            // maxed. It returns true only when the pet is below max. For example, with maxLevel
            // 10, Level 10 shows the skin and returns false, while Level 9 leaves it hidden and
            // returns true.
            if (objMaxLevelSkin != null) 
            {
                // Hidden first, so every path except the max-level one ends with the skin
                // inactive.
                objMaxLevelSkin.SetActive(false);
                //宠物是否满级
                PetAttribute petAttr = PetManager.instance.GetPetAttribute(m_PetId);
                // The item is looked up with the pet id, so the pet and its item share one id.
                Item item = ItemManager.instance.GetItem(m_PetId);
                if (petAttr != null && item != null)
                {
                    if (item.Level >= petAttr.m_Config.maxLevel)
                    {
                        objMaxLevelSkin.SetActive(true);
                        Is_ShowChangeSkin = false;
                        return false;
                    }
                    else 
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 宠物升级事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="_evt"></param>
        private void OnItemUpgradeEvent(object sender, GameEvent _evt)
        {
            // A direct cast, so a different event type on this channel throws
            // InvalidCastException.
            ItemUpgradeEvent itemEvent = (ItemUpgradeEvent)_evt;
            if (itemEvent.itemId == m_PetId)
            {
                CheckPetSkin();
            }
        }

        /// <summary>
        /// 皮肤状态
        /// </summary>
        public void UIShowChangeSkin()
        {
            if (Is_ShowChangeSkin) 
            {
                if (objMaxLevelSkin != null)
                {
                    // activeInHierarchy is also false when a parent is inactive, so this branch
                    // can call SetActive(true) on an object that is already self-active.
                    if (objMaxLevelSkin.activeInHierarchy)
                    {
                        objMaxLevelSkin.SetActive(false);
                    }
                    else 
                    {
                        objMaxLevelSkin.SetActive(true);
                    }
                    i_GapTime = 0;
                }
            }
        }
        /// <summary>
        /// 显示高级皮肤
        /// </summary>
        public void ShowMaxLevelSkin()
        {
            objMaxLevelSkin.SetActive(true);
        }
    }
}
