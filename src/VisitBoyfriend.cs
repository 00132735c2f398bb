/// <summary>
/// The date chosen on the street: which boyfriend, at which location, and whether it is a sexy one.
/// </summary>
public class VisitBoyfriend
{
	public static Boyfriend boyfriend;
	public static int location;
	public static bool isSexy;
}
