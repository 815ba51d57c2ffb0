//
// LayoutData_DialogStepManager.cs
// データーレイアウトクラス用：ステップ管理クラス（自動生成用にDcdConvert_DialogStepManager.csから出力） 
// 

using UnityEngine;

//========================================================================================================
// ステップ管理クラス
//========================================================================================================
public class LayoutData_DialogStepManager<ESTEP>
{
	//===================================================
	// □変数とか
	//===================================================
	//==============
	// ステップ用の変数
	//==============
	private eStep step;
	
	//==============
	// スタートダイアログ時の変数
	//==============
	//パラメーター
	private eParamType param_type;
	/// <summary>
	/// Label fields each hold a labelid plus args and are read only in OPEN, which passes them to
	/// ComAlart or ComMessage. Apart from the Ok_AutoSize title, every type that reads a label uses
	/// it without a null check, so the matching StartDialog call has to supply it.
	/// </summary>
	private Label_Id_And_Args param_mainlabel;
	private Label_Id_And_Args param_titlelabel;
	private Label_Id_And_Args param_guidelabel;
	private float param_sec;
	private string param_string;
	/// <summary>
	/// Stays null for every type except ComAlart_MagicStoneInfo, whose OPEN branch indexes it
	/// directly.
	/// </summary>
	private long[] param_long_list;
	private int param_limit_length;
	private int param_limit_h;
	/// <summary>
	/// The item id and icon number stay at -1 unless one of the two WithItem alerts sets them, and
	/// only those alerts read them.
	/// </summary>
	private long param_item_masterid;
	private long param_item_iconno;
	/// <summary>
	/// Read in two places: OPEN hands it to the weapon popup, and ACTION uses it to decide whether
	/// the free-slot check runs after the popup exits.
	/// </summary>
	private WeaponMaxTool.DialogType param_weaponmaxdialogtype;
	/// <summary>
	/// Passed unchanged to the trade popup's SetDialogParam in OPEN; this class never reads inside
	/// it.
	/// </summary>
	private TradeDialogTool.DialogParam param_tradedialogparam;
	/// <summary>
	/// The shop type and tab are used only by the Shop branch of OPEN, which passes both to
	/// SetShopStart.
	/// </summary>
	private ComShop.eShopType param_shoptype;
	private ComShop.eTabType param_shoptabtype;
	/// <summary>
	/// The layer goes to SetComWindowLayer for the input and auto-size alerts, or to a popup's
	/// constructor. CLOSE sets the common window layer to CEN_TOP whatever value was used here.
	/// </summary>
	private Render2DManager.eLayer param_layer;
	/// <summary>
	/// Defaults to -1 and is passed on only by the UserInfo type.
	/// </summary>
	private long param_userid;
	private bool param_infobutton;
	/// <summary>
	/// Input for SelectEmblem only. The emblem chosen in the popup comes back through
	/// result_unionemblemparam, not through this field.
	/// </summary>
	private UnionEmblemParam param_unionemblemparam;
	/// <summary>
	/// For ComAlart types, the sound's GetSeType value is cast to int and registered with
	/// SetOpenWindowSe. For the shop and the popups, the object itself is passed to
	/// work_callback.PlaySound.
	/// </summary>
	private CallBackSoundData param_sounddata;
	/// <summary>
	/// Button sounds default to NONE, which OPEN treats as leaving the alert's own sound. Only
	/// YesNo_AutoSize sets the yes and no sounds, and only BbsThread and UserComment set the OK
	/// sound.
	/// </summary>
	private ComSound.eSeList param_sound_yes;
	private ComSound.eSeList param_sound_no;
	private ComSound.eSeList param_sound_ok;
	
	//ステップ関連
	private ESTEP estep_init;
	
	/// <summary>
	/// This value is returned by every StartDialog_* call. The caller should stay in this step and
	/// keep calling Action_Main until a_step_req changes.
	/// </summary>
	private ESTEP step_dialogwait;
	/// <summary>
	/// step_close is assigned and used only by ComAlart_MaterialEmpty and ComAlart_WeaponMaxJump,
	/// where OK, CLOSE or a forced close choose it.
	/// </summary>
	private ESTEP step_close;
	private ESTEP step_yes;
	private ESTEP step_no;
	private ESTEP step_ok;
	/// <summary>
	/// Cancel is the outcome when an input dialog closes without OK or is torn down by an
	/// error-page request. It is also YesNoCancel's outcome for OK or CLOSE, and the outcome for
	/// WeaponMax or TradeDialog when their checks fail.
	/// </summary>
	private ESTEP step_cancel;
	/// <summary>
	/// The two NG steps are set only by StartDialog_Input_ChangeName, and one of them is chosen
	/// only after OK, by the result of the name check.
	/// </summary>
	private ESTEP step_ng_nomal;
	private ESTEP step_ng_space;
			
	//==============
	// ステップから戻り値
	//==============
	private ESTEP result_step;
	/// <summary>
	/// Holds the entered text after an input dialog ends, or string.Empty when it was cancelled.
	/// Non-input types leave the string.Empty set at start.
	/// </summary>
	private string result_string;
	/// <summary>
	/// The last text this class wrote back into the input field. It is null after every start, so
	/// the first ACTION pass compares the field against null.
	/// </summary>
	private string result_oldstring;
	/// <summary>
	/// CLOSE resets with a_resultmode true, so this snapshot, like the other results, stays
	/// readable after the dialog closes until the next StartDialog call.
	/// </summary>
	private ShopState result_beforeshopstate;
	/// <summary>
	/// Set only when a SelectEmblem popup exits; every other dialog leaves it null.
	/// </summary>
	private UnionEmblemParam result_unionemblemparam;
	
	//==============
	// ダイアログ開始時のステートです
	//==============
	public class ShopState
	{
		/// <summary>
		/// Plain public fields with no update logic, so the values do not follow later changes in
		/// ComUser.
		/// </summary>
		public long gold;
		public long material;
		public long magicstone;
		public long arenapoint;
		
		/// <summary>
		/// The constructor copies the player's current currency balances, so an instance is a
		/// snapshot of one moment.
		/// </summary>
		public ShopState()
		{
			gold = ComUser.MoneyRest;
			material = ComUser.MaterialRest;
			magicstone = ComUser.MagStoneRest;
			arenapoint = ComUser.SortieArenaPointRest;
		}
	}

	//==============
	// ダイアログ表示の結果バッファ
	//==============
	private bool work_init;
	/// <summary>
	/// Open sounds are only set up when this callback is non-null, so a null callback opens every
	/// dialog silently.
	/// </summary>
	private ComDisp2DDefaultCallBack work_callback;
	/// <summary>
	/// Each popup reference is non-null only from its OPEN branch to the ACTION call that sees
	/// EXIT. Action_GuiMain and ACTION both call into it only while it is set.
	/// </summary>
	private ComDisp2DInfoUser work_userinfo;
	private ComDisp2DSelectEmblem work_selectemblem;
	private ComDisp2DWeaponMax work_weaponmax;
	private ComDisp2DTradeDialog work_tradedialog;
	/// <summary>
	/// Records which global states this dialog changed, so that CLOSE only undoes those changes.
	/// </summary>
	private bool work_interruptwait_flag;
	/// <summary>
	/// Set only by the seven Input_* types, the only ones that name a keyboard control.
	/// </summary>
	private bool work_keyboardcontrolname_flag;
	

	//===================================================
	// 表示するダイアログのタイプ
	//===================================================
	private enum eParamType
	{
		/// <summary>
		/// Each StartDialog call sets a real type before it moves to OPEN. NONE has no case in
		/// either switch of Action_Main, so a manager in OPEN or ACTION with NONE would simply stay
		/// there.
		/// </summary>
		NONE = 0,
		Input_Mail,
		Input_BbsComment,
		Input_UnionOsirase,
		Input_BbsThread,
		Input_UserComment,
		Input_SearchUnion,
		Input_ChangeName,
		Ok_AutoSize,
		YesNo_AutoSize,
		YesNoCancel_AutoSize,
		Shop,
		UserInfo,
		SelectEmblem,
		WeaponMax,
		TradeDialog,
		ComAlart_MaterialEmpty,
		ComAlart_WithItemYesNo,
		ComAlart_WithItemOk,
		ComAlart_WeaponMaxJump,
		ComAlart_MagicStoneInfo,
	}

