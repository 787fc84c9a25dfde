// Stand-in for the publisher's in-app product list; index 1 is the unlock-all-cars product.
public class OBMENOInApps
{
	public static readonly OBMENOInApps Instance = new OBMENOInApps();
	public string[] allSkus = { "remove_ads", "unlock_all_cars" };
}
