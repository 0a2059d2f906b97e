// Stand-in for the Partytrack (Adways) and F.O.X (CyberZ) tracking SDKs: nothing is sent
public static class Partytrack
{
	public static void start(int appId, string appKey) { }
}

public static class FoxPlugin
{
	public static void addParameter(string key, string value) { }
	public static void sendLtv(int ltvId) { }
	public static void sendEventPurchase(string type, string itemCategory, string itemName, string itemId, string desc, string transactionId, int value, int quantity, string currency) { }
}