	//===================================================
	// ステップ
	//===================================================
	private enum eStep
	{
		/// <summary>
		/// NONE is idle and accepts a StartDialog call. OPEN waits until the UI is not busy and no
		/// alert is shown, then builds the dialog. ACTION polls the dialog on each call until a
		/// button or exit is seen. CLOSE restores global state and hands back the result in one
		/// call.
		/// </summary>
		NONE = 0,
		OPEN,
		ACTION,
		CLOSE,
	}
	
	
	
	
	//===================================================
	// □Publicな関数とかメソッド
	//===================================================
	//==============
	// コンストラクタ
	//==============
	public		LayoutData_DialogStepManager( ComDisp2DDefaultCallBack a_callback, ESTEP a_step_init, ESTEP a_step_dialogwait )
	{
		//==============
		// ステップ用の変数
		//==============
		step = eStep.NONE;
		
		//==============
		// 共通機能用の変数
		//==============
		work_callback = a_callback;
		
		//==============
		// スタートダイアログ時の変数
		//==============
		//パラメーター
		param_type = eParamType.NONE;
		// These defaults match StartDialog_Reset_Param, so a new manager looks like one that has
		// just been reset. The exceptions are param_string, result_string and
		// result_beforeshopstate, which stay null until the first start.
		param_mainlabel = null;
		param_titlelabel = null;
		param_guidelabel = null;
		param_sec = 0.0f;
		param_string = null;
		param_long_list = null;
		// -1 means that no limit has been set. Every input dialog sets its own limit before the
		// limit is used.
		param_limit_length = -1;
		param_limit_h	= -1;
		param_item_masterid = -1;
		param_item_iconno = -1;
		param_weaponmaxdialogtype = WeaponMaxTool.DialogType.MoveSceneOrMaxup;
		param_tradedialogparam = null;
		param_shoptype = ComShop.eShopType.ALL;
		param_shoptabtype = ComShop.eTabType.MAG_STONE;
		param_layer = Render2DManager.eLayer.TOP;
		param_userid = -1;
		param_infobutton = false;
		param_unionemblemparam = null;
		param_sounddata = null;
		param_sound_yes = ComSound.eSeList.NONE;
		param_sound_no = ComSound.eSeList.NONE;
		param_sound_ok = ComSound.eSeList.NONE;
		
		//ステップ関連
		estep_init = a_step_init;
		
		step_dialogwait = a_step_dialogwait;
		// All outcome steps default to the initial step, so a button with no step assigned sends
		// the caller back to estep_init.
		step_close				= estep_init;
		step_yes				= estep_init;
		step_no					= estep_init;
		step_ok					= estep_init;
		step_cancel				= estep_init;
		step_ng_nomal			= estep_init;
		step_ng_space			= estep_init;
                
		//==============
		// ステップから戻り値
		//==============
		result_step = estep_init;
		result_string = null;
		result_oldstring = null;
		result_beforeshopstate = null;
		result_unionemblemparam = null;
		
		//==============
		// ダイアログ表示の結果バッファ
		//==============
		work_init = false;
		// With every popup reference null, Action_GuiMain does nothing until an OPEN branch
		// creates a popup.
		work_userinfo = null;
		work_selectemblem = null;
		work_weaponmax = null;
		work_tradedialog = null;
		work_interruptwait_flag = false;
		work_keyboardcontrolname_flag = false;
	}
	

	//==============
	// 外部からダイアログの戻り値を取得します
	//==============
	public string GetResultString()
	{
		// Returns the last dialog's text with every carriage return removed, so callers only ever
		// see '\n' line breaks. result_string is string.Empty after any StartDialog_* call and is
		// only set to null by the constructor, so calling this before the first dialog throws a
		// NullReferenceException.
		return result_string.Replace("\r", string.Empty);//DOTOするとなぜか\r\nが出るので消します
	}
	
	//==============
	// 外部からダイアログ開始時のゲームパラメーターを取得します
	//==============
	public ShopState GetBeforeShopState()
	{
		// Returns null before the first StartDialog call. After that it returns the snapshot made
		// by the most recent StartDialog call, whatever the dialog type, and it keeps that
		// snapshot through CLOSE.
		return result_beforeshopstate;
	}
	
	//==============
	// 外部から団紋情報を取得します
	//==============
	public UnionEmblemParam GetResultUnionEmblemParam()
	{
		// Null unless the last dialog was SelectEmblem and its popup exited. Each new StartDialog
		// call sets it back to null.
		return result_unionemblemparam;
	}
	

