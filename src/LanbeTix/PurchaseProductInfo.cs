/*
 * Immutable record of one product's id, title, description and price, all strings. They are set
 * once in the constructor, and ToString prints them for logs.
 */
namespace LanbeTix
{
	public class PurchaseProductInfo {
		public PurchaseProductInfo( string _productId, string _title, string _desc, string _price ) {
			productId = _productId;
			title = _title;
			description = _desc;
			price = _price;
		}
		
		public string productId { get; private set; }
		public string title { get; private set; }
		public string description { get; private set; }
		public string price { get; private set; }
		
		public override string ToString() {
			return string.Format("[PurchaseProductInfo: productId={0}, title={1}, description={2}, price={3}]", productId, title, description, price);
		}
	}
}
