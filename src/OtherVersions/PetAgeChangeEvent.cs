/*
 * Game event, keyed by a constant name, carrying one pet's id.
 */
using UnityEngine;

public class PetAgeChangeEvent : GameEvent
{
	public const string Name = "PET_AGE_CHANGE_EVT";
	public int petID;
	public PetAgeChangeEvent(int petID) : base(Name)
	{
		this.petID = petID;
	}
}
