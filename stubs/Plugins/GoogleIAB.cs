// Stand-in for Google's in-app billing plug-in: it prints the request and answers unpaid, so
// nothing is bought or unlocked.
using System;

public static class GoogleIAB
{
	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("GoogleIAB.purchaseProduct " + sku + ": unpaid");
	}
}
