/// <summary>
/// Pairs one character with the Scope held by the ContextHolder base, and neither changes after
/// construction.
/// </summary>
internal sealed class CharacterToken : ContextHolder
{
    private char _char;

    public CharacterToken(char c, Scope context)
        : base(context)
    {
        SetCharacter(c);
    }

    public char Character()
    {
        return _char;
    }

    private void SetCharacter(char value)
    {
        _char = value;
    }
}
