/*
 * Signals pet-carried flight for duration, which defaults to 5 when the caller passes none.
 */
using UnityEngine;

public class CharacterFlyByPetEvent : GameEvent
{
    public const string Name = "CHARACTER_FLY_BY_PET_EVT";

    public CharacterFlyByPetEvent(float duration=5f)
        : base(Name)
    {
        this.duration = duration;
    }

    public float duration;
}
