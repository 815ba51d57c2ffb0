/*
 * Keeps one persistent MonoBehaviour on iPhone and Android that drives the NoahUnity.Noah
 * singleton: Awake removes duplicates and other platforms and picks per-platform keys, Start
 * connects and sends the user id, and pause, resume and destroy suspend, reconnect and close the
 * SDK. The On* methods decode JSON result strings with NewJSON and switch on
 * Noah.ConvertResultState. OnConnect and OnCommit retry through static counters capped at
 * NOAH_RETRY_COUNT_MAX. The static banner helpers keep m_bBanner in step with what was asked for,
 * and OnBannerView closes any banner reported while it is false.
 */
using UnityEngine;
using System.Collections;
using NoahUnity;

/// <summary>
/// Most state is static, so the static helpers at the bottom read and write it without needing the
/// instance that Awake keeps.
/// </summary>
public class NoahHandler : MonoBehaviour, NoahHandlerInterface
{
		/// <summary>
		/// Cap shared by the connect and commit retries: each counter goes 0, 1, 2, 3, so at most
		/// three extra attempts follow the first.
		/// </summary>
		static int NOAH_RETRY_COUNT_MAX = 3;

		/// <summary>
		/// Keys passed to every Connect call; Awake overwrites all three on Android and iPhone, the
		/// only platforms where the object survives, before Start reads them.
		/// </summary>
		public static string m_sConsumerKey = "YOUR_APP_ID";
		public static string m_sSecretKey = "YOUR_SECRET_KEY";
		public static string m_sActionId = "YOUR_ACTION_ID";

		public static string ConsumerKey { get { return NoahHandler.m_sConsumerKey; } }
		public static string SecretKey { get { return NoahHandler.m_sSecretKey; } }
		public static string ActionId { get { return NoahHandler.m_sActionId; } }
		/// <summary>
		/// Reports the last OnConnect outcome; false until a RESULT_SUCCEED arrives there.
		/// </summary>
		public static bool isConnected { get { return NoahHandler.m_bConnected ;} }
		/// <summary>
		/// True between requestBanner and closeBanner; OnBannerView closes any banner reported
		/// while it is false.
		/// </summary>
		public static bool m_bBanner;
		/// <summary>
		/// Read once in Start for SetDebugMode, so it has to be set before that Start runs.
		/// </summary>
		public static bool m_bNoahDebug;
		private static bool m_bConnected;
		/// <summary>
		/// Commit retries used so far; reset in Start and on resume, raised only in OnCommit.
		/// </summary>
		private static int m_nCommitRetry;
		/// <summary>
		/// Connect retries used so far; reset only in Start, so retries spent after a resume count
		/// toward the same cap.
		/// </summary>
		private static int m_nConnectRetry;
		/// <summary>
		/// Set only on the instance that survives Awake, so destroying a duplicate does not close
		/// the shared SDK in OnDestroy.
		/// </summary>
		private bool m_bOwner;
	
