/// <summary>
/// One quest flag's value.
/// </summary>
public class QuestFlag
{
	public int intValue;
}
