/// <summary>
/// Numbering starts at 1, so Scene02 is 2 and SceneSp is 4; zero names no scene.
/// </summary>
public enum scenes
{
    Scene01 = 1,
    Scene02,
    Scene03,
    SceneSp
}