		public void Awake() {
		// If Find returns some other object named Noah, this one is the duplicate. The test reads
		// as duplicate, or not iPhone and not Android, because && binds tighter than ||.
		GameObject noah = GameObject.Find("Noah");
				/* 確実に一つだけ生成されるようにする */
		if ((noah != null && noah != gameObject) ||
		    (Application.platform != RuntimePlatform.IPhonePlayer) && Application.platform != RuntimePlatform.Android) {
						// Unity defers Destroy to the end of the frame; OnDestroy still runs for
						// this instance, but with m_bOwner false it returns early.
						Destroy (gameObject);
						return;
				}

				// Keeps the handler alive across scene loads so the SDK callbacks always have a
				// receiver.
				DontDestroyOnLoad (gameObject);
				m_bOwner = true;

		if(Application.platform == RuntimePlatform.Android) {
			/* Debug APP ID */
			m_sConsumerKey = "ANDROID_APP_ID";
			m_sSecretKey = "ANDROID_SECRET_KEY";
			m_sActionId = "ANDROID_ACTION_ID";

		}else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			/* Debug APP ID */
			m_sConsumerKey = "IOS_APP_ID";
			m_sSecretKey = "IOS_SECRET_KEY";
			m_sActionId = "IOS_ACTION_ID";
		}
	}
	
		/// <summary>
		/// Runs after Awake, so the platform keys are already set when Connect reads them, and both
		/// counters are zero before any result callback can retry.
		/// </summary>
		public void Start() {
		NoahUnity.Noah.Instance.SetDebugMode(m_bNoahDebug);
		NoahUnity.Noah.Instance.Connect( m_sConsumerKey , m_sSecretKey ,  m_sActionId );

		m_nConnectRetry = 0;
		m_nCommitRetry = 0;
		// Sends the id only if ComUser.UserId is already zero or above; SetUserId can send it
		// later.
		updateUserId();
	}

    public void OnApplicationPause(bool flag)
	{
		// flag is true when the app goes to the background and false when it returns.
		if(flag) {
			// The banner is closed before Suspend; m_bBanner keeps its value.
			NoahUnity.Noah.Instance.CloseBanner();
			NoahUnity.Noah.Instance.Suspend();
		}else{
			NoahUnity.Noah.Instance.Resume();
			// Reconnects with the same keys and gives commits a fresh retry budget; the connect
			// counter keeps its count, so OnConnect may have fewer retries left.
			NoahUnity.Noah.Instance.Connect( m_sConsumerKey , m_sSecretKey ,  m_sActionId );
			m_nCommitRetry = 0;
			/* ユーザID設定 */
			updateUserId();
		}
	}

	public void OnDestroy()
	{
		// Only the owning instance tears the SDK down; duplicates removed in Awake return here.
		if (!m_bOwner) {
			return;
		}
		NoahUnity.Noah.Instance.Suspend();
		NoahUnity.Noah.Instance.Close();
	}

		public void On15minutes()
		{
			/* バックグラウンドが15分おきに実行されます */
		}

		/// <summary>
		/// Instance entry to updateUserId, with the same non-negative id check.
		/// </summary>
		public void SetUserId()
		{
			updateUserId();
		}

	#region NoahUnityCorePlugin.mm NoahUnityCorePluginInterface methed

	public void OnCommit(string arg)
	{
		/* {“result”: RESULT, “action_id”: ACTION_ID} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		// A payload that does not decode to a Hashtable is ignored, with no retry.
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		string action_id = table["action_id"].ToString();
		

		// Set to true only for RESULT_DEBUG and RESULT_SUCCEED, the states where the action is
		// registered; true is what skips the retry below.
		bool bRetrty = false;
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_DEBUG:
           //アクション登録完了（デバッグ時）
           bRetrty = true;
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //アクション登録完了
           bRetrty = true;
           break;
		}
		// Any other state, RESULT_CONNECTED included, commits again while the counter is below 3:
		// failures take it 0→1→2→3, giving three extra Commit calls before it stops.
		if(!bRetrty && m_nCommitRetry < NOAH_RETRY_COUNT_MAX) {
			m_nCommitRetry++;
			Noah.Instance.Commit(m_sActionId);
		}
	}

	public void OnConnect(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		// Only RESULT_SUCCEED marks the connection up; RESULT_CONNECTED and RESULT_DISCONNLCTED
		// both clear it, and any other state leaves m_bConnected as it was.
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           m_bConnected = false;
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           m_bConnected = false;
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //接続成功
           m_bConnected = true;
           break;
		}
		// Reconnects with the stored keys until three retries are used; a later success does not
		// reset the counter.
		if(!m_bConnected && m_nConnectRetry < NOAH_RETRY_COUNT_MAX) {
			m_nConnectRetry++;
			Noah.Instance.Connect( m_sConsumerKey , m_sSecretKey ,  m_sActionId );
		}
	}

	public void OnDelete(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //ポイント全削除
           break;
		}
	}

	public void OnGetPoint(string arg)
	{
		/* {“result”: RESULT, “point”: POINT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		string point = table["point"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //ポイント獲得取得
           break;
		}
	}

	public void OnGUID(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //ユーザーID設定
           break;
		}
	}

	public void OnPurchased(string arg)
	{
		/* {“result”: RESULT, “goods_count”: GOODS_COUNT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		string goods_count = table["goods_count"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //購入履歴取得
           break;
		}
	}

	public void OnUsedPoint(string arg)
	{
		/* {“result”: RESULT, “point”: POINT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		string point = table["point"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //ポイント消費記録
           break;
	    // RESULT_SHORTAGE and RESULT_OVER are matched only in this callback.
	    case Noah.ResultState.RESULT_SHORTAGE:
           //ポイント不足
           break;
	    case Noah.ResultState.RESULT_OVER:
           //最大消費ポイント超過
           break;
		}
	}
	#endregion

	#region NoahUnityAdPlugin.mm NoahUnityAdPluginInterface methed

	public void OnBannerView(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //バナー広告表示完了
           break;
	    case Noah.ResultState.RESULT_STOCK:
           //ストック無し（広告読み込み完了前にタップ）(※２)
           break;
	    case Noah.ResultState.RESULT_OUT:
           //広告エラー
           break;
	    case Noah.ResultState.RESULT_BANNER_IN_CLOSED:
           //バナー表示中にバナーをクローズした場合
           break;
		}

		// Checked after every result, not only success: if closeBanner ran, or requestBanner never
		// did, any banner the SDK reports is closed again.
		if(!m_bBanner) {
			NoahUnity.Noah.Instance.CloseBanner();
		}

	}

	public void OnReview(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //広告表示完了
           break;
	    case Noah.ResultState.RESULT_STOCK:
           //ストック無し（広告読み込み完了前にタップ）(※２)
           break;
	    case Noah.ResultState.RESULT_OUT:
           //広告エラー
           break;
		}
	}

	public void OnRewardView(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table )
		{
			return;
		}
		string result = table["result"].ToString();
	
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_CONNECTED:
           //接続完了
           break;
	    case Noah.ResultState.RESULT_DISCONNLCTED:
           //接続エラー
           break;
	    case Noah.ResultState.RESULT_SUCCEED:
           //報酬動画広告視聴完了
           break;
		}
	}
	#endregion

	#region NoahUnityOfferPlugin.mm NoahUnityOfferPluginInterface methed

	public void OnOffer(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_SUCCEED:
           // 広告表示完了
           break;
	    case Noah.ResultState.RESULT_OFFERWALL_IN_CLOSED:
           // オファー表示中にオファーをクローズした場合(※３)
           break;
		}

	}
	#endregion

	#region NoahUnityShopPlugin.mm NoahUnityShopPluginInterface methed

	public void OnShop(string arg)
	{
		/* {“result”: RESULT} */
		Hashtable table = NewJSON.JsonDecode(arg) as Hashtable;
		if (null == table)
		{
			return;
		}
		string result = table["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
	    case Noah.ResultState.RESULT_SUCCEED:
           //ショップ表示完了
           break;
	    case Noah.ResultState.RESULT_SHOP_IN_CLOSED:
           // ショップ表示中にショップをクローズした場合（※４）
           break;
		}
	}
	#endregion

	#region NoahBannerWallHandler methed
	public void NoahBannerWallViewControllerDidFnish(string arg)
	{
	}
	#endregion

	#region NoahOfferHandler methed
	public void NoahOfferViewControllerDidDisappear(string arg)
	{
	}
	#endregion

	#region static
	/// <summary>
	/// Noahのオファーが取得できているかを示します.
	/// </summary>
	/// <returns><c>true</c>, if available offer was ised, <c>false</c> otherwise.</returns>
	public static bool isAvailableOffer () {
		// True only while the SDK itself reports a connection and has an offer; the static
		// m_bConnected is not consulted here.
		return (Noah.Instance.IsConnecting() && Noah.Instance.GetOfferFlag());
	}

	/// <summary>
	/// ユーザーIDを更新します.
	/// </summary>
	public static void updateUserId () {
		// Negative ids are skipped, so nothing is sent until ComUser.UserId is zero or above; the
		// id goes out as its decimal string.
		if(ComUser.UserId >= 0) {
			NoahUnity.Noah.Instance.SetGUID(ComUser.UserId.ToString());
		}
	}

	/// <summary>
	/// Noahバナーを表示します.
	/// </summary>
	public static void requestBanner() {
		// Set before ShowBannerView so the OnBannerView callback for this banner does not close
		// it.
		m_bBanner = true;

		/* 表示場所を算出 */
		Vector2 banner_size = NoahUnity.Noah.Instance.GetBannerSize(NoahUnity.Noah.BannerSize.SIZE_RES);	// Hit Optima対応
		// Centers the banner horizontally and sets y to screen height minus banner height: a
		// 1080×1920 screen with a 640×100 banner gives pos_x 220 and pos_y 1820.
		float pos_x = (UnityEngine.Screen.width-banner_size.x)/2.0f;
		float pos_y = UnityEngine.Screen.height - banner_size.y;

		NoahUnity.Noah.Instance.SetBannerEffect(NoahUnity.Noah.BannerEffect.EFFECT_NONE);
		NoahUnity.Noah.Instance.ShowBannerView(NoahUnity.Noah.BannerSize.SIZE_RES, pos_x, pos_y);	// Hit Optima対応
	}

	/// <summary>
	/// Noahバナーを閉じます.
	/// </summary>
	public static void closeBanner() {
		// Cleared first, so an OnBannerView that arrives later for a banner still loading closes
		// it too.
		m_bBanner = false;
		NoahUnity.Noah.Instance.CloseBanner();
	}
    #endregion
}
