/*
 * Wraps one EditTextView2 found by the same start-view/support-id lookup as LayoutAbsolute, but
 * only when an own id is given, and forces the view into GUI draw mode with black text and empty
 * content. SetOneLineMode and SetMultiLineMode record the mode and a character limit, and
 * ConvertText later applies them when it cleans the current text (NG-word check, carriage returns,
 * surrogates, text after a null character). ConvertText and SetText(…, true) also update
 * m_OldText, the baseline that IsChange compares the live text against. Registration with
 * LayoutItemCollector works as in the other layout items.
 */
using nsComDisp2DScreen;

public class LayoutEditTextView : ILayoutItem
{
	private LayoutScreen m_LayoutScreen;

	private string m_UnitId;

	private AbsoluteView2 m_ParentAbsoluteLayout;

	private EditTextView2 m_EditTextView;

	//------------------------------------
	//	追加メンバー
	//------------------------------------
	private string m_OldText = string.Empty;

	private float m_DragLimit;

	/// <summary>
	/// Chooses which branch of ConvertText applies the limit.
	/// </summary>
	private bool m_OneLineMode = true;	//!< %局ａページは１行のみなどの処理 @date 2012/10/09

	/// <summary>
	/// In one-line mode this is the maximum total character count; in multi-line mode it is the
	/// maximum count of characters other than "\n". GetLimitLength reports negative values as 0.
	/// </summary>
	private int m_Limit = 5;					//!< %局ａページなどの頭にページという表示の分を追加したのでLayoutEditTextViewで引けるように @date 2012/10/09

	private string m_CollectorName;

	/**
	 * @brief コンストラクタ
	 * @param[in] a_layout_screen   レイアウト画面クラスのポインタ
	 * @param[in] a_support_id      AbsoluteのID文字列。 "root"のときはルートAbsolute
	 * @param[in] a_id              AbsoluteのID文字列。省略したときは、サポートのアブソルートビューを指す
	 * @param[in] a_enable          初期表示状態
	 */
	public LayoutEditTextView(	LayoutScreen a_layout_screen ,string a_unit_id,
								LayoutAbsolute a_layoutabsolute,
								string a_support_id,
								string a_id,
								bool   a_enable
	) : base()
	{
		//公開できる情報の取得でアブソルートをゲットする
		m_LayoutScreen					= a_layout_screen;
		m_UnitId						= null;
		m_ParentAbsoluteLayout			= null;
		m_EditTextView					= null;

		//------------------------------------
		//	追加メンバー
		//------------------------------------
		m_OldText						= string.Empty;

		m_DragLimit = 100.0f;

		m_OneLineMode = true;

		m_Limit = 5;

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
						{}
					}

