/*
 * Editor context-menu helpers; the food command writes the pet manager's food array to
 * tmp_pet_config.
 */
using UnityEngine;

public class PetConfigDebug : MonoBehaviour {

	[ContextMenu("生成默认宠物配置文件")]
	public void CreateDeafultPetConfig(){
	}

	[ContextMenu("生成默认食物配置文件")]
	public void CreateDefaultPetFood(){
		PetFood[] arr = PetManager.SharedPetManager().m_PetConfigs.m_PetFoodArr;
		
		FileUtil.writeConfigToFile<PetFood[]>("tmp_pet_config", arr, false);
	}
}
