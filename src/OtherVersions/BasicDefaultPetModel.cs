/*
 * Base MonoBehaviour for pet models; BindPet stores the given pet id in a protected field for
 * subclasses to use.
 */
using UnityEngine;

/// <summary>
/// 特殊宠物资源特效或者原始宠物基类继承的基类。
/// 
/// </summary>
public class BasicDefaultPetModel : MonoBehaviour 
{
    protected int petId;

    [HideInInspector]
    public GameObject rlLogo;

	public virtual void BindPet(int petId)
	{
        this.petId = petId;


        if(petId < 31)
        {
            petId = petId + 31;
        }

	}
}
