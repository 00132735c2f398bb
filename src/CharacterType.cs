/// <summary>
/// The two characters a scene shows: the player's girl and a boyfriend.
/// </summary>
public enum CharacterType
{
	GIRL,
	BOYFRIEND
}
