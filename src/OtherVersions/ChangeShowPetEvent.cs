/// <summary>
/// Parameterless game event that only passes its name, CHANGE_SHOW_PET_EVT, to the GameEvent base.
/// </summary>
public class ChangeShowPetEvent : GameEvent {
	public const string Name = "CHANGE_SHOW_PET_EVT";
	
	public ChangeShowPetEvent() : base(Name) {
	}
}
