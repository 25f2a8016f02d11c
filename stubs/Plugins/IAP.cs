// Stand-in for the store's native purchase bridge (the static IAP class over Google Play / Amazon billing): there is no store, so a purchase is answered unpaid at once and no receipt ever comes.
using UnityEngine;

public class IAP
{
	public static int sPurchaseStatus;

	public static void NowPurchaseProduct(string productId, string quantity)
	{
		Debug.Log("IAP.NowPurchaseProduct(" + productId + ", " + quantity + "): no store, not paid");
		sPurchaseStatus = 2;
	}

	public static int purchaseStatus(string productId = null)
	{
		return sPurchaseStatus;
	}

	public static void GetProductInfo(int type)
	{
		Debug.Log("IAP.GetProductInfo(" + type + "): no store, no prices");
	}

	public static void provideContent()
	{
		Debug.Log("IAP.provideContent");
		sPurchaseStatus = 1;
	}

	public static void userCanceled()
	{
		Debug.Log("IAP.userCanceled");
		sPurchaseStatus = 2;
	}
}