	//===================================================
	// □Privateな関数とかメソッド
	//==============
	// スタートダイアログの準備用にパラメーターをセットアップする関数です
	//==============
	private void		StartDialog_Reset_Param( bool a_resultmode )
	{
		//==============
		// ステップ用の変数
		//==============			
		if( a_resultmode == false )
		{
			// a_resultmode false is the start-of-dialog reset and also returns the manager to
			// NONE. true is the CLOSE reset: step is left for CLOSE to set, and the result fields
			// are kept so that the caller can read them after its step changes.
			step = eStep.NONE;
		}
		
		//==============
		// スタートダイアログ時の変数
		//==============
		//パラメーター
		param_type = eParamType.NONE;
		// Parameters are cleared in both modes, so nothing from a finished dialog carries into the
		// next one.
		param_mainlabel = null;
		param_titlelabel = null;
		param_guidelabel = null;
		param_sec = 0.0f;
		// The reset uses string.Empty while the constructor uses null. The input dialogs overwrite
		// this with the caller's string.
		param_string = string.Empty;
		param_long_list = null;
		param_limit_length = -1;
		param_limit_h	= -1;
		param_item_masterid = -1;
		param_item_iconno = -1;
		param_weaponmaxdialogtype = WeaponMaxTool.DialogType.MoveSceneOrMaxup;
		param_tradedialogparam = null;
		param_shoptype = ComShop.eShopType.ALL;
		param_shoptabtype = ComShop.eTabType.MAG_STONE;
		param_layer = Render2DManager.eLayer.TOP;
		param_userid = -1;
		param_infobutton = false;
		param_unionemblemparam = null;
		param_sounddata = null;
		param_sound_yes = ComSound.eSeList.NONE;
		param_sound_no = ComSound.eSeList.NONE;
		param_sound_ok = ComSound.eSeList.NONE;
		
		//ステップ関連
			
		step_close				= estep_init;
		step_yes				= estep_init;
		step_no					= estep_init;
		step_ok					= estep_init;
		step_cancel				= estep_init;
		step_ng_nomal			= estep_init;
		step_ng_space			= estep_init;
		
		//==============
		// ステップから戻り値
		//==============
		if( a_resultmode == false )
		{
			// Results are replaced only in start mode, which is why the getters still work after
			// CLOSE.
			result_step = estep_init;
			result_string = string.Empty;
			result_oldstring = null;
			// The currency snapshot is taken when the dialog is requested, not when it closes. A
			// caller can compare GetBeforeShopState() against ComUser after the shop returns to
			// see what was spent or gained.
			result_beforeshopstate = new ShopState();
			result_unionemblemparam = null;
		}
		
		//==============
		// ダイアログ表示の結果バッファ
		//==============
		work_init = false;
		// CLOSE undoes the interrupt wait and the control name before it calls this reset, so
		// clearing the two flags here does not skip an undo. In start mode they are already clear,
		// because a start is accepted only from NONE.
		work_userinfo = null;
		work_selectemblem = null;
		work_weaponmax = null;
		work_tradedialog = null;
		work_interruptwait_flag = false;
		work_keyboardcontrolname_flag = false;
	}


	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_Mail(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// Only the outcome steps this dialog can reach are taken from the caller. The others
			// keep estep_init from the reset just above, so an unexpected path would send the
			// caller back to its initial step.
			step_cancel			= a_step_cancel;
            // The caller's text is shown unchanged when the alert opens. It is first sanitised on
            // the first ACTION pass where the field differs from result_oldstring, which is null
            // after the reset.
            param_string		= a_string;
			// For mail input the limit is counted on the raw text, newlines included. The same
			// limit is passed as the argument of the guide text that ACTION rewrites each time it
			// changes the field.
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			param_sounddata		= a_sounddata;
			param_layer			= a_layer;
            // Nothing is drawn here; Action_Main builds the alert on a later call, once OPEN's
            // busy and alert checks pass. A call made while a dialog is running takes the else
            // branch: the running dialog is left as it is and every argument of this call is
            // dropped.
            param_type			= eParamType.Input_Mail;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}	
  
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_BbsComment(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// This type differs from Input_Mail in two places only: OPEN uses SetInputTextWWindow,
			// and on OK, ACTION returns GetEditTextRange instead of GetInputText.
			step_cancel			= a_step_cancel;
            param_string		= a_string;
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
            param_type			= eParamType.Input_BbsComment;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}		
  
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_UnionOsirase(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// For notices, ACTION counts the limit without newlines and trims from the end. The
			// guide text it writes takes no limit argument.
			step_cancel			= a_step_cancel;
            param_string		= a_string;
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
            param_type			= eParamType.Input_UnionOsirase;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}		
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_BbsThread(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			step_cancel			= a_step_cancel;
            // Thread input opens with SetInputTextSWindow and counts the limit on the raw text, so
            // each newline uses one character of the limit.
            param_string		= a_string;
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
			// Thread and user-comment input always use a fixed OK button sound. The caller has no
			// parameter to change it.
			param_sound_ok	    = ComSound.eSeList.IMPORTANT1;
            param_type			= eParamType.Input_BbsThread;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}		
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_UserComment(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// User comments open with SetInputTextSMWindow. Like notices, they count the limit
			// without newlines and return GetEditTextRange on OK.
			step_cancel			= a_step_cancel;
            param_string		= a_string;
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
			param_sound_ok	    = ComSound.eSeList.IMPORTANT1;
            param_type			= eParamType.Input_UserComment;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}		
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_SearchUnion(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Label_Id_And_Args a_guidelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			step_cancel			= a_step_cancel;
            param_string		= a_string;
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			// The guide label is shown once in OPEN as the INPUT_GUIDE text. Search input is the
			// only input type whose ACTION pass never rewrites that slot.
			param_guidelabel	= a_guidelabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
            param_type			= eParamType.Input_SearchUnion;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}	
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Input_ChangeName(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		ESTEP a_step_ng_nomal,
		ESTEP a_step_ng_space,
		string a_string,
		int a_limit_length,
		Label_Id_And_Args a_titlelabel,
		Label_Id_And_Args a_guidelabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			step_cancel			= a_step_cancel;
			// Only this input type can end in the two NG steps. Which one is chosen is decided by
			// ChkNgWord when OK is pressed, and cancel paths still use step_cancel.
			step_ng_nomal		= a_step_ng_nomal;
			step_ng_space		= a_step_ng_space;
            param_string		= a_string;
			param_limit_length	= a_limit_length;
			param_titlelabel	= a_titlelabel;
			param_guidelabel	= a_guidelabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
            param_type			= eParamType.Input_ChangeName;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}			
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Ok_AutoSize(
		ESTEP a_step_ok,
		Label_Id_And_Args a_titlelabel,
		Label_Id_And_Args a_mainlabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// Ok_AutoSize is the only type that checks its title for null. With a null title, OPEN
			// sizes the window from the line count alone and sets no header.
			param_titlelabel	= a_titlelabel;
			param_mainlabel		= a_mainlabel;
			param_layer			= a_layer;
			param_sounddata		= a_sounddata;
            param_type			= eParamType.Ok_AutoSize;
	
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}

	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_YesNo_AutoSize(
		ESTEP a_step_yes,
		ESTEP a_step_no,
		Label_Id_And_Args a_mainlabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null,
		ComSound.eSeList a_sound_yes = ComSound.eSeList.NONE,
		ComSound.eSeList a_sound_no = ComSound.eSeList.NONE
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_yes				= a_step_yes;
			// Yes and no are the only outcomes. OPEN sizes the window from the main message's line
			// count, and a forced close counts as no.
			step_no					= a_step_no;
			param_mainlabel			= a_mainlabel;
			param_layer				= a_layer;
			param_sounddata			= a_sounddata;
	        param_sound_yes			= a_sound_yes;
	        param_sound_no			= a_sound_no;
	        param_type				= eParamType.YesNo_AutoSize;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_YesNoCancel_AutoSize(
		ESTEP a_step_yes,
		ESTEP a_step_no,
		ESTEP a_step_cancel,
		Label_Id_And_Args a_mainlabel,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_yes				= a_step_yes;
			// Unlike YesNo_AutoSize, this start method takes no button sounds. OPEN opens the SM
			// window whatever the message length.
			step_no					= a_step_no;
			step_cancel				= a_step_cancel;
			param_mainlabel			= a_mainlabel;
			param_layer				= a_layer;
			param_sounddata			= a_sounddata;
			param_type				= eParamType.YesNoCancel_AutoSize;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}

	
	//===================================================
	// ストアダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_Shop(
		ESTEP a_step_ok,
		ComShop.eShopType a_shoptype,
		ComShop.eTabType a_shoptabtype,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// The shop has a single outcome: ACTION reports step_ok once ChkShopOpen says the shop
			// has closed, however it was left.
			param_shoptype		= a_shoptype;
			param_shoptabtype	= a_shoptabtype;
			// The shop and the ComAlart prompts ignore the caller's layering and always use the
			// TOP layer.
			param_layer			= Render2DManager.eLayer.TOP;
			param_sounddata		= a_sounddata;
            param_type				= eParamType.Shop;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}


	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_UserInfo(
		ESTEP a_step_ok,
		long a_userid,
		bool a_infobutton,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// The user-info popup always ends with step_ok. a_infobutton is only passed to
			// SetVisibleJumpUnionButton.
			param_layer			= a_layer;
			param_userid		= a_userid;
			param_infobutton	= a_infobutton;
			param_sounddata		= a_sounddata;
            param_type				= eParamType.UserInfo;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}


	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_SelectEmblem(
		ESTEP a_step_ok,
		UnionEmblemParam a_unionemblemparam,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			param_layer			= a_layer;
			// The emblem argument is the popup's starting value. The emblem chosen in the popup
			// comes back separately, through GetResultUnionEmblemParam.
			param_unionemblemparam	= a_unionemblemparam;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.SelectEmblem;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}



	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_WeaponMax(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		WeaponMaxTool.DialogType a_weaponmax_dialogtype,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok					= a_step_ok;
			step_cancel				= a_step_cancel;
			param_layer				= a_layer;
			// a_step_cancel can only be reached in MoveSceneOrMaxup mode, when no weapon slot is
			// free after the popup closes. In any other mode the popup ends with step_ok.
			param_weaponmaxdialogtype = a_weaponmax_dialogtype;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.WeaponMax;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}

	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_TradeDialog(
		ESTEP a_step_ok,
		ESTEP a_step_cancel,
		TradeDialogTool.DialogParam a_tradedialogparam,
		Render2DManager.eLayer a_layer,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok					= a_step_ok;
			step_cancel				= a_step_cancel;
			param_layer				= a_layer;
			// When the popup exits, its boolean GetResult picks the step: true leads to a_step_ok
			// and false to a_step_cancel.
			param_tradedialogparam	= a_tradedialogparam;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.TradeDialog;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}
	
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_ComAlart_MaterialEmpty(
		ESTEP a_step_yes,
		ESTEP a_step_no,
		ESTEP a_step_close,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_yes			= a_step_yes;
			step_no				= a_step_no;
			// Yes and no belong to the two buttons whose textures OPEN replaces. step_close covers
			// OK, CLOSE and a close forced by an error-page request.
			step_close				= a_step_close;
			param_layer				= Render2DManager.eLayer.TOP;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.ComAlart_MaterialEmpty;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}


	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_ComAlart_WithItemYesNo(
		ESTEP a_step_yes,
		ESTEP a_step_no,
		long a_item_masterid,
		long a_item_iconno,
		Label_Id_And_Args a_mainlabel,
		Label_Id_And_Args a_titlelabel,
		Label_Id_And_Args a_guidelabel,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_yes			= a_step_yes;
			step_no				= a_step_no;
			// The id and the icon number keep their long type here and are narrowed to int only
			// when OPEN passes them to the item window.
			param_item_masterid	= a_item_masterid;
			param_item_iconno	= a_item_iconno;
			param_mainlabel			= a_mainlabel;
			param_titlelabel		= a_titlelabel;
			param_guidelabel		= a_guidelabel;
			param_layer				= Render2DManager.eLayer.TOP;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.ComAlart_WithItemYesNo;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}


	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_ComAlart_WithItemOk(
		ESTEP a_step_ok,
		long a_item_masterid,
		long a_item_iconno,
		Label_Id_And_Args a_mainlabel,
		Label_Id_And_Args a_titlelabel,
		Label_Id_And_Args a_guidelabel,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// Every button of this alert, and a forced close, leads to a_step_ok.
			param_item_masterid	= a_item_masterid;
			param_item_iconno	= a_item_iconno;
			param_mainlabel			= a_mainlabel;
			param_titlelabel		= a_titlelabel;
			param_guidelabel		= a_guidelabel;
			param_layer				= Render2DManager.eLayer.TOP;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.ComAlart_WithItemOk;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}

	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_ComAlart_WeaponMaxJump(
		ESTEP a_step_yes,
		ESTEP a_step_no,
		ESTEP a_step_close,
		Label_Id_And_Args a_mainlabel,
		CallBackSoundData a_sounddata
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_yes			= a_step_yes;
			step_no				= a_step_no;
			// The outcomes are laid out as in MaterialEmpty, but the message comes from the caller
			// instead of being fixed.
			step_close				= a_step_close;
			param_mainlabel			= a_mainlabel;
			param_layer				= Render2DManager.eLayer.TOP;
			param_sounddata			= a_sounddata;
            param_type				= eParamType.ComAlart_WeaponMaxJump;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}
	
