/*
 * Holds one pet passive skill row. Init splits the comma-separated skillData into ints in
 * m_SkillDataList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ValbeVo
{
    /// <summary>
    /// 宠物被动技能属性
    /// </summary>
    [System.Serializable]
    public class PetPassiveSkillAttribute
    {
        public int petId;     //宠物ID
        public int skillType; //宠物技能类型
        public string skillData;//技能加成数据

        public string describe;
        public string TipsContent;
        public string iconName;

        /// <summary>
        /// Not serialized, so the list starts empty and is only filled by Init. Calling Init again
        /// appends a second copy.
        /// </summary>
        [System.NonSerialized]
        public List<int> m_SkillDataList = new List<int>();

        public void Init()
        {
            if (!string.IsNullOrEmpty(skillData))
            {
                // For example, "10,20" gives [10, 20]. A non-numeric entry makes int.Parse throw.
                string[] allString = skillData.Split(',');
                for (int i = 0, length = allString.Length; i < length; i++)
                {
                    m_SkillDataList.Add(int.Parse(allString[i]));
                }
            }
            else 
            {
                Debug.LogError("skillData is null");
            }
        }
    }
}
