/*
 * Wraps one PurchaseBase implementation behind static calls and drives the sending of receipts
 * with a per-frame state machine. The update delegate is swapped between idle, waiting for the
 * send result, waiting for consumption and waiting until sending is possible. Native results
 * arrive as JSON through Send, which updates the product list, the receipt queue and the state in
 * the shared implementation. Initialize must run first: it creates the implementation and the
 * delegates, and the implementation then creates this component's GameObject.
 */
using System;
using UnityEngine;
using LitJson;

namespace LanbeTix
{
	public class Purchase : UnityEngine.MonoBehaviour	
	{
		/// <summary>
		/// Number of Error results for one receipt after which it is consumed even when the consume
		/// checker declines. Example: errorCount counts up 1, 2, 3, 4, and on the fifth Error it
		/// reaches 5 and the receipt is consumed.
		/// </summary>
		public const int	RETRY_COUNT	= 5;
		
		public static string LOG_GROUP = "purchase";

		// イベント用
		System.Action	update { get; set; }
		
		// インスタンス
		private static PurchaseBase		mImpl			= null;
		/// <summary>
		/// Lets CreateTask build only one Purchase object. Destroy clears it again.
		/// </summary>
		private static bool 			mIsTaskCreated	= false;
		private static string			mLicenceKey		= string.Empty;
		
		// プロパティ
		public static PurchaseErrorCode errorCode { get { return mImpl.errorCode; } }
		public static PurchaseState state { get { return mImpl.state; } }
		public static PurchaseReceiptResult receiptResult { get { return mImpl.receiptResult; } }
		/// <summary>
		/// Returns false before Initialize instead of reading the null implementation.
		/// </summary>
		public static bool isInitialized { get { return mImpl != null ? mImpl.isInitialized : false; } }
		public static string licenceKey { get { return mLicenceKey; } set { mLicenceKey = value; } }
		
		// 作成
		public static Purchase CreateTask()
		{
			// A second call throws until Destroy resets the flag.
			if( mIsTaskCreated ) {
				throw new Exception("PurchaseBehaviour.Create : already created");
			}
			
			GameObject		obj = new GameObject("Purchase");
			Purchase		ti  = obj.AddComponent<Purchase>();
			
			mIsTaskCreated = true;
			
			return ti;
		}
		
		public static void Initialize( System.Func<PurchaseReceipt,bool> sendChecker, System.Action<PurchaseReceipt> sender, System.Func<PurchaseReceiptResult> watcher, System.Func<PurchaseReceiptResult,bool> consumeChecker ) {
			// The implementation must exist before SetReceiptDelegate writes into it. Its
			// Initialize then creates the task object and calls DoInitialize.
			mImpl = new PurchaseAndroid();
			SetReceiptDelegate( sendChecker, sender, watcher, consumeChecker );
			mImpl.Initialize();
		}
		
		// 購入開始
		public static void Payment( string productId ) {
			// Throws before Initialize. Products missing from the product list are rejected inside
			// the implementation, which sets state Failed.
			if( mImpl == null ) {
				throw new Exception("Purchase.Transact : mImpl is null");
			}

			mImpl.Payment( productId );
		}
		// 購入開始
		public static void Payment( string productId, string extraData ) {
			if( mImpl == null ) {
				throw new Exception("Purchase.Transact : mImpl is null");
			}

			mImpl.Payment( productId, extraData );
		}

		// Nativ Command
		public static void RequestProductInfo( string[] productIds ) {
			mImpl.RequestProductInfo( productIds );
		}
		/// <summary>
		/// Unlike RequestProductInfo, this keeps the products already received and adds the new
		/// ones.
		/// </summary>
		public static void RequestProductInfoAdd( string[] productIds ) {
			mImpl.RequestProductInfoAdd( productIds );
		}
		public static PurchaseProductInfo GetProductInfo( string productId ) {
			return mImpl.GetProductInfo( productId );
		}
		
		public static void Release() {
			mImpl.Release();
		}
		
		public static int GetUnsentReceiptCount() {
			return mImpl.GetUnsentReceiptCount();
		}
		public static bool IsExistUnsentReceipt() {
			if( 0 < GetUnsentReceiptCount() ) {
				return true;
			}
			return false;
		}
		
		public static void DeletePrefs() {
			// Consumes every queued receipt, then empties the queue.
			mImpl.ConsumeAll();
			mImpl.DeletePrefs();
		}
		public static void LogPrefs() {
			mImpl.LogPrefs();
		}
		
