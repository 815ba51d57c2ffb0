/*
 * Wraps one ButtonView2 found by the shared start-view/support-id/own-id lookup and registers
 * EventCall as the unit's touch-up handler under a hash key. EventCall runs a chain of gates
 * before invoking the user callback; an inactive button plays a warning sound instead of running
 * the callback. SetColor works out the offset colour from gray-lock, an explicit colour string,
 * the active state and the Mode, then applies it to the button itself or to its parent absolute
 * view; in TabMode it also switches the registered event's display state. SetActive, SetMode and
 * both gray-lock setters all end by recomputing the colour from the stored state.
 */
using nsComDisp2DScreen;

public class LayoutImageButton : ILayoutItem {

	/**
	 * @brief モード
	 */
	public enum Mode {
		/// <summary>
		/// In SetColor, only NoParentAbsolute colours the button itself; the other modes colour the
		/// parent absolute view. When inactive, TabMode keeps the normal colour and changes the
		/// event display state instead.
		/// </summary>
		Nomal,				//!< ノーマル
		TabMode,			//!< タブ
		NoParentAbsolute,	//!< ボタン自体にアブソルートがついてる
	};

	//----------------------------------------
	//	メンバー
	//----------------------------------------
	private LayoutScreen m_LayoutScreen;

	private string m_UnitId;

	private AbsoluteView2 m_ParentAbsoluteLayout;

	private ButtonView2 m_ImageButton;

	/// <summary>
	/// Starts false, so a new button plays the warning sound in EventCall until SetActive(true) is
	/// called.
	/// </summary>
	private bool m_IsActive;
	/// <summary>
	/// When false, EventCall returns at once without any sound, and the push animation is turned
	/// off.
	/// </summary>
	private bool m_IsReaction;
	private Mode m_Mode;						//モード

	private BaseUIC.UICEventerCall m_EventCall;
	private CallBackSoundData m_SoundData;
	private CallBackSoundData m_SoundData_Warning;
	private float m_DragLimit;
	/// <summary>
	/// Last colour string given to SetColor or SetActive; SetMode and the gray-lock setters replay
	/// it.
	/// </summary>
	private string m_ColorString;
	/// <summary>
	/// Counts only callbacks run through EventCall; CallEventDirect does not add to it.
	/// </summary>
	private int m_PushCount;

	//グレーイング解除を独自で設計したロジックで使用したいときにつかう
	private bool m_GrayLockMode;

	//元となる状態がグレーから、彩色したい時に使う
	private bool m_NoGrayLockMode;

	/// <summary>
	/// Key of the button event registered with the unit; SetColor uses the same key with
	/// SetButtonEventDisp.
	/// </summary>
	private string	m_HashCode;		//!< @brief	インナーイメージビューとの関連付けイベント用のハッシュコード

	private string m_CollectorName;

	//==================================================
	/**
	 * @brief 総合警告SEを出力するかどうか下げる
	 * 追加説明
	 * ゴールドパック購入処理で鳴らしてはいけないので
	 * フラグを用意しました
	 * @date	2013/09/05
	 */
	public static bool s_WarningSe = true;

