/// <summary>
/// Named menu level numbers passed to UMenu.MenuOb; the difficulty panel uses Adventure, which is
/// 12.
/// </summary>
public class UP
{
	public const int Profiles = 2;
	public const int Options = 5;
	public const int Scores = 6;
	public const int Difficulty = 9;
	public const int Quit = 10;
	public const int Adventure = 12;
	public const int Extras = 16;
	public const int BuyNow = 17;
	public const int RateItNow = 18;
	public const int BuyNowELVINEX = 19;
}
