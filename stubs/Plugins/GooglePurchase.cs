// Stand-in for Prime31 Google IAB's GooglePurchase: one owned purchase (only the fields the game reads).
public class GooglePurchase
{
	public string productId { get; set; }
	public string signature { get; set; }
	public string originalJson { get; set; }
}
