/// <summary>
/// The player's account on one social network.
/// </summary>
public class SocialElement
{
	public enum TYPE
	{
		FACEBOOK,
		GOOGLEPLUS,
		TWITTER
	}
	
	public TYPE type;
	public string socialId;
	public string appearName;
	public string loginName;
	public string loginPassword;
	
	public SocialElement(TYPE pType)
	{
		type = pType;
	}
}
