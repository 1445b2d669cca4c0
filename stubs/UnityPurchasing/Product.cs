// Stand-in for Unity IAP's Product: the bought item as the store hands it to the purchase callbacks (no store here).
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition = new ProductDefinition();
	}
}
