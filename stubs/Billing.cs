// Plain stand-in for the app-store billing service: prices are fixed texts and every purchase answers unpaid.
using System;

namespace Billing
{
	public static class Store
	{
		public static bool IsReady => true;

		public static string Price(string productId) => productId switch
		{
			"gold0" => "$0.99",
			"gold1" => "$4.99",
			"gold2" => "$9.99",
			"gold3" => "$19.99",
			"gold4" => "$49.99",
			"trader" => "$2.99",
			_ => "$0.99"
		};

		// Never calls completed: the failure comes on the next frame, as a store's answer would.
		public static void Purchase(string productId, Action<string> completed, Action<string> failed)
		{
			UnityEngine.Engine.NextFrame(() => failed(productId));
		}
	}
}
