/// <summary>
/// A quest, known by its activity id.
/// </summary>
public class Quest
{
	public int activityId;
}
