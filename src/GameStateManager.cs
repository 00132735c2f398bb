/// <summary>
/// Decides the ads between scenes.
/// </summary>
public class GameStateManager
{
	private static GameStateManager sharedManager = new GameStateManager();
	
	public static GameStateManager SharedManager
	{
		get { return sharedManager; }
	}
	
	public void CheckToShowinterstitial(string scene)
	{
		MunerisManager.SharedManager.ShowTakeover("interstitial_" + scene);
	}
}
