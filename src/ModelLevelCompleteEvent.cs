/*
 * Level-complete signal with no payload, sent under MODEL_LEVEL_COMPLETE_EVT.
 */
using UnityEngine;

public class ModelLevelCompleteEvent : GameEvent {

    public const string Name = "MODEL_LEVEL_COMPLETE_EVT";

    public ModelLevelCompleteEvent():base(Name)
    { 
    
    }


}
