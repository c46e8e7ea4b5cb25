// Stand-in of the outside service AdColony: it takes its configuration and keeps the subscribers of
// its rewarded-video result; the game never shows an AdColony ad, so no result is ever reported.
using System;

public static class AdColony
{
	public static event Action<bool, string, int> OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
	}
}
