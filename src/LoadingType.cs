/*
 * Lists loading contexts, with implicit values from Init as 0 to Endless as 7.
 */
using UnityEngine;

public enum LoadingType
{
	Init,
	CustomUI,
	LevelMode,
	ChooseCharacterUI,
	SelectLevelUI,
    SavePartner,
    SavePartnerUI,
    Endless,
}
