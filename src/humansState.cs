/// <summary>
/// States CG 0, Game 1, Over 2 and RideShark 3; CG is the default value.
/// </summary>
public enum humansState
{
    CG,
    Game,
    Over,
    RideShark
}
