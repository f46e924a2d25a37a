/*
 * Plain data holders: a food entry looked up from an item id together with a count, and one
 * evolution tier's level and count thresholds.
 */
using UnityEngine;


public class FoodPack
{
	public PetFood mFood = null;
	public int mCount = 0;
	
	public FoodPack(int foodItemId, int count)
	{
		// The lookup goes through the shared pet manager, so that manager must be available before
		// a pack is built.
		mFood = PetManager.SharedPetManager().GetPetFoodByItemId(foodItemId);
		mCount = count;
	}
}

public class PetEvolutionData
{
	public int m_EvolutionLevel;
	public int m_RequiredLevel;
	public int m_RequiredCount;

	public PetEvolutionData(int evoLevel, int requiredLevel, int requiredCount)
	{
		m_EvolutionLevel = evoLevel;
		m_RequiredLevel = requiredLevel;
		m_RequiredCount = requiredCount;
	}
}
