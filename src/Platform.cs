/// <summary>
/// Integer codes for target platforms: AppStore is 1, MacApp 2 and MSM4A 3.
/// </summary>
public class Platform
{
	public const int AppStore = 1;
	public const int MacApp = 2;
	public const int MSM4A = 3;
}