	//===================================================
	// ダイアログを起動する関数です
	//===================================================
	public ESTEP		StartDialog_ComAlart_MagicStoneInfo(
		ESTEP a_step_ok,
		long a_count_free,
		long a_count_ios,
		long a_count_android,
		long a_count_dorbetor,
		long a_count_yahoo,
		CallBackSoundData a_sounddata = null
	)
	{
		//==============
		// スタートダイアログの準備を行います
		//==============
		if( step == eStep.NONE )
		{
			//==============
			// スタートダイアログの準備用にパラメーターをセットアップします
			//==============
			StartDialog_Reset_Param( false );

			//==============
			// スタートダイアログ時の変数
			//==============
			//パラメーター
			step_ok				= a_step_ok;
			// The five counts are stored by position. The OPEN code reads indices 0 to 4 in this
			// order.
			param_long_list		= new long[]{
										a_count_free,
										a_count_ios,
										a_count_android,
										a_count_dorbetor,
										a_count_yahoo,
			};
			param_layer				= Render2DManager.eLayer.TOP;
			param_sounddata			= a_sounddata;
            // Every button of the summary, and a forced close, leads to a_step_ok, so this is the
            // only outcome the caller passes.
            param_type				= eParamType.ComAlart_MagicStoneInfo;
			
			//==============
			// ダイアログの起動ステップを開始します
			//==============
			step = eStep.OPEN;
		}
		else
		{
			//ダイアログオープン待ちの時は本来ここに来ません
		}
		
		//==============
		// ダイアログがビジーである事を返却して終了します
		//==============
		return step_dialogwait;
	}
	



	
	//===================================================
	// ダイアログのメイン時にレイアウトデーターと連携する
	// アクションの処理
	// ここはメインの前に処理する事
	//===================================================
	public void			Action_GuiMain()
	{
		// Each frame, this forwards ContGuiMain to whichever popup is live. At most one reference
		// is set at a time, because every start clears all four and each OPEN branch creates only
		// one. For alert, shop and idle states nothing happens.
		if( work_userinfo != null )
		{
			work_userinfo.ContGuiMain();
		}
		
		if( work_selectemblem != null )
		{
			work_selectemblem.ContGuiMain();
		}
		
		if( work_weaponmax != null )
		{
			work_weaponmax.ContGuiMain();
		}
		
		if( work_tradedialog != null )
		{
			work_tradedialog.ContGuiMain();
		}
	}
	
	
	//===================================================
	// ステップに戻す次のステップを初期化しておきます
	//===================================================
	public void			Action_Main( ref ESTEP a_step_req )
	{
		//==============
		// ステップの状態で処理を分けます
		//==============
		switch( step )
		{
		//==============
		// 何も起こっていません
		//==============
		case eStep.NONE:
			{
			}
			// While idle, a_step_req is not touched, so the caller stays in whatever step the last
			// CLOSE wrote.
			break;
    
		//==============
		// ダイアログを開くステップです
		//==============
		case eStep.OPEN:
			{
				//==============
				// ビジーなんで次のステップには進ません
				//==============
				if( BaseUICStaticFlag.IsBusy() == true )
				{
					// While busy, the manager stays in OPEN and tries again on the next call. Only
					// CLOSE writes a_step_req, so the caller stays in step_dialogwait meanwhile.
					break;
				}
				
				//==============
				// 開くタイプで処理を分けます
				//==============
				switch( param_type )
				{
					//==============
					// メール入力ダイアログ
					//==============
				case eParamType.Input_Mail:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							// Every OPEN branch sets work_init just before it moves to ACTION. The
							// ACTION branches poll normally only when it is set.
							work_init = true;
							// Only the input types turn the GUI colour black. CLOSE turns it white
							// for every type.
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							// Interrupt wait is turned on whenever this class opens a ComAlart
							// window. The flag records this so that CLOSE turns it off exactly
							// once.
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							// The keyboard cooldown is reset before the input field is set up, so
							// typing is accepted from the first frame.
							UnityTool.KeyBoard_ResetCooldown();
							// The control name is set here and cleared in CLOSE, and the paired
							// flag tells CLOSE to clear it.
							UnityTool.KeyBoard_SetControlName( "Input_Mail" );
							work_keyboardcontrolname_flag = true;
							// Each input type calls a different input window setup: Window for
							// mail and notices, WWindow for bulletin comments, SWindow for
							// threads, search and names, and SMWindow for user comments.
							ComAlart.SetInputTextWindow( false );
							// The title label is dereferenced without a check in every input
							// branch, so input dialogs need a non-null title.
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetInputText( param_string, true );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}			
					}
					break;
				
					//==============
					// 掲示板コメント入力ダイアログ
					//==============
				case eParamType.Input_BbsComment:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							UnityTool.KeyBoard_ResetCooldown();
							UnityTool.KeyBoard_SetControlName( "Input_BbsComment" );
							work_keyboardcontrolname_flag = true;
							// Apart from this window call and the control name, the branch matches
							// the mail branch above.
							ComAlart.SetInputTextWWindow( false );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetInputText( param_string, true );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}			
					}
					break;
				
