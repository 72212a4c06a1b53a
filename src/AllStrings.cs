using UnityEngine;

/// <summary>
/// Addresses and texts that the menus and the share use.
/// </summary>
public static class AllStrings {

	// The privacy policy page: put the game's own address here before a release.
	public static string privacyPolicy = "https://example.com/privacy-policy";
	// The store page, as the store app opens it and as a shared link.
	public static string google_play = "market://details?id=" + Application.identifier;
	public static string http_app = "https://play.google.com/store/apps/details?id=" + Application.identifier;
	// Comes before the link in a winner's share.
	public static string win = "I won! Can you beat my score? ";
}
