/// <summary>
/// The scenes of the build; each member's name is its scene's name.
/// </summary>
public enum Scenes
{
    MainMenu,
    GamePlay
}
