// Stand-in for the Unibill store (not the real library): reads the inventory resource and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState {
	SUCCESS,
	CRITICAL_ERROR
}

public class PurchasableItem {
	public readonly string Id;
	public readonly string name;

	public PurchasableItem(string id, string name) {
		Id = id;
		this.name = name;
	}
}

public class PurchaseEvent {
	public readonly PurchasableItem PurchasedItem;

	public PurchaseEvent(PurchasableItem item) {
		PurchasedItem = item;
	}
}

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	static PurchasableItem[] items = new PurchasableItem[0];
	// Purchases made in this process, by id, in the order first bought.
	static Dictionary<string, int> counts = new Dictionary<string, int>();
	static List<PurchasableItem> bought = new List<PurchasableItem>();

	public static PurchasableItem[] AllPurchasableItems {
		get { return items; }
	}

	// Reads [{"id": ..., "name": ...}, ...] from Resources/unibillInventory.json, then reports ready.
	public static void Initialise() {
		TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
		if (inventory == null) {
			Debug.LogError("Unibill: no inventory resource");
			if (onBillerReady != null)
				onBillerReady(UnibillState.CRITICAL_ERROR);
			return;
		}
		List<PurchasableItem> list = new List<PurchasableItem>();
		using (JsonDocument doc = JsonDocument.Parse(inventory.text)) {
			foreach (JsonElement e in doc.RootElement.EnumerateArray())
				list.Add(new PurchasableItem(e.GetProperty("id").GetString(), e.GetProperty("name").GetString()));
		}
		items = list.ToArray();
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static int GetPurchaseCount(PurchasableItem item) {
		int n;
		return item != null && counts.TryGetValue(item.Id, out n) ? n : 0;
	}

	// No store to pay here: every purchase fails and nothing is bought.
	public static void initiatePurchase(PurchasableItem item) {
		Debug.Log("Unibill: purchase of " + item.Id + " failed (no store here)");
		if (onPurchaseFailed != null)
			onPurchaseFailed(item);
	}

	// Tests only: completes a purchase of the item with this id as if it had been paid.
	public static void CompletePurchaseForTest(string id) {
		PurchasableItem item = Array.Find(items, i => i.Id == id);
		if (item == null) {
			Debug.LogError("Unibill: unknown item " + id);
			return;
		}
		int n = GetPurchaseCount(item);
		if (n == 0)
			bought.Add(item);
		counts[id] = n + 1;
		if (onPurchaseCompleteEvent != null)
			onPurchaseCompleteEvent(new PurchaseEvent(item));
	}

	// Replays what was bought in this process, then reports restored.
	public static void restoreTransactions() {
		foreach (PurchasableItem item in bought.ToArray()) {
			if (onPurchaseCompleteEvent != null)
				onPurchaseCompleteEvent(new PurchaseEvent(item));
		}
		if (onTransactionsRestored != null)
			onTransactionsRestored(true);
	}
}

namespace Unibill.Demo {
	// Declared only: UnibillScript keeps an unused field of this type.
	public class ComboBox {
	}
}
