// Stands in for the Steam client: there is none, so no game language comes from it.
public class SteamStatsAndAchievements
{
	public static string steamGameLang = null;
}