	/**
	 * @brief コンストラクタ
	 * @param[in] a_layout_screen   レイアウト画面クラスのポインタ
	 * @param[in] a_support_id      AbsoluteのID文字列。 "root"のときはルートAbsolute
	 * @param[in] a_id              AbsoluteのID文字列。
	 * @param[in] a_eventcall       イベントコール関数
	 * @param[in] a_sounddata       サウンドデータのポインタ
	 * @param[in] a_hash_sub        アニメルートとの関連付けハッシュ用の文字列
	 */
	public LayoutImageButton( LayoutScreen a_layout_screen , string a_unit_id , LayoutAbsolute a_layoutabsolute , string a_support_id , string a_id , bool a_enable , BaseUIC.UICEventerCall a_eventcall , CallBackSoundData a_sounddata , string a_hash_sub ) : base()
	{
		m_LayoutScreen					= a_layout_screen;
		m_UnitId						= null;
		m_ParentAbsoluteLayout			= null;
		m_ImageButton					= null;
		m_Mode							= Mode.Nomal;
		m_EventCall						= a_eventcall;
		m_SoundData						= a_sounddata;
		// Default warning sound; ChangeEvent can replace it, including with null to silence it.
		m_SoundData_Warning				= new CallBackSoundData( ComSound.eSeList.WARNING );
		m_IsActive						= false;
		m_IsReaction					= true;
		m_DragLimit						= 100.0f;
		m_ColorString					= null;
		m_PushCount						= 0;
		m_GrayLockMode					= false;
		m_NoGrayLockMode				= false;
		m_HashCode						= null;

		m_CollectorName = null;

		//=================================================================
		//		 get absolute layout
		//=================================================================
		if( m_LayoutScreen != null )
		{
			Disp2DScreen2 st_screen = m_LayoutScreen.GetRawScreen();
			if( st_screen != null )
			{
				m_UnitId = a_unit_id;
				if( m_UnitId == null )
				{
					m_UnitId = "-1";
				}
				UnitLayout2 layout_unit = st_screen.GetUnit( m_UnitId , true );
				if( layout_unit != null )
				{
					AbsoluteView2 top_absolute = null;
					//まず、サポートするアブソルートがあるか確認
					if( a_layoutabsolute != null )
					{
						top_absolute = a_layoutabsolute.GetRawAbsolute();
					}

					//サポートしてなければルートをくっつけとく
					if( top_absolute == null )
					{
						top_absolute = layout_unit.layout.Root;
					}

					AbsoluteView2 support_absolute = null;

					//自分が所属するアブソルート
					if( a_support_id == null )
					{
						//サポートしない
						support_absolute = top_absolute;
					}
					else
					{
						support_absolute = top_absolute.FindViewFromId( a_support_id , true ) as AbsoluteView2;
						if( support_absolute == null )
						{
						}
					}

					//自分の取得
					if( a_id != null )
					{
						if( support_absolute != null )
						{
							m_ImageButton = support_absolute.FindViewFromId( a_id , true ) as ButtonView2;
						}
						if( m_ImageButton != null )
						{
							m_ParentAbsoluteLayout	= m_ImageButton.Parent as AbsoluteView2;

							m_ColorString = null;
							if( m_ParentAbsoluteLayout != null )
							{
								// The parent and the button both start with the normal colour,
								// element 0 of m_ButtonGrayOut.
								m_ParentAbsoluteLayout.OffsetColor		= ComDefineData.m_ButtonGrayOut[ 0 ];
							}

							m_ImageButton.SetDisp( a_enable );
							// The push animation stays off until SetActive or SetReaction turns it
							// on.
							m_ImageButton.ButtonPushAnimeFg		 = false;

							//@date 2013/10/12
							//ボタンのアニメーションフラグを立てるとパックデータとそうでないボタンで
							//前回の色残りが発生するので、ボタン自身のカラーも変更する
							m_ImageButton.OffsetColor				= ComDefineData.m_ButtonGrayOut[ 0 ];
						}
						else
						{
						}
					}
				}
			}
		}

		if( m_ImageButton != null )
		{
			// The key joins the button ID, the parent ID, a_hash_sub and this view's hash code
			// with ':', so two buttons with the same ids under different hash subs get separate
			// keys.
			m_HashCode = m_ImageButton.ID + ":" + m_ImageButton.Parent.ID + ":" + a_hash_sub + ":" + m_ImageButton.GetHashCode().ToString();
		}

		//イベントをアニメルートに登録
		if( ( m_LayoutScreen != null )&&
			( m_EventCall != null ) &&
			( m_ImageButton != null )
		){
			Disp2DScreen2 st_screen = m_LayoutScreen.GetRawScreen();
			if( st_screen != null )
			{
				// The event is registered only when a callback was supplied at construction;
				// ChangeEvent later swaps only the callback that EventCall invokes, not this
				// registration.
				st_screen.GetUnit( m_UnitId , true ).AddButtonEvent( m_HashCode , 0 , m_ImageButton , ViewBase2.eTouchState.TOUCH_UP , EventCall , UnitLayout2.eDISP.VISIBLE , UnitLayout2Define.ePresetSE.NONE , false );
			}
		}
		else
		{}
	}

