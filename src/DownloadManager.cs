/// <summary>
/// Asks the player to download a content pack; the content server is not part of this program.
/// </summary>
public class DownloadManager
{
	private static DownloadManager sharedManager = new DownloadManager();
	
	public static DownloadManager SharedManager
	{
		get { return sharedManager; }
	}
	
	public void AskForDLCUpgrade(bool queued, int dlcId, int dlcVersion)
	{
		PopupManager.ShowPopup("Download content pack " + dlcId + " to meet him?", queued, null);
	}
}
