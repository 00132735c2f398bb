/// <summary>
/// The names of the game's levels.
/// </summary>
public class Scenes
{
	public const string BOYFRIEND = "Boyfriend";
	public const string LOADING = "Loading";
}
