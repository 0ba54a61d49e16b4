// Stand-in for Metaps Analytics (MetapsAnalyticsScript): written from the game's callers, not from Metaps' source.
// Sends nothing: each call is recorded in Tracked (kept to the last MaxRecords entries).
using System.Collections.Generic;
using System.Globalization;

public static class MetapsAnalyticsScript
{
	public const int MaxRecords = 1000;

	/// <summary>What was tracked, one line a call: kind and arguments separated by tabs.</summary>
	public static readonly List<string> Tracked = new List<string>();

	static void Record(params string[] parts)
	{
		if (Tracked.Count >= MaxRecords)
		{
			Tracked.RemoveAt(0);
		}
		Tracked.Add(string.Join("\t", parts));
	}

	public static void TrackEvent(string category, string name)
	{
		Record("event", category, name);
	}

	public static void TrackSpend(string category, string name, int value)
	{
		Record("spend", category, name, value.ToString(CultureInfo.InvariantCulture));
	}

	public static void TrackPurchase(string productId, double price, string currency)
	{
		Record("purchase", productId, price.ToString(CultureInfo.InvariantCulture), currency);
	}
}
