// Stands in for the Playscape purchase SDK (in-app billing through Google Play): the item AnalyticsManager
// builds and the buy call ShopGui makes. No store is here: a purchase answers unpaid ("cancelled") on the
// next frame. AnswersPaid is internal, seen by the tests alone, so only a test can make it answer paid.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("ZombieSnipe.Tests")]

namespace Playscape.Purchase
{
	public class PurchaseItem
	{
		public string Name;
		public string GooglePlayId;
		public bool Consumable;

		public PurchaseItem(string name)
		{
			Name = name;
		}
	}

	public class Billing : MonoBehaviour
	{
		internal static bool AnswersPaid;
		static int transactions;

		string productId;
		Action<bool, string> onDone;

		// Buys productId; onDone(paid, the transaction id when paid, else the error) comes a frame later.
		public static void Buy(string productId, Action<bool, string> onDone)
		{
			Billing purchase = new GameObject("Billing").AddComponent<Billing>();
			purchase.productId = productId;
			purchase.onDone = onDone;
		}

		void Update()
		{
			Destroy(gameObject);
			Debug.Log("[billing] " + productId + (AnswersPaid ? ": paid" : ": unpaid"));
			if (AnswersPaid)
				onDone(true, "transaction-" + ++transactions);
			else
				onDone(false, "cancelled");
		}
	}
}
