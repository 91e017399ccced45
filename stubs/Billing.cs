// Stand-in for the Unibill billing plug-in, answering unpaid: ready after Initialise, a purchase
// never completes and a restore restores nothing. Only a test's own call records a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unibill
{
	public enum UnibillState
	{
		SUCCESS,
		CRITICAL_ERROR
	}
}

namespace Unibill.Impl
{
	public static class Unibiller
	{
		private static readonly Dictionary<string, int> Purchases = new Dictionary<string, int>();

		public static event Action<UnibillState> onBillerReady;
		public static event Action<string> onPurchaseComplete;

		public static void Initialise()
		{
			if (onBillerReady != null)
				onBillerReady(UnibillState.SUCCESS);
		}

		public static void initiatePurchase(string item, string developerPayload)
		{
			Debug.Log("Unibiller: purchase of " + item + " started, unpaid");
		}

		public static void restoreTransactions()
		{
			Debug.Log("Unibiller: nothing to restore");
		}

		public static int GetPurchaseCount(string item)
		{
			int count;
			Purchases.TryGetValue(item, out count);
			return count;
		}

		public static void clearTransactions()
		{
			Purchases.Clear();
		}

		/// <summary>
		/// For tests only: records a purchase that the store would have confirmed.
		/// </summary>
		public static void RecordPurchase(string item)
		{
			Purchases[item] = GetPurchaseCount(item) + 1;
		}
	}
}