		public static void SendMessage( PurchaseCommand cmd, string data ) {
			mImpl.SendMessage( cmd, data );
		}
		
		public static void SetReceiptDelegate( System.Func<PurchaseReceipt,bool> sendChecker, System.Action<PurchaseReceipt> sender, System.Func<PurchaseReceiptResult> watcher, System.Func<PurchaseReceiptResult,bool> consumeChecker ) {
			mImpl.SetReceiptSendChecker( sendChecker );
			mImpl.SetReceiptSender( sender );
			mImpl.SetReceiptWatcher( watcher );
			mImpl.SetReceiptConsumeChecker( consumeChecker );
		}

		public static int GetTransactionCount() {
			return mImpl.GetTransactionCount();
		}

		void Awake()
		{
			// Update calls this delegate every frame, so it is set before the first Update and is
			// never set to null.
			update = Update_Idle;
		}

		void Start () {
		}
		
		void Update() {
			update();
		}
		
		void Update_Idle() {
			if( !CanSendReceipt() ) {
				return;
			}
			
			SendReceipt();
		}
		
		/// <summary>
		/// All checks must pass. The send checker is asked about the receipt at the head of the
		/// queue, which is the one SendReceipt will send.
		/// </summary>
		bool CanSendReceipt() {
			// ネットワークに接続できない場合は送信できない
			if( Application.internetReachability == NetworkReachability.NotReachable ) {
				return false;
			}
			
			// 商品リストがない場合は送信できない
			if( !mImpl.isExistProductList ) {
				return false;
			}
			
			// 領収書がない場合は送信できない
			if( mImpl.GetReceiptCount() <= 0 ) {
				return false;
			}
			
			// デリゲートがない場合は送信できない
			if( mImpl.receiptSender == null ) {
				return false;
			}
			
			// 送信の条件をチェックする
			if( mImpl.receiptSendChecker != null ) {
				if( !mImpl.receiptSendChecker( mImpl.GetReceipt() ) ) {
					return false;
				}
			}
			
			return true;
		}
		
		void SendReceipt() {
			// Only peeks at the head receipt. It stays queued until consumption finishes, so a
			// failed send is retried with the same receipt.
			PurchaseReceipt receipt				= mImpl.GetReceipt();

			if( mImpl.receiptSender != null ) {
				mImpl.receiptSender( receipt );
			} else {
			}

			update	= Update_WaitSendReceipt;
		}
		
		/// <summary>
		/// Polls the watcher each frame and stores its result. Sending keeps this state; any other
		/// result decides whether to consume. With no watcher, the state returns to idle without
		/// consuming or dequeuing.
		/// </summary>
		void Update_WaitSendReceipt() {
			if( mImpl.receiptWatcher != null ) {
				PurchaseReceiptResult	result		= mImpl.receiptWatcher();
				
				mImpl.SetReceiptResult( result );
				
				if( result != PurchaseReceiptResult.Sending ) {
					// 消費確認がなければ消費する
					bool	needConsume				= true;
					if( mImpl.receiptConsumeChecker != null ) {
						// Without a consume checker, every finished result, Error included,
						// consumes the receipt.
						needConsume = mImpl.receiptConsumeChecker( result );
					}
					
					// サーバー側でエラーが出た場合は規定のカウントで消費する
					if( !needConsume && result == PurchaseReceiptResult.Error ) {
						PurchaseReceipt		recipt	= mImpl.GetReceipt();
						recipt.errorCount++;
						
						// Compared with ==, so consumption is forced only on the exact count
						// reached. Next leaves the receipt at the head, so it is sent again.
						if( recipt.errorCount == RETRY_COUNT ) {
							needConsume = true;
						}
					}
					
					// 消費するかどうか
					if( needConsume ) {
						Consume();
					} else {
						Next ();
					}
				}
			} else {
				update = Update_Idle;
			}
		}
		
		void Consume() {
			PurchaseReceipt			receipt = mImpl.GetReceipt();
			
			// If the implementation refuses, for example because the product is not in the product
			// list, Next runs without dequeuing, and the same receipt is tried again.
			if( mImpl.Consume( receipt.productId ) ) {
				update = Update_WaitConsume;
			} else {
				Next ();
			}
		}
		
		void Update_WaitConsume() {
			// Dequeues only after native consumption has ended, so the head receipt stays
			// available while it is in progress.
			if( mImpl.IsConsuming() ) {
				return;
			}
			
			mImpl.DequeueReceipt();
			
			Next ();
		}
		