	/**
	 * @brief ボタン押下時のイベント
	 */
	public void EventCall( Layout2TouchInfo info = null )
	{
		//リアクションしない設定
		if( m_IsReaction == false )
		{
			return;
		}

		//リトライダイアログ表示中
		if( AssetBundleData.RetryDialogFg == true )
		{
			return;
		}

		//ウィンドウ表示中
		if( ( ComAlart.ChkWindowDisp() == true ) || ( ComAlart.ChkWindowDispSub() == true ) )
		{
			return;
		}

		//========================================
		//	DragX2制限
		//========================================
		if( m_LayoutScreen != null )
		{
			if( m_LayoutScreen.CheckDragX2Value( m_DragLimit ) == false )
			{
				return;
			}
		}

		//非表示なら反応しない
		if( m_ImageButton != null )
		{
			if( m_ImageButton.IsDisp() == false )
			{
				return;
			}
		}

		//キーボード表示中
		if( UnityEngine.TouchScreenKeyboard.visible == true )
		{
			return;
		}

		VillageSoundMain sound_main = null;
		if( VillageDefine.VillageMain != null )
		{
			sound_main = VillageDefine.VillageMain.SoundMain;
		}

		//非アクティブなら警告音
		if( IsActive() == false )
		{
			// The warning sound plays only when the static flag allows it and a warning sound is
			// set.
			if( ( s_WarningSe == true ) && ( m_SoundData_Warning != null ) )
			{
				m_SoundData_Warning.Play( sound_main );
			}
			return;
		}

		//入力受付チェック
		if( ( m_LayoutScreen != null ) && ( m_LayoutScreen.IsInput() == false ) )
		{
			return;
		}

		if( m_EventCall != null )
		{
			// The count goes up before the callback runs, and the press sound plays after it.
			m_PushCount++;
			m_EventCall();
			if( m_SoundData != null )
			{
				m_SoundData.Play( sound_main );
			}
		}
	}

	/**
	 * @brief イベントを直接呼び出す
	 */
	public void CallEventDirect()
	{
		// Skips every gate in EventCall, and does not count the press or play a sound.
		if( m_EventCall != null )
		{
			m_EventCall();
		}
	}

	/**
	 * @brief 終了処理
	 */
	public void SetFinish()
	{
		if( ( m_CollectorName != null ) &&
			( m_LayoutScreen != null )
		){
			LayoutItemCollector item_collector = m_LayoutScreen.GetLayoutItemCollector();
			if( item_collector != null )
			{
				item_collector.UnReg_LayoutItem( m_CollectorName , this );
			}
		}
	}

	/**
	 * @brief 自分自身を、レイアウトアイテムコレクタに登録
	 */
	public void RegToLayoutItemCollector( string a_collector_name )
	{
		if( m_LayoutScreen != null )
		{
			LayoutItemCollector item_collector =  m_LayoutScreen.GetLayoutItemCollector();
			if( item_collector != null )
			{
				m_CollectorName = a_collector_name;
				item_collector.Reg_LayoutItem( m_CollectorName , this );
			}
		}
	}

	/**
	 * @brief 押した回数を取得
	 */
	public int GetPushCount()
	{
		return m_PushCount;
	}

	/**
	 * @brief イベント差し替え
	 * @param[in] a_eventcall       イベントコール関数
	 * @param[in] a_sounddata       サウンドデータのポインタ
	 */
	public void ChangeEvent( BaseUIC.UICEventerCall a_eventcall , CallBackSoundData a_sounddata , CallBackSoundData a_sounddata_warning )
	{
		// All three are replaced together; passing null for one of them turns off that callback or
		// sound.
		m_EventCall			= a_eventcall;
		m_SoundData			= a_sounddata;
		m_SoundData_Warning	= a_sounddata_warning;
	}

	/**
	 * @brief カーソルオーバーで動かないといけないコンポーネントで使う（ヒットチェックだけして判定してもらう）
	 */
	public bool				CursorOverCheck( MyTouchInfo a_touchinfo )
	{
		//------------------------------
		//	カーソルオーバー
		//------------------------------
		if( ( m_ImageButton != null ) &&
			( m_ImageButton.IsHitCheck( a_touchinfo.x, a_touchinfo.y) == true )
		){
			return true;
		}

		return false;
	}

	//------------------------------------------
	/*
	 * @brief 画面ドラッグによる制限値判定
	 */
	//------------------------------------------
	public bool CheckDragX2Value()
	{
		return m_LayoutScreen.CheckDragX2Value( m_DragLimit );
	}

	/**
	 * @brief ヒットチェック（制限値はなし）
	 */
	public bool IsHitCheck( MyTouchInfo a_touchinfo )
	{
		//------------------------------
		//	当たり判定
		//------------------------------
		if ( ( m_ImageButton != null ) &&
			( m_ImageButton.IsDisp() == true ) &&
			( a_touchinfo != null ) &&
			( m_ImageButton.IsHitCheck( a_touchinfo.x, a_touchinfo.y) == true )
		){
			return true;
		}

		return false;
	}

	//------------------------------------------
	/*
	 * @brief タッチダウンのリアクション
	 */
	//------------------------------------------
	public bool TouchDownCheck( MyTouchInfo a_touchinfo , int a_long_frame )
	{
		if( IsHitCheck( a_touchinfo ) == true )
		{
			//========================================
			//	DragX2制限
			//========================================
			if ( m_LayoutScreen != null )
			{
				if ( m_LayoutScreen.CheckDragX2Value( m_DragLimit ) == false )
				{
					return false;
				}
			}

			//------------------------------
			//	タッチ持続時間
			//------------------------------
			if ( a_long_frame > 0 )
			{
				int frame = GameInput.GetTouchFrame();
				if ( frame <= a_long_frame )
				{
					return false;
				}
			}

			//------------------------------
			//	リアクションOK
			//------------------------------
			return true;
		}

		return false;
	}


