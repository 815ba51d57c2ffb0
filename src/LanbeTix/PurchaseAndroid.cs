/*
 * Implements the billing hooks by calling a Java billing manager through AndroidJavaClass and
 * AndroidJavaObject. Initialize creates the native instance, passes it Purchase.licenceKey and
 * starts it, so the key must be set before Purchase.Initialize. Payments are sent only while the
 * native service state reads OK. Product requests rebuild the native id list, and consumption is
 * polled through IsConsuming.
 */
using UnityEngine;

namespace LanbeTix
{
	public class PurchaseAndroid : PurchaseBase {
		// Androidのプラグインをラップしています.
		AndroidJavaClass	mBillingClass	= null;
		AndroidJavaObject	mBillingObject	= null;

		enum MainState {
			Failure			= -1,
			Wait			= 0,
			Success			= 1,
			Bought			= 2,
		}
		enum ServiceState {
			StartError		= -2,
			SetupError		= -1,
			Uninitialize	= 0,
			OK				= 1,
		}

		protected override void DoInitialize() {
			mBillingClass = new AndroidJavaClass("jp.co.belletra.asdk.billing.BillingManager");
			mBillingObject = mBillingClass.CallStatic<AndroidJavaObject>("CreateInstance");
			mBillingObject.CallStatic ("SetBillingPublicKey", Purchase.licenceKey );
			mBillingObject.Call ("Initialize");
		}
		
		protected override void DoPayment( string productId ) {
			// Returns silently when the service is not OK, after the base class has already set
			// state Purchasing.
			if( !IsServiceEnabled() ) {
				return;
			}
			// Without extra data, the fixed string "exdata" is passed.
			mBillingObject.Call ("Payment", productId, "exdata");
		}
		// start with extraData 
		protected override void DoPayment( string productId, string extraData ) {
			if( !IsServiceEnabled() ) {
				return;
			}
			mBillingObject.Call ("Payment", productId, extraData);
		}

		protected override void DoRelease() {
			mBillingClass.CallStatic ("DeleteInstance");
		}
		
		protected override void DoRequestProductInfo( string[] productIds ) {
			// The native list is cleared before the ids are added, so each request replaces the
			// previous set on the Java side.
			mBillingObject.Call ("ClearProductInfo");
			for(int i=0; i<productIds.Length; i++) {
				mBillingObject.Call ("AddProductInfo", productIds[i]);
			}
			mBillingObject.Call ("RequestProductInfo");
		}
		
		protected override bool DoConsume( string productId ) {
			bool	isSuccess	= mBillingObject.Call <bool> ("Consume", productId);
			return	isSuccess;
		}
		public override bool IsConsuming() {
			bool	isConsuming	= mBillingObject.Call < bool > ("IsConsuming");
			return	isConsuming;
		}
		
		protected override int GetUntreatedTransactionCount() {
			return 0;
		}
		
		protected override void DoTest() {
		}
		
		bool IsServiceEnabled() {
			// Only OK enables the service; StartError, SetupError, Uninitialize and unknown values
			// all return false.
			int state = mBillingObject.Call<int> ("GetServiceState");
			switch( (ServiceState)state ) {
			case ServiceState.OK:
				return	true;
			}
			return false;
		}
		
		public override void Test1() {
			mBillingObject.Call ("Test1", "Test1Arg" );
		}
		public override void Test2 () {
			string[] args = new string[]{ "a20", "a21", "a22", "a23" };
			mBillingObject.Call ("Test3", "Test3Arg", args );
		}
	}
}