					//==============
					// 団お知らせ入力ダイアログ
					//==============
				case eParamType.Input_UnionOsirase:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							UnityTool.KeyBoard_ResetCooldown();
							UnityTool.KeyBoard_SetControlName( "Input_UnionOsirase" );
							work_keyboardcontrolname_flag = true;
							ComAlart.SetInputTextWindow( false );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetInputText( param_string, true );

							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}			
					}
					break;
				
				
					//==============
					// 掲示板スレッド入力ダイアログ
					//==============
				case eParamType.Input_BbsThread:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							UnityTool.KeyBoard_ResetCooldown();
							UnityTool.KeyBoard_SetControlName( "Input_BbsThread" );
							work_keyboardcontrolname_flag = true;
							// The S-size input window is shared with the search and name-change
							// inputs.
							ComAlart.SetInputTextSWindow( false );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetInputText( param_string, true );
							// The start method always fills param_sound_ok for threads and user
							// comments, so for them this check always passes. It is kept in the
							// same form used for the yes and no sounds.
							if( param_sound_ok != ComSound.eSeList.NONE )
							{
								ComAlart.SetButtonSe( ComAlart.eButton.OK, (int)param_sound_ok );
							}

							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}			
					}
					break;
				
					//==============
					// ユーザーコメント入力ダイアログ
					//==============
				case eParamType.Input_UserComment:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							UnityTool.KeyBoard_ResetCooldown();
							UnityTool.KeyBoard_SetControlName( "Input_UserComment" );
							work_keyboardcontrolname_flag = true;
							// The SM-size input window is used only by the user-comment input.
							ComAlart.SetInputTextSMWindow( false );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetInputText( param_string, true );
							if( param_sound_ok != ComSound.eSeList.NONE )
							{
								ComAlart.SetButtonSe( ComAlart.eButton.OK, (int)param_sound_ok );
							}
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
		
							step = eStep.ACTION;
						}			
					}
					break;
				
					//==============
					// 団検索入力ダイアログ
					//==============
				case eParamType.Input_SearchUnion:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							UnityTool.KeyBoard_ResetCooldown();
							UnityTool.KeyBoard_SetControlName( "Input_SearchUnion" );
							work_keyboardcontrolname_flag = true;
							ComAlart.SetInputTextSWindow( false );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							// The guide label fills INPUT_GUIDE before the text is set. The other
							// input types overwrite that slot with their own guide message during
							// ACTION.
							ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, param_guidelabel.labelid, param_guidelabel.args );
							ComAlart.SetInputText( param_string, true );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
		
							step = eStep.ACTION;
						}			
					}
					break;
				
					//==============
					// 人物の名前変更入力ダイアログ
					//==============
				case eParamType.Input_ChangeName:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComUpdate.StaticGuiColor = Color.black;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							UnityTool.KeyBoard_ResetCooldown();
							UnityTool.KeyBoard_SetControlName( "Input_ChangeName" );
							work_keyboardcontrolname_flag = true;
							// OK is not greyed out here. Its grey state is first set on the first
							// ACTION pass that sanitises the field, based on whether the text is
							// empty.
							ComAlart.SetInputTextSWindow( false );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetInputText( param_string, true );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
		
							step = eStep.ACTION;
						}			
					}
					break;

					//==============
					// OK自動サイズ
					//==============
				case eParamType.Ok_AutoSize:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							// line_num stays 0 when ComMessage returns null. In both the titled
							// and untitled branches below, 0 selects the smallest SS window.
							int line_num = 0;
							string file_text = ComMessage.GetText( param_mainlabel.labelid, param_mainlabel.args );
							if( file_text != null )
							{
								// Split('\n') always gives at least one element, so a non-null
								// message counts as at least one line. For example, "a\nb" counts
								// as 2 lines.
								string[] split_text = file_text.Split('\n');
								line_num = split_text.Length;
							}
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							if( param_titlelabel != null )
							{
								// When a title is present, any line count from 1 to 4 takes the S
								// branch, so the "== 3" branch after it can never run. A line_num
								// of 0 happens only when the message text is null.
								if( line_num <= 0 ) { ComAlart.SetNormalSSWindowOk( param_mainlabel.labelid, param_mainlabel.args );  if( param_titlelabel != null ) { ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args ); } }
								else if( line_num <= 4 ) { ComAlart.SetNormalSWindowOk( param_mainlabel.labelid, param_mainlabel.args );  if( param_titlelabel != null ) { ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args ); } }
								else if( line_num == 3 ) { ComAlart.SetNormalSMWindowOk( param_mainlabel.labelid, param_mainlabel.args );  if( param_titlelabel != null ) { ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args ); } }
								else { ComAlart.SetNormalMWindowOk( param_mainlabel.labelid, param_mainlabel.args );  if( param_titlelabel != null ) { ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args ); } }
							}
							else
							{
								// Without a title, the window size is chosen from the line count:
								// up to 3 lines uses SS, exactly 4 uses S, 5 or 6 uses SM, and 7
								// or more uses M.
								if( line_num <= 3 ) { ComAlart.SetNormalSSWindowOk( param_mainlabel.labelid, param_mainlabel.args ); }
								else if( line_num == 4 ) { ComAlart.SetNormalSWindowOk( param_mainlabel.labelid, param_mainlabel.args ); }
								else if( line_num <= 6 ) { ComAlart.SetNormalSMWindowOk( param_mainlabel.labelid, param_mainlabel.args ); }
								else { ComAlart.SetNormalMWindowOk( param_mainlabel.labelid, param_mainlabel.args ); }
							}
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;			
						}			
					}
					break;
					//==============
					// YesNo自動サイズ
					//==============
				case eParamType.YesNo_AutoSize:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							int line_num = 0;
							string file_text = ComMessage.GetText( param_mainlabel.labelid, param_mainlabel.args );
							if( file_text != null )
							{
								string[] split_text = file_text.Split('\n');
								// For example, the text "a\nb\nc\nd\ne" splits into 5 parts, so
								// the YesNo branch below opens the SM window.
								line_num = split_text.Length;
							}
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							// The YesNo window is sized the same way as the untitled OK window: up
							// to 3 lines uses SS, exactly 4 uses S, 5 or 6 uses SM, and anything
							// more uses M.
							if( line_num <= 3 ) { ComAlart.SetNormalSSWindowYesNo( param_mainlabel.labelid, param_mainlabel.args ); }
							else if( line_num == 4 ) { ComAlart.SetNormalSWindowYesNo( param_mainlabel.labelid, param_mainlabel.args ); }
							else if( line_num <= 6 ) { ComAlart.SetNormalSMWindowYesNo( param_mainlabel.labelid, param_mainlabel.args ); }
							else { ComAlart.SetNormalMWindowYesNo( param_mainlabel.labelid, param_mainlabel.args ); }
							// DECIDE gets the yes sound and CANCEL the no sound. This matches
							// ACTION, which maps DECIDE to yes and CANCEL to no.
							if( param_sound_yes != ComSound.eSeList.NONE )
							{
								ComAlart.SetButtonSe( ComAlart.eButton.DECIDE, (int)param_sound_yes );
							}
							if( param_sound_no != ComSound.eSeList.NONE )
							{
								ComAlart.SetButtonSe( ComAlart.eButton.CANCEL, (int)param_sound_no );
							}
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							
							step = eStep.ACTION;			
						}			
					}
					break;
					//==============
					// YesNoCancel自動サイズ
					//==============
				case eParamType.YesNoCancel_AutoSize:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComDisp2DMain.Window.SetComWindowLayer( param_layer );
							int line_num = 0;
							string file_text = ComMessage.GetText( param_mainlabel.labelid, param_mainlabel.args );
							if( file_text != null )
							{
								string[] split_text = file_text.Split('\n');
								line_num = split_text.Length;
							}
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							// All three branches open the same SM window, so the line count does
							// not change the size of the YesNo-Cancel dialog.
							if( line_num <= 3 ) { ComAlart.SetNormalSMWindowYesNoClose( param_mainlabel.labelid, param_mainlabel.args ); }
							else if( line_num == 4 ) { ComAlart.SetNormalSMWindowYesNoClose( param_mainlabel.labelid, param_mainlabel.args ); }
							else { ComAlart.SetNormalSMWindowYesNoClose( param_mainlabel.labelid, param_mainlabel.args ); }
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;			
						}			
					}
					break;
					
					//==============
					// ショップ
					//==============
				case eParamType.Shop:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							// The shop branch sets no interrupt wait and changes no colour or
							// layer. The flags stay false, so CLOSE only resets the colour and the
							// layer for it.
							ComUpdate.Instance.Shop.SetShopStart( param_shoptype, param_shoptabtype );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								// Shop and popup dialogs play the open sound through the callback
								// straight away. ComAlart dialogs instead register it with the
								// alert so it plays when the window opens.
								work_callback.PlaySound( param_sounddata );	
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;
					
					//==============
					// 人物詳細
					//==============
				case eParamType.UserInfo:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							// A new popup is created on every open and released in ACTION when it
							// exits. Action_GuiMain only drives it while the reference is set.
							work_userinfo = new ComDisp2DInfoUser( param_layer, null );
							// Each popup is built in the same order: InitStart, then its data,
							// then SetDispReq. After this, Action_GuiMain and ACTION drive it
							// until its InputType becomes EXIT.
							work_userinfo.InitStart();
							work_userinfo.SetUserID( param_userid );
							work_userinfo.SetVisibleJumpUnionButton( param_infobutton );
							work_userinfo.SetDispReq();
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								work_callback.PlaySound( param_sounddata );	
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;
					
					//==============
					// 団紋登録
					//==============
				case eParamType.SelectEmblem:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							work_selectemblem = new ComDisp2DSelectEmblem( param_layer, null );
							work_selectemblem.InitStart();
							work_selectemblem.SetUnionEmblemParam( param_unionemblemparam );
							work_selectemblem.SetDispReq();
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								work_callback.PlaySound( param_sounddata );	
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;
					
					//==============
					// 武器ＭＡＸポップアップ
					//==============
				case eParamType.WeaponMax:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							// As with the user-info popup, the mode is set between InitStart and
							// SetDispReq.
							work_weaponmax = new ComDisp2DWeaponMax( param_layer, null );
							work_weaponmax.InitStart();
							work_weaponmax.SetDialogType( param_weaponmaxdialogtype );
							work_weaponmax.SetDispReq();
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								work_callback.PlaySound( param_sounddata );	
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;
					
					//==============
					// トレードダイアログ
					//==============
				case eParamType.TradeDialog:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							work_tradedialog = new ComDisp2DTradeDialog( param_layer, null );
							work_tradedialog.InitStart();
							work_tradedialog.SetDialogParam( param_tradedialogparam );
							work_tradedialog.SetDispReq();
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								work_callback.PlaySound( param_sounddata );	
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;
				
				case eParamType.ComAlart_MaterialEmpty:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							// No ComAlart_* branch calls SetComWindowLayer or changes the GUI
							// colour. Only the interrupt wait and its flag are changed for CLOSE
							// to undo.
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							// The message and both button textures are fixed for this alert, so
							// the caller only chooses the three result steps.
							ComAlart.SetNormalSMWindowYesNoClose( 264 );
							// The custom textures go on DECIDE and CANCEL, which ACTION maps to
							// yes and no. OK and CLOSE lead to step_close.
							ComAlart.SetButtonTexture( ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.BUY_RYU );
							ComAlart.SetButtonTexture( ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.DEVELOP );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;

				case eParamType.ComAlart_WithItemYesNo:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							// The item id and icon number are stored as long and cast to int here.
							// Values above the int range will not survive the cast.
							ComAlart.SetItemIconSMWindowYesNo( (int)param_item_masterid, (int)param_item_iconno, false, param_mainlabel.labelid, param_mainlabel.args );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							// The guide label is shown as the ITEM_NAME text, not as an input
							// guide, so all three labels must be non-null for this alert.
							ComAlart.SetText( ComAlart.eText.ITEM_NAME, param_guidelabel.labelid, param_guidelabel.args );

							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;

				case eParamType.ComAlart_WithItemOk:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							ComAlart.SetItemIconSMWindowOk( (int)param_item_masterid, (int)param_item_iconno, false, param_mainlabel.labelid, param_mainlabel.args );
							ComAlart.SetHeaderText( param_titlelabel.labelid, param_titlelabel.args );
							ComAlart.SetText( ComAlart.eText.ITEM_NAME, param_guidelabel.labelid, param_guidelabel.args );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;

				case eParamType.ComAlart_WeaponMaxJump:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							// The caller's message replaces the fixed message that MaterialEmpty
							// uses. The two button textures are set after the window call, with
							// the same outcome mapping.
							ComAlart.SetNormalSMWindowYesNoClose( param_mainlabel.labelid, param_mainlabel.args );
							ComAlart.SetButtonTexture( ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.KAKU );
							ComAlart.SetButtonTexture( ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.WEPUP );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}
					}
					break;
				
				case eParamType.ComAlart_MagicStoneInfo:
					{
						//アラートウインドウが開いていないか？
						if( ComAlart.ChkWindowDisp() == false && ComAlart.ChkWindowDispSub() == false )
						{
							work_init = true;
							int count_free = 0;
							int count_ios = 0;
							int count_android = 0;
							int count_other = 0;
							// Each count is used only when it is positive. Zero or negative values
							// are shown as 0. The last two counts are added into one "other"
							// figure; for example, 3 and 4 show as 7. Each long is cast to int
							// before it is summed.
							if( param_long_list[0] > 0 ) { count_free		= (int)param_long_list[0]; }
							if( param_long_list[1] > 0 ) { count_ios		= (int)param_long_list[1]; }
							if( param_long_list[2] > 0 ) { count_android	= (int)param_long_list[2]; }
							if( param_long_list[3] > 0 ) { count_other		+= (int)param_long_list[3]; }
							if( param_long_list[4] > 0 ) { count_other		+= (int)param_long_list[4]; }
							ComAlart.SetDispInterruptWait( true );
							work_interruptwait_flag = true;
							ComAlart.SetMagStoneInfoWindow( count_free, count_ios, count_android, count_other );
							
							//開く時のサウンドを出します/////////////////////////////////////////////////////////
							if( work_callback != null &&
								param_sounddata != null
							)
							{
								ComAlart.SetOpenWindowSe( (int)param_sounddata.GetSeType() );
							}
							//////////////////////////////////////////////////////////////////////////////////////////
							
							step = eStep.ACTION;
						}			
					}
					break;
				}
			}
			// The outer break returns after any OPEN branch, so ACTION first runs on the following
			// call, not on the frame that opened the dialog.
			break;

		//==============
		// アクション処理をします
		//==============
		case eStep.ACTION:
			{
				//==============
				// 開くタイプで処理を分けます
				//==============
				switch( param_type )
				{
				
					//==============
					// メール入力ダイアログ
					//==============
				case eParamType.Input_Mail:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								// A busy break skips both the text check and the button check, so
								// nothing is read or closed until the UI is idle again.
								break;
							}
		
							// The field is read again on every call. check_string is a local copy
							// that the steps below replace before anything is written back.
							string check_string = ComAlart.GetInputText();
							
							// Sanitising runs only when the text has changed since the last pass,
							// or once more on the frame the window closes. This stops the field
							// from being rewritten every frame, which would keep resetting the
							// caret and guide text.
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								
								// ChkNgWord edits check_string through ref. Its return value is
								// not used here, unlike on the name-change OK path, so a failed
								// check does not stop the dialog from closing.
								ComNgWord.ChkNgWord( ref check_string );
								
								// The limit here is counted on the raw string, so a newline counts
								// as one character. If param_limit_length were still -1 from the
								// reset, Substring would throw, so every input dialog needs a
								// non-negative limit.
								if( check_string.Length > param_limit_length )
								{
									// For example, with a limit of 10, a 12-character text keeps
									// its first 10 characters, newlines included.
									check_string = check_string.Substring( 0, param_limit_length );
								}
								

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								// This stores the text after sanitising, so the next frame
								// compares the field against what was written back. Without this,
								// the field would always look changed and would be reprocessed
								// every frame.
								result_oldstring = check_string;
								
								// The sanitised text is written back into the field while the user
								// types. Banned words, tabs and over-length text are therefore
								// corrected on screen before the user presses OK.
								ComAlart.SetInputText( check_string, true );
								// The guide message is rewritten with the limit as its argument
								// each time the field is rewritten, not on every frame.
								ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, 1276, param_limit_length.ToString() );
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								// The pressed button is read only after the alert reports its
								// window gone. A button value with no case leaves the manager in
								// ACTION, and it reads again on the next call.
								switch( ComAlart.GetInputButton() )
								{
								// DECIDE and CANCEL are handled as cancel here, together with
								// CLOSE. Only OK returns the entered text and step_ok.
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								// On the closing call, the sanitising block above has already run,
								// because a hidden window forces it. It wrote the sanitised text
								// back with SetInputText before the text is read on the next line.
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetInputText();
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								// An error-page request while the alert is still shown closes the
								// alert from here and reports cancel. The caller therefore leaves
								// step_dialogwait even though no button was pressed.
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							// This else runs only when ACTION is reached with work_init still
							// false. It goes straight to CLOSE with the cancel outcome and an
							// empty result string.
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;

						
					//==============
					// 掲示板コメント入力ダイアログ
					//==============
				case eParamType.Input_BbsComment:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								break;
							}
		
							string check_string = ComAlart.GetInputText();
							
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								
								ComNgWord.ChkNgWord( ref check_string );
								
								if( check_string.Length > param_limit_length )
								{
									check_string = check_string.Substring( 0, param_limit_length );
								}
								

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								result_oldstring = check_string;
								
								ComAlart.SetInputText( check_string, true );
								ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, 1276, param_limit_length.ToString() );
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								// Bulletin comments return GetEditTextRange on OK, where mail,
								// thread, search and name input return GetInputText.
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetEditTextRange();
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;
						
					//==============
					// 団お知らせ入力ダイアログ
					//==============
				case eParamType.Input_UnionOsirase:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								break;
							}

							string check_string = ComAlart.GetInputText();
							
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								
								ComNgWord.ChkNgWord( ref check_string );
								
								while( true )
								{
									// The length limit for notices is counted without newlines.
									// For example, with a limit of 5, "ab\ncd\nef" is 6 characters
									// once the newlines are removed, so one trailing character is
									// dropped to give "ab\ncd\ne". The loop always ends, because
									// an empty string has length 0, and a limit of 0 or more
									// always stops it there.
									string remake_text = check_string.Replace( "\n", string.Empty );
									if( remake_text.Length > param_limit_length )
									{
										check_string = check_string.Substring( 0, check_string.Length - 1 );
									}
									else
									{
										break;
									}
								}
								

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								result_oldstring = check_string;
								
								ComAlart.SetInputText( check_string, true );
								// The notice guide uses its own fixed message, with no limit
								// argument, since the limit is counted without newlines.
								ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, 1277 );
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetEditTextRange();
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;

				//==============
				// 掲示板スレッド入力ダイアログ
				//==============
				case eParamType.Input_BbsThread:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								break;
							}
		
							string check_string = ComAlart.GetInputText();
							
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								
								ComNgWord.ChkNgWord( ref check_string );
								
								// Thread text is cut on its raw length, so each newline uses one
								// character of the limit.
								if( check_string.Length > param_limit_length )
								{
									check_string = check_string.Substring( 0, param_limit_length );
								}
								

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								result_oldstring = check_string;
								
								ComAlart.SetInputText( check_string, true );
								ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, 1276, param_limit_length.ToString() );
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetInputText();
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;
						
					//==============
					// ユーザーコメント入力ダイアログ
					//==============
				case eParamType.Input_UserComment:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								break;
							}

							string check_string = ComAlart.GetInputText();
							
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								
								ComNgWord.ChkNgWord( ref check_string );
								
								while( true )
								{
									// This uses the same newline-free counting as the notice
									// input. Line breaks in a user comment do not use up the
									// limit, but characters are still removed from the end of the
									// raw text.
									string remake_text = check_string.Replace( "\n", string.Empty );
									// For example, with a limit of 3, "a\nbcd" is 4 characters
									// without the newline. One pass drops the last character to
									// give "a\nbc", which counts 3, and the loop stops.
									if( remake_text.Length > param_limit_length )
									{
										check_string = check_string.Substring( 0, check_string.Length - 1 );
									}
									else
									{
										break;
									}
								}
								

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								result_oldstring = check_string;
								
								ComAlart.SetInputText( check_string, true );
								// The user-comment guide uses its own fixed message and takes no
								// limit argument.
								ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, 1278 );
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetEditTextRange();
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;
				
					//==============
					// 団検索入力ダイアログ
					//==============
				case eParamType.Input_SearchUnion:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								break;
							}
		
							string check_string = ComAlart.GetInputText();
							
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								ComNgWord.ChkNgWord( ref check_string );
								
								if( check_string.Length > param_limit_length )
								{
									check_string = check_string.Substring( 0, param_limit_length );
								}

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								result_oldstring = check_string;
								// The text is written back without any guide refresh, so the guide
								// label set in OPEN stays on screen.
								ComAlart.SetInputText( check_string, true );
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetInputText();
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;
				
				
					//==============
					// 人物の名前変更入力ダイアログ
					//==============
				case eParamType.Input_ChangeName:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ビジー中は次に行けません
							//==============
							if( BaseUICStaticFlag.IsBusy() == true )
							{
								break;
							}
		
							string check_string = ComAlart.GetInputText();
							
							if( check_string != result_oldstring ||
								ComAlart.ChkWindowDisp() == false
								)
							{
								// Names are checked with the CHECK_NAME search type while typing,
								// and again when OK is pressed.
								ComNgWord.ChkNgWord( ref check_string, ComNgWord.eSearchType.CHECK_NAME );
								
								if( check_string.Length > param_limit_length )
								{
									check_string = check_string.Substring( 0, param_limit_length );
								}

								//<TAB>文字を半角スペースに置き換え
								check_string = check_string.Replace( "\t", " " );
								
								//全角ひらがな等を半角、半角カナを全角などに変換
								check_string = check_string.Normalize();
				                // サロゲートペア文字かどうかのチェックを行う
				                check_string = ComNgWord.ChkSurrogate( check_string , ""  );
								
								result_oldstring = check_string;
								ComAlart.SetInputText( check_string, true );
								ComAlart.SetText( ComAlart.eText.INPUT_GUIDE, 1279, param_limit_length.ToString() );
								
								//未入力だとOKグレーアウト
								if( check_string.Length > 0 )
								{
									// The grey state follows the sanitised text each time the
									// field is rewritten. For example, an empty field greys OK,
									// and one character enables it again.
									ComAlart.SetButtonGrayOut( ComAlart.eButton.OK, false );
								}
								else
								{
									ComAlart.SetButtonGrayOut( ComAlart.eButton.OK, true );
								}
							}
					 		
					 		
							//OKかCLOSEボタンを押した
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE: //任意
								case ComAlart.eButton.CANCEL: //任意
								case ComAlart.eButton.CLOSE:
									result_string = string.Empty;
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
									
								case ComAlart.eButton.OK:
									//入力文字を見つけた
									result_string = ComAlart.GetInputText();
									// The name is checked again on OK and the result decides which
									// step runs. eResult.OK leads to step_ok, SPACE leads to
									// step_ng_space, and any other result leads to step_ng_nomal.
									// The dialog closes on every path, so the caller has to reopen
									// it to retry.
									ComNgWord.eResult ret_check = ComNgWord.ChkNgWord( ref result_string, ComNgWord.eSearchType.CHECK_NAME );
									if( ret_check == ComNgWord.eResult.OK )
									{
										result_step = step_ok;
									}
									else if( ret_check == ComNgWord.eResult.SPACE )
									{
										result_step = step_ng_space;
									}
									else
									{
										// Any check result other than OK or SPACE gives
										// step_ng_nomal. In every case result_string holds the
										// text as ChkNgWord left it.
										result_step = step_ng_nomal;
									}
									step = eStep.CLOSE;
									break;
								}
						 	}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_string = string.Empty;
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_string = string.Empty;
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;
					
					//==============
					// OK自動サイズ
					//==============
				case eParamType.Ok_AutoSize:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								// Any listed button ends this alert with step_ok, so the caller
								// cannot tell which one was pressed.
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE:
								case ComAlart.eButton.CANCEL:
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								// A close forced by an error-page request gives the same step_ok
								// outcome as a button press.
								ComAlart.SetWindowClose();
								result_step = step_ok;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;

					//==============
					// YesNo自動サイズ
					//==============
				case eParamType.YesNo_AutoSize:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								// DECIDE and OK both count as yes, and CANCEL and CLOSE both count
								// as no.
								case ComAlart.eButton.DECIDE:
								case ComAlart.eButton.OK:
									result_step = step_yes;
									step = eStep.CLOSE;
									break;

								case ComAlart.eButton.CANCEL:
								case ComAlart.eButton.CLOSE:
									result_step = step_no;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								// A close forced by an error-page request counts as no.
								ComAlart.SetWindowClose();
								result_step = step_no;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_no;
							step = eStep.CLOSE;
						}
					}
					break;
					//==============
					// YesNoCancel自動サイズ
					//==============
				case eParamType.YesNoCancel_AutoSize:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								// Here DECIDE, CANCEL and the OK/CLOSE pair each lead to a
								// separate outcome, whereas YesNo_AutoSize folds OK into yes.
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE:
									result_step = step_yes;
									step = eStep.CLOSE;
									break;

								case ComAlart.eButton.CANCEL:
									result_step = step_no;
									step = eStep.CLOSE;
									break;

								// In the YesNo-Cancel dialog, OK is grouped with CLOSE as cancel.
								// DECIDE is yes and CANCEL is no.
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_cancel;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_step = step_cancel;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_cancel;
							step = eStep.CLOSE;
						}
					}
					break;
					
					//==============
					// ショップ
					//==============
				case eParamType.Shop:
					{
						//==============
						// ショップを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//==============
							// ショップが閉じていたら終了します
							//==============
							if( ComUpdate.Instance.Shop.ChkShopOpen() == false )
							{
								// The shop is polled each call through ChkShopOpen. However it was
								// closed, the result is step_ok.
								result_step = step_ok;
								step = eStep.CLOSE;
								break;
							}
				
							//メンテに行ったかを調べます/////L
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
							}
						}
						//ショップを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
					
					//==============
					// 人物詳細
					//==============
				case eParamType.UserInfo:
					{
						//==============
						// コールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							// work_userinfo is created in OPEN and is only cleared on the same
							// frame that ACTION breaks to CLOSE. It is therefore never null at
							// this point while work_init is set.
							if( work_userinfo.InputType == ComDisp2DInfoUser.eInputType.EXIT )
							{
								// EXIT is cleared on the popup before SetFinish. The reference is
								// then dropped, so Action_GuiMain stops driving the popup from the
								// next frame.
								work_userinfo.InputType = ComDisp2DInfoUser.eInputType.NONE;
								work_userinfo.SetFinish();
								work_userinfo = null;
								result_step = step_ok;
								step = eStep.CLOSE;
								break;
							}
				
							//メンテに行ったかを調べます/////L
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
							}
							
							// When EXIT was not seen, ContMain runs here, after Action_GuiMain has
							// run ContGuiMain, provided the caller keeps that order each frame.
							if( work_userinfo != null )
							{
								work_userinfo.ContMain();
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
					
					//==============
					// 団紋登録ダイアログ
					//==============
				case eParamType.SelectEmblem:
					{
						//==============
						// コールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							// The selection popup exits the same way as the user-info popup; the
							// only difference is that the chosen emblem is read first.
							if( work_selectemblem.InputType == ComDisp2DSelectEmblem.eInputType.EXIT )
							{
								work_selectemblem.InputType = ComDisp2DSelectEmblem.eInputType.NONE;
								// The chosen emblem has to be read before SetFinish, because the
								// reference is cleared straight after. Once it is null,
								// GetResultUnionEmblemParam is the only way to reach the emblem.
								result_unionemblemparam = work_selectemblem.GetUnionEmblemParam();
								work_selectemblem.SetFinish();
								work_selectemblem = null;
								result_step = step_ok;
								step = eStep.CLOSE;
								break;
							}
				
							//メンテに行ったかを調べます/////L
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
							}
							
							if( work_selectemblem != null )
							{
								work_selectemblem.ContMain();
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
					//==============
					// 武器ＭＡＸポップアップ
					//==============
				case eParamType.WeaponMax:
					{
						//==============
						// コールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							if( work_weaponmax.InputType == ComDisp2DWeaponMax.eInputType.EXIT )
							{
								// InputType is reset before SetFinish and before the reference is
								// dropped, so the popup's EXIT is used only once.
								work_weaponmax.InputType = ComDisp2DWeaponMax.eInputType.NONE;
								work_weaponmax.SetFinish();
								work_weaponmax = null;
								if( param_weaponmaxdialogtype == WeaponMaxTool.DialogType.MoveSceneOrMaxup )
								{
									// In MoveSceneOrMaxup mode, the caller continues with step_ok
									// only if at least one weapon slot is free after the popup
									// closes. For example, with a max of 50 and 49 weapons held,
									// there is 1 free slot and the result is OK. With a full
									// inventory, the result is step_cancel.
									if( ComUser.OwnerWeaponMax - ComUser.OwnerWeaponNum >= 1 )
									{
										result_step = step_ok;
										step = eStep.CLOSE;
										break;
									}
									else
									{
										result_step = step_cancel;
										step = eStep.CLOSE;
										break;
									}
								}
								else
								{
									// In any mode other than MoveSceneOrMaxup, the popup ends with
									// step_ok and no slot check is made.
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
							}
				
							//メンテに行ったかを調べます/////L
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
							}
							
							if( work_weaponmax != null )
							{
								work_weaponmax.ContMain();
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
					//==============
					// トレードダイアログ
					//==============
				case eParamType.TradeDialog:
					{
						//==============
						// コールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							if( work_tradedialog.InputType == ComDisp2DTradeDialog.eInputType.EXIT )
							{
								work_tradedialog.InputType = ComDisp2DTradeDialog.eInputType.NONE;
								// The trade result is read before the popup is finished and
								// released. true leads to step_ok and false leads to step_cancel.
								bool result = work_tradedialog.GetResult();
								work_tradedialog.SetFinish();
								work_tradedialog = null;
								if( result == true )
								{
									result_step = step_ok;
									step = eStep.CLOSE;
								}
								else
								{
									result_step = step_cancel;
									step = eStep.CLOSE;
								}
								break;
							}
				
							//メンテに行ったかを調べます/////L
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
							}
							
							if( work_tradedialog != null )
							{
								work_tradedialog.ContMain();
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							// Without work_init, the trade dialog ends with step_ok, whereas a
							// popup exit with a false result gives step_cancel.
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
				
				case eParamType.ComAlart_MaterialEmpty:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								// DECIDE and CANCEL carry the custom textures set in OPEN and map
								// to yes and no.
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE:
									result_step = step_yes;
									step = eStep.CLOSE;
									break;
									
								case ComAlart.eButton.CANCEL:
									result_step = step_no;
									step = eStep.CLOSE;
									break;
									
								// OK and CLOSE lead to step_close, which is separate from the yes
								// and no steps of the two custom buttons.
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_close;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								// A close forced by an error-page request uses step_close, the
								// same outcome as OK or CLOSE.
								ComAlart.SetWindowClose();
								result_step = step_close;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_close;
							step = eStep.CLOSE;
						}
					}
					break;

				case eParamType.ComAlart_WithItemYesNo:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								// DECIDE is the only way to reach step_yes. Every other button,
								// and a forced close, gives step_no.
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE:
									result_step = step_yes;
									step = eStep.CLOSE;
									break;
										
								case ComAlart.eButton.CANCEL:
									result_step = step_no;
									step = eStep.CLOSE;
									break;
									
								// OK and CLOSE are treated as No here, so dismissing the item
								// prompt never counts as confirming it.
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_no;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_step = step_no;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_no;
							step = eStep.CLOSE;
						}
					}
					break;

				case eParamType.ComAlart_WithItemOk:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								// Any listed button ends the item notice with step_ok.
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE:
								case ComAlart.eButton.CANCEL:
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_step = step_ok;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
				
				case eParamType.ComAlart_WeaponMaxJump:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								// The mapping matches MaterialEmpty: DECIDE gives yes, CANCEL
								// gives no, and OK or CLOSE gives step_close.
								switch( ComAlart.GetInputButton() )
								{
								case ComAlart.eButton.DECIDE:
									result_step = step_yes;
									step = eStep.CLOSE;
									break;
							
								case ComAlart.eButton.CANCEL:
									result_step = step_no;
									step = eStep.CLOSE;
									break;
							
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_close;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								ComAlart.SetWindowClose();
								result_step = step_close;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_close;
							step = eStep.CLOSE;
						}
					}
					break;
					
					
				case eParamType.ComAlart_MagicStoneInfo:
					{
						//==============
						// アラートを開くコールで入っているので最初はスルーします
						//==============
						if( work_init == true )
						{
							//アラートウインドウが開いていないか？
							if( ComAlart.ChkWindowDisp() == false )
							{
								switch( ComAlart.GetInputButton() )
								{
								// Every button, including DECIDE and CANCEL through fall-through,
								// closes the summary with step_ok.
								case ComAlart.eButton.DECIDE:
							
								case ComAlart.eButton.CANCEL:
									
								case ComAlart.eButton.OK:
								case ComAlart.eButton.CLOSE:
									result_step = step_ok;
									step = eStep.CLOSE;
									break;
								}
							}
							else
							//アラートが勝手に閉じられました
							if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
							{
								// A close forced by an error-page request still ends the summary
								// with step_ok.
								ComAlart.SetWindowClose();
								result_step = step_ok;
								step = eStep.CLOSE;
							}
						}
						//アラートを開くコールの時まで戻します
						else
						{
							result_step = step_ok;
							step = eStep.CLOSE;
						}
					}
					break;
				}
			}
			// An ACTION call that moves to CLOSE does not run CLOSE straight away, so the caller's
			// step is updated on the next call to Action_Main.
			break;
	
		//==============
		// ダイアログを閉じるステップです
		//==============        
		case eStep.CLOSE:
			{
				//キーコントロールコントロールの名前を戻す
				if( work_keyboardcontrolname_flag == true )
				{
					// The control name is cleared only when an input dialog set it, so closing any
					// other type leaves a name set elsewhere untouched.
					UnityTool.KeyBoard_SetControlName( null );
				}
			
				//インターラプトの設定を戻す
				if( work_interruptwait_flag == true )
				{
					//インターラプトを戻す
					ComAlart.SetDispInterruptWait( false );
					// The flag is cleared once interrupt wait has been released. This keeps the
					// enable and release calls paired.
					work_interruptwait_flag = false;
				}
			
				//ステップに戻す次のステップを設定します
				a_step_req = result_step;
		
				//色を戻す
				ComUpdate.StaticGuiColor = Color.white;
				// The GUI colour and the common window layer are always reset on close, whether or
				// not this dialog type changed them.
				ComDisp2DMain.Window.SetComWindowLayer( Render2DManager.eLayer.CEN_TOP );
				
				//==============
				// スタートダイアログの準備用にパラメーターをセットアップします
				//==============
				StartDialog_Reset_Param( true ); //戻り値が残っているからtrue

				//アイドル
				step = eStep.NONE;
			}
			// CLOSE completes in a single call: it undoes the flagged global changes, writes
			// result_step into the caller's step and returns to NONE. The next StartDialog call is
			// accepted from then on, and the result getters stay valid until that call.
			break;
		}
	}
}