	/**
	 * @brief タッチダウンとドラッグの制限の設定
	 */
	public void SetDragLimit( float a_draglimit )
	{
		m_DragLimit = a_draglimit;
	}

	public void SetDragLimit_ScrollItem()
	{
		// A smaller drag threshold than the default 100, used by items inside scrolling lists.
		m_DragLimit = 50f;
	}

	public void SetMode( Mode a_mode )
	{
		//----------------------------------------
		//	モード切替
		//----------------------------------------
		m_Mode			= a_mode;
		//----------------------------------------
		//	カラー再設定
		//----------------------------------------
		SetColor( m_ColorString );
	}

	/**
	 * @brief グレーレート抑制モードに変更
	 */
	public void SetGrayLockMode( bool a_flag )
	{
		m_GrayLockMode = a_flag;
		// Reapplies the stored active state and colour string so the new lock takes effect on the
		// animation and the colour right away.
		SetActive( m_IsActive , m_ColorString );
	}

	/**
	 * @brief グレーをカットするモードに変更
	 */
	public void SetNoGrayLockMode( bool a_flag )
	{
		m_NoGrayLockMode = a_flag;
		SetActive( m_IsActive , m_ColorString );
	}


	//=========================================================
	/**
	 * @brief 表示ステータス
	 */
	public void SetEnable(bool a_flag)
	{
		if( m_ImageButton != null )
		{
			m_ImageButton.SetDisp( a_flag );
		}
	}
	/**
	 * @brief 描画座標を取得
	 */
	public void GetDrawPos( out float a_x , out float a_y )
	{
		if( m_ImageButton != null )
		{
			a_x = m_ImageButton.MaskMtxPosX;
			a_y = m_ImageButton.MaskMtxPosY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	/**
	 * @brief 親アブソルートの描画座標を取得
	 */
	public void GetParentDrawPos( out float a_x , out float a_y )
	{
		if( m_ParentAbsoluteLayout != null )
		{
			a_x = m_ParentAbsoluteLayout.MaskMtxPosX;
			a_y = m_ParentAbsoluteLayout.MaskMtxPosY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	/**
	 * @brief 描画領域を取得
	 */
	public void GetDrawWidth( out float a_w , out float a_h )
	{
		if( m_ImageButton != null )
		{
			a_w = m_ImageButton.DrawRect.width;
			a_h = m_ImageButton.DrawRect.height;
		}
		else
		{
			a_w = 0.0f;
			a_h = 0.0f;
		}
	}
	/**
	 * @brief オフセット座標を取得
	 */
	public void GetOffsetPos( out float a_x , out float a_y )
	{
		if( m_ImageButton != null )
		{
			a_x = m_ImageButton.BaseX;
			a_y = m_ImageButton.BaseY;
		}
		else
		{
			a_x = 0.0f;
			a_y = 0.0f;
		}
	}
	/**
	 * @brief オフセット座標を設定
	 */
	public void SetOffsetPos( float a_x , float a_y )
	{
		if( m_ImageButton != null )
		{
			m_ImageButton.BaseX = a_x;
			m_ImageButton.BaseY = a_y;
		}
	}

	public void Set_ParentAbsoluteEnable( bool a_flag )
	{
		if( m_ParentAbsoluteLayout != null )
		{
			m_ParentAbsoluteLayout.SetDisp( a_flag );
		}
	}

	//=========================================================
	/**
	 * @brief パラメータ
	 */
	public void SetTranceParentColorFlag( bool a_flag )
	{
		if( m_ImageButton != null )
		{
			m_ImageButton.TranceColorFlag = a_flag;
		}
	}

	/**
	 * @brief カラー設定（モードとアクディブ状態などで自動で切り替わる）
	 */
	public void SetColor( string a_color_string )
	{
		m_ColorString	= a_color_string;

		//----------------------------------------
		//	カラーを決める
		//----------------------------------------
		UnityEngine.Color col = ComDefineData.m_ButtonGrayOut[ 0 ];	//通常カラー

		//グレーがロックされているとき最優先
		if ( m_GrayLockMode == true )
		{
			col = new UnityEngine.Color( 0.5f , 0.5f , 0.5f , 1.0f );
		}
		//通常カラーカラーが指定されている場合は、アクディブ状態に関わらず色を強制変更する
		else if( m_ColorString == null )
		{
			//アクディブ状態で色を決定
			if( m_IsActive == true )
			{
				col = ComDefineData.m_ButtonGrayOut[ 0 ];
				if( m_Mode == Mode.TabMode )
				{
					//有効
					m_LayoutScreen.GetRawScreen().GetUnit( m_UnitId , true ).SetButtonEventDisp( m_HashCode , UnitLayout2.eDISP.VISIBLE );
				}
			}
			//非有効状態
			else
			{
				//モード識別
				if( m_Mode == Mode.NoParentAbsolute )
				{
					col = ComDefineData.m_ButtonGrayOut[ 1 ];
				}
				else if( m_Mode == Mode.Nomal )
				{
					col = ComDefineData.m_ButtonGrayOut[ 1 ];
				}
				else if( m_Mode == Mode.TabMode )
				{
					col = ComDefineData.m_ButtonGrayOut[ 0 ];
					//無効
					m_LayoutScreen.GetRawScreen().GetUnit( m_UnitId , true ).SetButtonEventDisp( m_HashCode , UnitLayout2.eDISP.ACTIVE );
				}
			}
		}
		else
		{
			// An explicit colour always sets the event display to VISIBLE, whatever the mode or
			// active state.
			m_LayoutScreen.GetRawScreen().GetUnit( m_UnitId , true ).SetButtonEventDisp( m_HashCode , UnitLayout2.eDISP.VISIBLE );
			col = m_LayoutScreen.GetColorFromString( m_ColorString );
		}

		// NoParentAbsolute colours the button view itself; every other mode colours the parent
		// absolute view.
		if( m_Mode == Mode.NoParentAbsolute )
		{
			if( m_ImageButton != null )
			{
				m_ImageButton.OffsetColor = col;
			}
		}
		else
		{
			if( m_ParentAbsoluteLayout != null )
			{
				m_ParentAbsoluteLayout.OffsetColor = col;
			}
		}
	}

	/**
	 * @brief ボタンのアニメ有効性設定
	 */
	public void SetReaction( bool a_flag )
	{
		m_IsReaction = a_flag;
		if( m_ImageButton != null )
		{
			// Unlike SetActive, this ignores the gray-lock modes and uses only the active and
			// reaction flags.
			m_ImageButton.ButtonPushAnimeFg = ( m_IsActive == true ) && ( m_IsReaction == true );
		}
	}

	/**
	 * @brief アクディブ状態
	 */
	public void SetActive( bool a_flag , string a_color_string = null )
	{
		m_IsActive		= a_flag;

		bool fAnimPlay = false;

		// Either lock mode keeps the push animation off, whatever the active flag says.
		if ( m_GrayLockMode == true )
		{
			fAnimPlay = false;
		}
		else if ( m_NoGrayLockMode == true )
		{
			fAnimPlay = false;
		}
		else
		{
			fAnimPlay = m_IsActive;
		}

		if( m_ImageButton != null )
		{
			m_ImageButton.ButtonPushAnimeFg = fAnimPlay == true && ( m_IsReaction == true );
		}

		SetColor( a_color_string );
	}

	/**
	 * @brief アクディブ状態
	 */
	public bool IsActive()
	{
		// Either lock mode makes the button count as inactive, so EventCall plays the warning
		// sound instead of running the callback.
		if ( m_GrayLockMode == true )
		{
			return false;
		}

		if ( m_NoGrayLockMode == true )
		{
			return false;
		}

		return m_IsActive;
	}

	/// <summary>
	/// Sets the parent's visibility, then the button's visibility, then the active state and
	/// colour, in that order.
	/// </summary>
	public void Set_Enable_ParentAbsoluteEnable_Active( bool a_enable_flag = true , bool a_parent_enable_flag = true , bool a_active_flag = true , string a_color_string = null )
	{
		if( m_ParentAbsoluteLayout != null )
		{
			m_ParentAbsoluteLayout.SetDisp( a_parent_enable_flag );
		}
		SetEnable( a_enable_flag );
		SetActive( a_active_flag , a_color_string );
	}

	public void Set_Enable_Active( bool a_enable_flag , bool a_active_flag , string a_color_string = null )
	{
		SetEnable( a_enable_flag );
		SetActive( a_active_flag , a_color_string );
	}

	public void Set_Enable_ParentAbsoluteEnable( bool a_enable_flag , bool a_parent_enable_flag )
	{
		if( m_ParentAbsoluteLayout != null )
		{
			m_ParentAbsoluteLayout.SetDisp( a_parent_enable_flag );
		}
		SetEnable( a_enable_flag );
	}
}
