/*
 * Builds a receipt from native JSON. It reads "signature" and "purchase" from the outer object,
 * then parses the purchase string as JSON to get productId. Missing fields become "??unknown??".
 * The raw text is kept for duplicate checks, and errorCount tracks server-side errors.
 */
using UnityEngine;
using LitJson;

namespace LanbeTix
{	
	/// <summary>
	/// 購入した商品の領収書を表すクラスです.
	/// </summary>
	public class PurchaseReceipt
	{
		static string	UNKNOWN					= "??unknown??";

		public PurchaseReceipt( string receiptParam ) {
			errorCount		= 0;
			nativeReceipt	= receiptParam;

			// android
			JsonData		androidObj		= JsonMapper.ToObject( receiptParam );
			androidSignature				= NetUtil.GetJsonString( androidObj, "signature", UNKNOWN );
			androidPurchase					= NetUtil.GetJsonString( androidObj, "purchase", UNKNOWN );

			// The purchase field holds JSON text inside a string, so it is parsed a second time.
			JsonData		purchaseObj		= JsonMapper.ToObject( androidPurchase );
			productId						= NetUtil.GetJsonString( purchaseObj, "productId", UNKNOWN );
			string	 orderId				= NetUtil.GetJsonString( purchaseObj, "orderId", UNKNOWN );
			string	 purchaseToken			= NetUtil.GetJsonString( purchaseObj, "purchaseToken", UNKNOWN );
		}

		/// <summary>
		/// ネイティブの領収書情報(json)
		/// </summary>
		public string							nativeReceipt { get; private set; }
		
		/// <summary>
		/// 購入したアイテムのプロダクトID
		/// </summary>
		public string							productId { get; private set; }
		/// <summary>
		/// アイテムに対応した公開鍵 (For Android)
		/// </summary>
		public string							androidSignature { get; private set; }
		/// <summary>
		/// 支払い完了が完了したオブジェクト (For Android)
		/// json
		/// </summary>
		public string							androidPurchase { get; private set; }
		public string							iosReceipt { get; private set; }
		public int								errorCount { get; set; }
	}
}
