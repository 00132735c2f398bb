using UnityEngine;

/// <summary>
/// The Loading scene's script: once a run it opens the database, loads the game data and player 1,
/// and makes the character kept across levels.
/// </summary>
public class LoadingScene : MonoBehaviour
{
	void Awake()
	{
		if (DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		DatabaseManager.SharedManager.Open();
		ExpTable.Load();
		ItemSubcategories.Load();
		Items.Load();
		ItemConflicts.Load();
		Boyfriends.Load();
		Globals.mainPlayer = new Player();
		Globals.mainPlayer.PlayerId = 1;
		Globals.mainPlayer.Load();
		Globals.globalCharacter = new GameObject("GlobalCharacter");
		Globals.globalCharacter.AddComponent<Animation>();
		Globals.globalCharacter.AddComponent<CharacterManager>();
		DontDestroyOnLoad(Globals.globalCharacter);
	}
}
