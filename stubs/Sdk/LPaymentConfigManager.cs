// Stands in for the company SDK: the price table, read from payconfig.json beside the built library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public enum DealPayReason
{
	Buy,
	ForItem,
	MonetaryChange,
	PLAYER_UPGRADE,
	ShangCheng,
	_10007 = 10007
}

public class LPayItem
{
	public float priceInRMB;
	public int priceInDiamond;
}

public class LChargeItem
{
	public bool isGift;
}

public static class LPaymentConfigManager
{
	static Dictionary<int, LPayItem> items;
	static Dictionary<int, int> chargeOfItem;
	static Dictionary<int, LChargeItem> charges;
	static Dictionary<int, float> chargePrices;
	static Dictionary<string, string> texts;

	// The row of the item (a copy); an item without a row has no price (both prices 0).
	public static LPayItem GetPayConfigItem(int itemId, int count, DealPayReason reason, bool forceMath)
	{
		Load();
		LPayItem row;
		if (!items.TryGetValue(itemId, out row))
		{
			return new LPayItem();
		}
		return new LPayItem { priceInRMB = row.priceInRMB, priceInDiamond = row.priceInDiamond };
	}

	// null for a charge id without a row.
	public static LChargeItem GetCharge(int chargeId)
	{
		Load();
		LChargeItem charge;
		charges.TryGetValue(chargeId, out charge);
		return charge;
	}

	internal static int GetChargeId(int itemId)
	{
		Load();
		int chargeId;
		chargeOfItem.TryGetValue(itemId, out chargeId);
		return chargeId;
	}

	// The price of a charge (a month gift's), 0 without one.
	internal static float GetChargePrice(int chargeId)
	{
		Load();
		float price;
		chargePrices.TryGetValue(chargeId, out price);
		return price;
	}

	internal static string GetText(string key)
	{
		Load();
		string text;
		texts.TryGetValue(key, out text);
		return text ?? string.Empty;
	}

	static void Load()
	{
		if (items != null)
		{
			return;
		}
		Dictionary<int, LPayItem> newItems = new Dictionary<int, LPayItem>();
		chargeOfItem = new Dictionary<int, int>();
		charges = new Dictionary<int, LChargeItem>();
		chargePrices = new Dictionary<int, float>();
		texts = new Dictionary<string, string>();
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "payconfig.json"))))
		{
			JsonElement root = doc.RootElement;
			foreach (JsonProperty p in root.GetProperty("items").EnumerateObject())
			{
				int id = int.Parse(p.Name);
				JsonElement v = p.Value;
				JsonElement e;
				newItems[id] = new LPayItem {
					priceInRMB = v.TryGetProperty("priceInRMB", out e) ? e.GetSingle() : 0f,
					priceInDiamond = v.TryGetProperty("priceInDiamond", out e) ? e.GetInt32() : 0
				};
				if (v.TryGetProperty("chargeId", out e))
				{
					chargeOfItem[id] = e.GetInt32();
				}
			}
			foreach (JsonProperty p in root.GetProperty("charges").EnumerateObject())
			{
				JsonElement e;
				if (p.Value.TryGetProperty("isGift", out e))
				{
					charges[int.Parse(p.Name)] = new LChargeItem { isGift = e.GetBoolean() };
				}
				if (p.Value.TryGetProperty("priceInRMB", out e))
				{
					chargePrices[int.Parse(p.Name)] = e.GetSingle();
				}
			}
			foreach (string key in new[] { "help", "about" })
			{
				JsonElement e;
				if (root.TryGetProperty(key, out e))
				{
					texts[key] = e.GetString();
				}
			}
		}
		items = newItems;
	}
}
