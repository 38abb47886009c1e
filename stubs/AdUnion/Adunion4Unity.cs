// Stand-in for the AdUnion ad and billing SDK (Adunion4Unity, AdPayCallback and its namespaces). The
// SDK cannot be had here. Billing answers unpaid: Pay never reports a purchase; the store's refusal
// reaches the game the way the native side sends it, as CantBuyPopUp. ShowBanner prints.
using System;
using UnityEngine;

namespace AdUnion { }
namespace AdUnionPlugin { }
namespace AdsProvider { }

public class Adunion4Unity
{
	public static Adunion4Unity Instance = new Adunion4Unity();

	public void Pay(int productIndex, string productId)
	{
		EngineHost.Print("billing: pay " + productIndex + " " + productId + " -> not paid");
		EngineHost.UnitySendMessage("ZenvirixAndroidInApps", "CantBuyPopUp", "");
	}

	public void ShowBanner(string position)
	{
		EngineHost.Print("ads: AdUnion banner " + position);
	}
}

public class AdPayCallback
{
	public static AdPayCallback Instance = new AdPayCallback();

	// Called with the product id on a real payment, which never happens here.
	public Action<string> callback;

	public void SetCallback(Action<string> onPaid)
	{
		callback = onPaid;
	}
}
