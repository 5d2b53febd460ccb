// Stands in for the native plug-in layer (store, analytics, dashboard, busy indicator).
// The store answers unpaid and not rated; only a test may set otherwise.
using UnityEngine;

public class CallNativeCode
{
	public static bool purchased, rated, subscribed;
	public static bool indicatorShown;

	public static bool AppAlreadyPurchased() { return purchased; }
	public static bool AppAlreadyRated() { return rated; }
	public static bool AppAlreadySubscription() { return subscribed; }
	public static bool bfgModulesIsActive() { return false; }
	public static string GetBuildVersion() { return string.Empty; }

	public static void ShowIndicatorView() { indicatorShown = true; Debug.Log("Native: ShowIndicatorView"); }
	public static void HideIndicatorView() { indicatorShown = false; Debug.Log("Native: HideIndicatorView"); }

	public static void FA_StartGame() { Debug.Log("Native: FA_StartGame"); }
	public static void FA_EndGame() { Debug.Log("Native: FA_EndGame"); }
	public static void FA_EndLevel(string mode, uint episode, uint level) { Debug.Log("Native: FA_EndLevel " + mode + " " + episode + " " + level); }
	public static void ShowDashboard() { Debug.Log("Native: ShowDashboard"); }
	public static void bMoreGames() { Debug.Log("Native: bMoreGames"); }
	public static void biSplash() { Debug.Log("Native: biSplash"); }
}
