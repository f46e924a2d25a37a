/// <summary>
/// Announces a pet skill of the given SkillType under USE_PET_SKILL_EVT, with a duration that
/// defaults to 0 when omitted.
/// </summary>
public class UsePetSkillEvent:GameEvent
{
    public const string Name = "USE_PET_SKILL_EVT";

    public SkillType skillType;
    public float duration;

    public UsePetSkillEvent(SkillType skillType,float duration=0f)
        : base(Name)
    {
        this.skillType = skillType;
        this.duration = duration;
    }
}
