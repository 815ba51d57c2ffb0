/*
 * Holds the state shared by every billing platform: a FIFO queue of receipts, a product dictionary
 * keyed by id, the four receipt delegates and the status values. The public methods check the
 * product list, set the state, then call the abstract Do hooks that subclasses implement. Messages
 * go to the Purchase component through Unity's SendMessage, so Initialize must have created that
 * component first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LanbeTix
{
	public abstract class PurchaseBase {
		
		// 領収書の情報を保存するプリファレンスの鍵
		const string				KEY_RECEIPT_RANGE			= "Purchase.ReceiptRange";

		abstract protected void DoInitialize();
		abstract protected void DoRequestProductInfo( string[] productIds );
		abstract protected int GetUntreatedTransactionCount();
		abstract protected void DoPayment( string productId );
		abstract protected bool DoConsume( string productId );
		abstract public bool IsConsuming();
		abstract protected void DoRelease();
		abstract protected void DoTest();

		// キュー
		Queue<PurchaseReceipt>							receiptQueue	{ get; set; }
		Dictionary<string, PurchaseProductInfo>			productList		{ get; set; }
		
		// 紐付いているMonoBehaviour
		Purchase				behaviour				{ get; set; }
		
		// 代理人
		public System.Func<PurchaseReceipt,bool>		receiptSendChecker	{ get; private set; }	// 送信
		public System.Action<PurchaseReceipt>			receiptSender		{ get; private set; }	// 送信
		public System.Func<PurchaseReceiptResult>		receiptWatcher		{ get; private set; }	// 受信
		public System.Func<PurchaseReceiptResult,bool>	receiptConsumeChecker{ get; private set; }	// 消費
	
		// ステータス
		public PurchaseState							state			{ get; private set; }
		public PurchaseErrorCode						errorCode		{ get; private set; }
		public PurchaseReceiptResult					receiptResult	{ get; private set; }
		public bool										isInitialized	{ get; set; }
		public bool										isExistProductList{ get; set; }
		
		// コンストラクタ
		public PurchaseBase() {
			// These numbers are only starting capacities; both collections grow as needed.
			receiptQueue			= new Queue<PurchaseReceipt>(16);
			productList				= new Dictionary<string, PurchaseProductInfo>(6);
			
			behaviour				= null;
			
			state					= PurchaseState.None;
			errorCode				= PurchaseErrorCode.Uninitialize;
			receiptResult			= PurchaseReceiptResult.None;

			receiptSender			= null;
			receiptSendChecker		= null;
			receiptWatcher			= null;
			receiptConsumeChecker	= null;
			
			isInitialized			= false;
			isExistProductList		= false;
		}
		
		// 初期化
		public void Initialize() {
			// アーティファクトを作成して参照を確保
			behaviour				= Purchase.CreateTask();
			
			// 未送信の領収書を読み込んでおく
			LoadUnsentReceipt();
			
			// サブクラスの処理
			DoInitialize();
		}
		
		// ライブラリに npsp の情報を要求する
		public void RequestProductInfo( string[] productIds ) {
			// クリアして初期化しておく
			productList.Clear();
			
			// 状態の変更
			SetState( PurchaseState.GettingProductList );

			// API処理の呼び出し
			DoRequestProductInfo( productIds );
		}
		public void RequestProductInfoAdd( string[] productIds ) {
			SetState( PurchaseState.GettingProductList );
			DoRequestProductInfo( productIds );
		}
		
		public int GetTransactionCount() {
			return GetUntreatedTransactionCount();
		}
		
		// 商品情報の取得
		public PurchaseProductInfo GetProductInfo( string productId ) {
			// Unknown ids return null. A null id throws ArgumentNullException from the dictionary.
			if( !productList.ContainsKey( productId ) ) {
				return null;
			}
			
			return productList[productId];
		}

		// 購入開始
		public void Payment( string productId ) {
			// 商品リストで商品が取得できることを確認
			if( GetProductInfo ( productId ) == null ) {
				// セットエラーの方が早く終わると後に設定したステータスが上書きされてしまう
				SetErrorCode( PurchaseErrorCode.IllegalProduct );
				SetState( PurchaseState.Failed );
				return;
			}
			
			// 状態の変更
			SetState( PurchaseState.Purchasing );
			
			// サブクラスの処理
			DoPayment( productId );
		}
		// 購入開始
		public void Payment( string productId ,string extraData ) {
			// 商品リストで商品が取得できることを確認
			if( GetProductInfo ( productId ) == null ) {
				// セットエラーの方が早く終わると後に設定したステータスが上書きされてしまう
				SetErrorCode( PurchaseErrorCode.IllegalProduct );
				SetState( PurchaseState.Failed );
				return;
			}
			
			// 状態の変更
			SetState( PurchaseState.Purchasing );
			
			// サブクラスの処理
			DoPayment( productId ,extraData);
		}
		/// <summary>
		/// The default implementation ignores extraData; a subclass that needs it overrides this
		/// method.
		/// </summary>
		virtual protected void DoPayment( string productId ,string extraData ) {
			DoPayment(productId);
		}
		
		// 消費
		public bool Consume( string productId ) {
			// 商品リストで商品が取得できることを確認
			if( GetProductInfo ( productId ) == null ) {
				// セットエラーの方が早く終わると後に設定したステータスが上書きされてしまう
				SetErrorCode( PurchaseErrorCode.IllegalProduct );
				SetState( PurchaseState.Failed );
				return false;
			}
			
			// 状態の変更
			SetState( PurchaseState.Consuming );
			
			// サブクラスの処理
			bool	isSuccess	= DoConsume( productId );
			return isSuccess;
		}
		
		// 全消費
		public void ConsumeAll() {
			// Consumes each queued receipt directly, skipping the product-list check and ignoring
			// each result, then empties the queue.
			foreach( PurchaseReceipt receipt in receiptQueue ) {
				DoConsume( receipt.productId );
			}
			receiptQueue.Clear();
		}
		
		public void Release() {
			// Runs only once per Initialize, because behaviour is set to null after the component
			// is destroyed.
			if( null != behaviour ) {
				DoRelease();
				
				behaviour.Destroy();
				behaviour = null;
			} else {
			}
		}
		
		// 領収書の作成
		public PurchaseReceipt MakeReceipt( string receiptParam ) {
			PurchaseReceipt		receipt		= new PurchaseReceipt( receiptParam );
			
			return receipt;
		}
		
		// 領収書をキューに入れる
		public void EnqueueReceipt( string receiptParam ) {
			PurchaseReceipt		receipt	= MakeReceipt( receiptParam );
			
			// 重複判定(メモリのみ)
			if( HasSameReceipt( receipt ) ) {
				return;
			}

			receiptQueue.Enqueue( receipt );
		}
		
		// 領収書をキューの先頭から参照する
		public PurchaseReceipt GetReceipt() {
			// Returns null on an empty queue instead of letting Peek throw.
			if( 0 >= GetReceiptCount() ) {
				return null;
			}
			PurchaseReceipt	receipt		= receiptQueue.Peek();
			
			return receipt;
		}
		
		// 領収書の破棄
		public void DequeueReceipt() {
			if( 0 >= GetReceiptCount() ) {
				return;
			}
			
			receiptQueue.Dequeue();
		}
		
		bool HasSameReceipt( PurchaseReceipt receipt ) {
			foreach( PurchaseReceipt r in receiptQueue ) {
				if( r.nativeReceipt == receipt.nativeReceipt ) {
					return true;
				}
			}
			return false;
		}
		
		void LoadUnsentReceipt() {
		}
		
		// プリファレンスの鍵を作成
		string MakeReceiptKey( long i ) {
			// Example: i = 3 gives "Purchase.Receipt[3]".
			return "Purchase.Receipt[" + i + "]";
		}
		
		// 未送信の領収書数を取得する
		public int GetReceiptCount() {
			return receiptQueue.Count;
		}
		
		// ライブラリから伝えられたステートを設定する
		public void SetState( PurchaseState _state ) {
			state = _state;
		}
		
		// ライブラリから伝えられたレシート送信の結果を設定する
		public void SetReceiptResult( PurchaseReceiptResult result_ ) {
			receiptResult = result_;
		}
		
		// ライブラリから伝えられたエラーコードを設定する
		public void SetErrorCode( PurchaseErrorCode _errorCode ) {
			errorCode = _errorCode;
		}
		
		// ライブラリから伝えられた製品情報をクリアする
		public void ClearProductList() {
			productList.Clear();
		}
		
		// ライブラリから伝えられた製品情報を追加する
		public void AddProduct( PurchaseProductInfo info ) {
			// Throws ArgumentException on a duplicate productId.
			productList.Add( info.productId, info );
		}
		
		public void DeletePrefs() {
		}
		public void LogPrefs() {
		}
		public void SendMessage( PurchaseCommand cmd, string data ) {
			// The data text is inserted as it stands, so it must be valid JSON members. Example:
			// cmd value 1 and data "\"x\":2" give { "cmd":"1", "x":2 }.
			string jsonString = "{ \"cmd\":\"" + ((int)cmd) + "\", " + data + " }";
			
			// Unity's SendMessage calls Send on the Purchase component. This throws if Initialize
			// has not set behaviour.
			behaviour.SendMessage( "Send", jsonString );
		}
		public void SendMessage( string jsonString ) {
			behaviour.SendMessage( "Send", jsonString );
		}
		
		public void SetReceiptSender( System.Action<PurchaseReceipt> _sender) {
			receiptSender = _sender;
		}
		
		public void SendReceipt( PurchaseReceipt _receipt ) {
			if( receiptSender == null ) {
				return;
			}
			receiptSender( _receipt );
		}

		public void SetReceiptWatcher( System.Func<PurchaseReceiptResult> _watcher) {
			receiptWatcher = _watcher;
		}

		public void SetReceiptConsumeChecker( System.Func<PurchaseReceiptResult,bool> _consumeChecker ) {
			receiptConsumeChecker = _consumeChecker;
		}
		
		public void SetReceiptSendChecker( System.Func<PurchaseReceipt,bool> _sendChecker ) {
			receiptSendChecker = _sendChecker;
		}
		
		public PurchaseReceiptResult WatchReceipt() {
			if( receiptWatcher == null ) {
				// Without a watcher, None is returned.
				return PurchaseReceiptResult.None;
			}
			
			return receiptWatcher();
		}
		
		public int GetUnsentReceiptCount() {
			return receiptQueue.Count;
		}
		
		public void Test () {
		}
		
		public virtual void Test1 () {}
		public virtual void Test2 () {}
	}
}
