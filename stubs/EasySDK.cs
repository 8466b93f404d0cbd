// Stand-in for EasySDK, the billing and share service: a share prints its text, and every purchase
// is answered unpaid: nothing is granted and nothing is called back.
public static class EasySDK
{
	public static void CallShare(string title, string text) => Console.WriteLine("share: " + text);

	public static void CallPurchases(string paycode) => Console.WriteLine("purchase " + paycode + ": unpaid");
}
