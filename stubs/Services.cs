// Plain stand-ins for the services the game calls (not the services): the ad bridge (AdController), the ad
// manager (TsAdsManager), analytics (Analytics) and the billing plug-in's product (Sdkbox.Product). Each call
// prints one line. Billing answers unpaid: u3dCallAndroidPay grants nothing and calls nothing back.
using System;

public class AdController
{
	public static AdController _AdController = new AdController();

	public void u3dCallAndroidPopGift(string gift) => Console.WriteLine($"ad: u3dCallAndroidPopGift({gift})");
	public void u3dCallAndroidPopTimerGift(string gift) => Console.WriteLine($"ad: u3dCallAndroidPopTimerGift({gift})");
	public void ShowADHeibao() => Console.WriteLine("ad: ShowADHeibao()");
	public void ShowInterAD() => Console.WriteLine("ad: ShowInterAD()");
	public void exit() => Console.WriteLine("ad: exit()");
	public void u3dCallAndroidPay(string gift) => Console.WriteLine($"pay: u3dCallAndroidPay({gift}): unpaid");
}

public static class TsAdsManager
{
	public static void HideAdmob() => Console.WriteLine("ad: HideAdmob()");
}

public static class Analytics
{
	public static void LogEvent(string eventName, string parameterName, int value) =>
		Console.WriteLine($"analytics: {eventName} {parameterName} {value}");
}

namespace Sdkbox
{
	public class Product
	{
		public string name;
		public string id;
	}
}
