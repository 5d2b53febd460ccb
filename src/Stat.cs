/// <summary>
/// Holds one static switch, isLog, which is on by default.
/// </summary>
public class Stat
{
	public static bool isLog = true;
}
