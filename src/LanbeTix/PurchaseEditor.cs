/*
 * Simulates the billing flow with no native library. Each request builds the JSON that a native
 * plugin would send and delivers it right away through SendMessage to Purchase.Send.
 * Initialization, product lists and payments change the state at once. Consumption always succeeds
 * and never stays in progress.
 */
using UnityEngine;
using LitJson;

namespace LanbeTix
{
	public class PurchaseEditor : PurchaseBase {
		class EditorProductInfo {
			public string id;
			public string title;
			public string desc;
			public string price;
		}
		
		class EditorProduct {
			public int cmd;
			public EditorProductInfo product;
			
			public EditorProduct() {
				product = new EditorProductInfo();
			}
		}
		
		internal class EditorReceiptInfo {
			public string productId;
		}
		
		internal class EditorReceipt {
			public int cmd;
			public EditorReceiptInfo receipt;
			
			public EditorReceipt() {
				receipt = new EditorReceiptInfo();
			}
		}
		
		protected override void DoInitialize () {
			SetState( PurchaseState.Initialized );
			SetErrorCode( PurchaseErrorCode.None );
			isInitialized = true;
		}
		
		protected override void DoRequestProductInfo (string[] productIds)
		{	
			// One object is reused. Each pass is serialized before the next one overwrites it, so
			// each product sends its own message. Example: index 0 gives "Editor Title-0".
			EditorProduct		eproduct	= new EditorProduct();
			eproduct.cmd = (int)PurchaseCommand.Product;
			
			for(int i=0; i<productIds.Length; i++) {
				eproduct.product.id			= productIds[i];
				eproduct.product.title		= "Editor Title-" + i;
				eproduct.product.desc		= "Editor Desc-" + i;
				eproduct.product.price		= "Editor Price-" + i;
				
				string		json	= JsonMapper.ToJson( eproduct );
				SendMessage( json );
			}
			
			isExistProductList	= true;
			
			SetState( PurchaseState.GotProductList );
		}
		
		protected override void DoPayment(string productId)
		{
			EditorReceipt		ereceipt	= new EditorReceipt();
			ereceipt.cmd = (int)PurchaseCommand.Receipt;
			ereceipt.receipt.productId		= productId;
			
			string		json	= JsonMapper.ToJson( ereceipt );
			// Sends a receipt message whose nested object holds only productId, then marks the
			// purchase as Purchased at once.
			SendMessage( json );
			
			SetState( PurchaseState.Purchased );
		}
		
		protected override void DoRelease () {
		}
		
		protected override bool DoConsume (string productId)
		{
			// Always succeeds, and IsConsuming returns false, so the waiting state dequeues on its
			// next frame.
			return true;
		}

		public override bool IsConsuming () {
			return false;
		}
		protected override void DoTest () {
		}
		
		protected override int GetUntreatedTransactionCount() {
			return 0;
		}
	}
}