					//自分の取得
					if( a_id != null )
					{
						// With a null a_id no view is looked up and the item stays empty; unlike
						// LayoutAbsolute, it does not fall back to the support view.
						if( support_absolute != null )
						{
							m_EditTextView = support_absolute.FindViewFromId( a_id , true ) as EditTextView2;
						}
						if( m_EditTextView != null )
						{
							m_ParentAbsoluteLayout	= m_EditTextView.Parent as AbsoluteView2;
							m_EditTextView.SetDisp( a_enable );

							// The text is cleared to match m_OldText, so IsChange starts out
							// false.
							m_EditTextView.TextData			= string.Empty;
							m_EditTextView.GuiTextField		= false;
							m_EditTextView.DrawMode			= ViewBase2.eDrawMode.GUI;
							m_EditTextView.GuiColorFlag		= true;
							m_EditTextView.GuiColorValue	= UnityEngine.Color.black;
						}
						else
						{}
					}
				}
			}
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
	 * @brief テキスト変更しているかチェック
	 */
	public bool IsChange()
	{
		if( m_EditTextView != null )
		{
			// Any edit made since the last ConvertText or SetText(…, true) makes this true,
			// including an edit that was later undone by typing only if the text still differs.
			if ( m_OldText != m_EditTextView.TextData )
			{
				return true;
			}
		}

		return false;
	}

	/**
	 * @brief タッチダウンのリアクション
	 */
	public bool TouchDownCheck( MyTouchInfo a_touchinfo , int a_long_frame )
	{
		//------------------------------
		//	当たり判定
		//------------------------------
		if( ( m_EditTextView != null ) &&
			( m_EditTextView.IsDisp() == true ) &&
			( a_touchinfo != null ) &&
			( m_EditTextView.IsHitCheck( a_touchinfo.x, a_touchinfo.y ) == true )
		){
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
	 * @brief 入力制限（１行の時はＥｎｔｅｒを入力させない　と　文字の長さで強制カット）
	 */
	public void SetOneLineMode( int a_limit )
	{
		// The mode and limit are recorded even when no view was found, so ConvertText and
		// GetLimitLength still follow them.
		m_OneLineMode = true;

		m_Limit = a_limit;

		if( m_EditTextView != null )
		{
			// 行制限を行う
			m_EditTextView.LineMax = 1;

			// 長ければ強制カット
			if ( a_limit >= 0 )
			{
				// The view's own cap is kept looser than m_Limit, and the exact cut happens in
				// ConvertText; for example, a_limit 20 gives TextLength 121, and ConvertText then
				// trims the text to 20 characters.
				m_EditTextView.TextLength = a_limit+1 + 100;
			}
			else
			{
				// A negative limit sets -1 in the view and ConvertText then applies no length cut.
				m_EditTextView.TextLength = -1;
			}


		}
	}

	/**
	 * @brief 入力制限（Ｅｎｔｅｒを抜いた時の文字数で制限）
	 */
	public void SetMultiLineMode( int a_limit_noenter , int a_limit )
	{
		// Multi-line mode limits the count of characters other than newlines to a_limit_noenter,
		// while a_limit only loosens the view's cap; for example, a_limit 60 gives TextLength 160.
		m_OneLineMode = false;

		m_Limit = a_limit_noenter;

		m_EditTextView.LineMax = -1;

		// 長ければ強制カット
		if ( a_limit >= 0 )
		{
			m_EditTextView.TextLength = a_limit+100;
		}
		else
		{
			m_EditTextView.TextLength = -1;
		}
	}

	/**
	 * @brief 全角半角込み込みでセルサイズにあったサイズに自動でカットする機能を有効にする
	 */
	public void SetTexRangeFix( bool a_flag )
	{
		// Word wrap and range fitting are always switched together.
		m_EditTextView.WordWrap			= a_flag;
		m_EditTextView.TextRangeFix		= a_flag;
	}

	/**
	 * @brief テキスト加工
	 */
	public void ConvertText( bool a_ngcheck = true )
	{
		if( m_EditTextView != null )
		{
			// 不正な文字チェック
			string curText = m_EditTextView.TextData;
			if ( a_ngcheck )
			{
				// ChkNgWord may rewrite curText in place through the ref parameter.
				ComNgWord.ChkNgWord( ref curText , ComNgWord.eSearchType.ALL );
			}

			// 改行を抜く
			string st_text = curText.Replace( "\r" , string.Empty );

			// サロゲート修正
			st_text = ComNgWord.ChkSurrogate( st_text , string.Empty );


			//------------------------
			//	ヌル文字以降は切り捨てる
			//------------------------
			string[] sp_text = st_text.Split( '\0' );
			if ( sp_text != null )
			{
			 	if ( sp_text.Length > 0 )
				{
					if ( sp_text[0].Length > 0 )
					{
						st_text = sp_text[0];
					}
					else
					{
						st_text = string.Empty;
					}
				}
				else
				{
					st_text = string.Empty;
				}
			}
			else
			{
				st_text = string.Empty;
			}

			//------------------------
			//	一行モードの場合はＥｎｔｅｒをはずして長さで補正
			//	@date	2012/10/09
			//------------------------
			if ( m_OneLineMode == true )
			{
				// Every "\n" is removed, then the text is cut to m_Limit; for example, with limit
				// 5, "abc\ndefg" becomes "abcdefg" and then "abcde". A negative limit means no
				// cut.
				st_text = st_text.Replace( "\n" , string.Empty );
				if ( m_Limit >= 0 && st_text.Length > m_Limit )
				{
					st_text = st_text.Substring(0,m_Limit);
				}
				// Each branch writes the result back and sets m_OldText to it, so IsChange is
				// false right after a conversion.
				m_EditTextView.TextData	= st_text;
				m_OldText				= st_text;	//テキスト変更しているかチェック用
			}
			else
			{
				//------------------------
				//	マルチラインの場合の文字制限
				//	@date	2012/10/09
				//------------------------
				if ( m_Limit > 0 )
				{
					// ノーエンターの増えない文字数で制限する

					while( true )
					{
						// One character is dropped from the end on each pass, but only non-newline
						// characters count toward the limit. With limit 3, "ab\ncd" gives tmp
						// "abcd" (4 characters), so it becomes "ab\nc"; then tmp is "abc" (3
						// characters) and the loop stops.
						string tmp = st_text.Replace( "\n" , string.Empty );
						if ( tmp.Length > m_Limit )
						{
							// 後ろから一文字詰める
							st_text = st_text.Substring(0,st_text.Length-1);
						}
						else
						{
							break;
						}
					}

					m_EditTextView.TextData = st_text;
					m_OldText				= st_text;	//テキスト変更しているかチェック用
				}
				else
				{
					m_EditTextView.TextData = st_text;
					m_OldText				= st_text;	//テキスト変更しているかチェック用
				}
			}
		}
	}

	/**
	 * @brief テキスト設定
	 */
	public void SetText( string a_text , bool a_with_oldtext = false )
	{
		if( m_EditTextView != null )
		{
			if( a_text != null )
			{
				// A null text is stored as an empty string, both in the view and in the baseline
				// below.
				m_EditTextView.TextData = a_text;
			}
			else
			{
				m_EditTextView.TextData = string.Empty;
			}
		}

		// The baseline changes only when a_with_oldtext is true; with the default false, setting a
		// different text makes IsChange return true. The baseline is updated even when no view
		// exists.
		if( a_with_oldtext == true )
		{
			if( a_text != null )
			{
				m_OldText = a_text;
			}
			else
			{
				m_OldText = string.Empty;
			}
		}
	}

	/**
	 * @brief テキスト取得
	 */
	public string GetText()
	{
		if( m_EditTextView != null )
		{
			return m_EditTextView.TextData;
		}
		return string.Empty;
	}

	//@date	半角空白文字の右よせ揃えが出きないため実装::ワードラップに任せると無駄な前改行も出てくるのでその修正
	public string CalcWrapText( string a_string )
	{
		if( m_EditTextView != null )
		{
			return m_EditTextView.CalcWrapText( a_string );
		}
		return string.Empty;
	}

	/**
	 * @brief テキストの文字数を取得
	 */
	public long GetTextLength()
	{
		if( m_EditTextView != null )
		{
			return m_EditTextView.TextData.Length;
		}

		return 0;
	}

	/**
	 * @brief テキスト制限文字数を取得
	 */
	public int GetLimitLength()
	{
		// A negative limit, as set through SetOneLineMode, is reported as 0.
		if( m_Limit >= 0 )
		{
			return m_Limit;
		}
		return 0;
	}
	/**
	 * @brief 表示ステータス設定
	 */
	public void SetEnable(bool a_flag)
	{
		if( m_EditTextView != null )
		{
			m_EditTextView.SetDisp( a_flag );
		}
	}

	/**
	 * @brief 描画座標を取得
	 */
	public void GetDrawPos( out float a_x , out float a_y )
	{
		if( m_EditTextView != null )
		{
			a_x = m_EditTextView.MaskMtxPosX;
			a_y = m_EditTextView.MaskMtxPosY;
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
		if( m_EditTextView != null )
		{
			a_w = m_EditTextView.DrawRect.width;
			a_h = m_EditTextView.DrawRect.height;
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
		if( m_EditTextView != null )
		{
			a_x = m_EditTextView.BaseX;
			a_y = m_EditTextView.BaseY;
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
		if( m_EditTextView != null )
		{
			m_EditTextView.BaseX = a_x;
			m_EditTextView.BaseY = a_y;
		}
	}
}