		void Next() {
			// 次の領収書が存在するならば送信待機
			if( 0 < mImpl.GetReceiptCount() ) {
				// 送信可能ならすぐに送信
				if( CanSendReceipt() ) {
					SendReceipt();
				} else {
					update	= Update_WaitUntilSendableReceipt;
				}
			} else {
				Complete();
			}
		}
		
		void Complete() {
			// Reached only when the queue is empty. The state becomes Purchased and the machine
			// goes idle.
			mImpl.SetState( PurchaseState.Purchased );

			update	= Update_Idle;
		}
		
		void Update_WaitUntilSendableReceipt() {
			if( !CanSendReceipt() ) {
				return;
			}
			
			SendReceipt();
		}

		public void Send ( string jsonString ) {
			// Commands are read from "cmd", with -1 when it is missing. Values matching no case
			// fall out of the switch and are ignored; only Illegal throws.
			JsonData		jobj	= JsonMapper.ToObject( jsonString );
			
			if( jobj == null ) {
				throw new Exception("PurchaseBehaviour.Send : Illegal JSON[" + jsonString + "]" );
			}
			
			PurchaseCommand		cmd		= (PurchaseCommand)NetUtil.GetJsonInt( jobj, "cmd", -1 );
			switch( cmd ) {
			case PurchaseCommand.State:
				ReceiveState( NetUtil.GetJsonObject( jobj, "state" ) );
				break;
			
			case PurchaseCommand.Receipt:
				// The receipt object is turned back into a JSON string. That string becomes the
				// receipt's nativeReceipt, which is used for duplicate checks.
				ReceiveReceipt( NetUtil.GetJsonObject( jobj, "receipt" ).ToJson() );
				break;
			
			case PurchaseCommand.Product:
				ReceiveProduct( NetUtil.GetJsonObject( jobj, "product" ) );
				break;

			case PurchaseCommand.Illegal:
				throw new Exception("PurchaseBehaviour.Send : Illegal command [" + cmd + "]" );
			}
		}
		
		void ReceiveProduct( JsonData jdata ) {
			if( jdata == null ) {
				throw new Exception("PurchaseBehaviour.ReceiveProduct : jdata is null");
			}
			
			// Missing fields get the "unknown ..." defaults instead of failing.
			string		productId	= NetUtil.GetJsonString( jdata, "id", "unknown id" );
			string		title		= NetUtil.GetJsonString( jdata, "title", "unknown title" );
			string		desc		= NetUtil.GetJsonString( jdata, "desc", "unknown desc" );
			string		price		= NetUtil.GetJsonString( jdata, "price", "unknown price" );
			
			PurchaseProductInfo		info	= new PurchaseProductInfo( productId, title, desc, price );
			
			// AddProduct uses Dictionary.Add, so a product id that arrives twice throws
			// ArgumentException.
			mImpl.AddProduct( info );
		}
		
		void ReceiveReceipt( string receiptJson ) {
			mImpl.EnqueueReceipt( receiptJson );
		}
		
		void ReceiveState( JsonData jdata ) {
			if( jdata == null ) {
				throw new Exception("PurchaseBehaviour.ReceiveState : jdata is null");
			}
			
			string		stateString = NetUtil.GetJsonString( jdata, "state", "0" );
			string		errorString = NetUtil.GetJsonString( jdata, "errorcode", "0" );

			Int32		state;
			Int32		error;
			
			// A value that fails to parse leaves 0, so a malformed state or error code is stored
			// as value 0.
			Int32.TryParse( stateString, out state );
			Int32.TryParse( errorString, out error );
			mImpl.SetState( (PurchaseState)state );
			mImpl.SetErrorCode( (PurchaseErrorCode)error );
		
			// These flags are only ever set here, never cleared, so they stay true after later
			// state changes.
			switch( mImpl.state ) {
			// プロパティを通して1度だけ呼び出されるならばフラグを立てる
			// (プロパティを使わないのなら直接フラグを設定してもよい)
			case PurchaseState.Initialized:
				mImpl.isInitialized = true;
				break;
			case PurchaseState.GotProductList:
				mImpl.isExistProductList = true;
				break;
			}
		}
		
		public void Destroy() {
			// Refuses while a purchase is in progress. Otherwise it frees the single-instance
			// guard before destroying the object.
			if( state == PurchaseState.Purchasing ) {
				throw new Exception("PurchaseBehaviour.Destroy : Now purchasing. Wait a minute until Purchased." );
			}
			
			mIsTaskCreated = false;

			UnityEngine.Object.Destroy( gameObject );
		}
	}
}
