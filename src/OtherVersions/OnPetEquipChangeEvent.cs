/// <summary>
/// Game event tagged OnPetEquipChangeEvent that carries the newly equipped pet id and the previous
/// one.
/// </summary>
public class OnPetEquipChangeEvent : GameEvent{
	public const string EVT_TAG = "OnPetEquipChangeEvent";
	
	public int curPetId;
	public int prePetId;
	
	public OnPetEquipChangeEvent(int curPetId, int prePetId):base(EVT_TAG){
		this.curPetId = curPetId;
		this.prePetId = prePetId;
	}
}
