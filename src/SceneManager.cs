using UnityEngine;

/// <summary>
/// Changes levels, saving the player first when asked.
/// </summary>
public class SceneManager
{
	private static SceneManager sharedManager = new SceneManager();
	
	public static SceneManager SharedManager
	{
		get { return sharedManager; }
	}
	
	public void LoadScene(string scene, bool save)
	{
		if (save)
		{
			Globals.mainPlayer.Save();
		}
		Application.LoadLevel(scene);
	}
}
