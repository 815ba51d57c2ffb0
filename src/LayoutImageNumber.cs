/*
 * Shows a number as a row of image views, one per id, where index 0 holds the ones digit.
 * SetNumber clamps the value to the largest number the row can show, sets each view's UV texture
 * to its digit, and hides the higher-place views once the remaining value reaches zero, except the
 * ones view. The stored m_Value lets SetEnable(true) redraw the number, while SetEnable(false)
 * hides every view.
 */
using nsComDisp2DScreen;

public class LayoutImageNumber : ILayoutItem
{
	private LayoutScreen m_LayoutScreen;

	private string m_UnitId;

	private string m_HashCode;

	//画像セット
	private LayoutUvTextureData m_LayoutUvTextureData;

	//画像数字レイアウトの領域（最大値を決める）
	private LayoutImageView[] m_LayoutImageView;

	//今の値
	private long m_Value;

	private string m_CollectorName;

	/**
	 * @brief コンストラクタ
	 * @param[in] a_layout_screen   レイアウト画面クラスのポインタ
	 * @param[in] a_support_id      AbsoluteのID文字列。 "root"のときはルートAbsolute
	 * @param[in] a_id              AbsoluteのID文字列。省略したときは、サポートのアブソルートビューを指す
	 * @param[in] a_enable          初期表示状態
	 */
	public LayoutImageNumber( LayoutScreen a_layout_screen ,string a_unit_id,LayoutAbsolute a_layoutabsolute , string a_support_id , string[] a_id , LayoutUvTextureData a_uvtexturedata , bool a_enable )
	{
		//公開できる情報の取得でアブソルートをゲットする
		m_LayoutScreen					= a_layout_screen;
		m_UnitId						= null;
		m_HashCode						= null;

		m_LayoutUvTextureData			= a_uvtexturedata;
		m_LayoutImageView				= null;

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

				//確保
				m_LayoutImageView = new LayoutImageView[ a_id.Length ];
				for( int count = 0 ; count < m_LayoutImageView.Length ; count++ )
				{
					m_LayoutImageView[ count ] = m_LayoutScreen.CreateLayoutImageView( a_unit_id , a_layoutabsolute , a_support_id , a_id[ count ] , a_enable );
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
			LayoutItemCollector item_collector = m_LayoutScreen.GetLayoutItemCollector();
			if( item_collector != null )
			{
				m_CollectorName = a_collector_name;
				item_collector.Reg_LayoutItem( m_CollectorName , this );
			}
		}
	}

	//=========================================================
	/**
	 * @brief 値を設定
	 */
	public void SetNumber( long a_number )
	{
		if ( m_LayoutScreen != null )
		{
			//----------------------------------------
			//	上限チェック
			//----------------------------------------
			long setValue = a_number;
			// Builds 10^n - 1 for n views; for example, 3 views give 999, so 1234 is shown as 999.
			// The >= 0 test below skips clamping when the product has wrapped to a negative value.
			long chkdigit = 1;
			for( int count = 0 ; count < m_LayoutImageView.Length ; count++ )
			{
				chkdigit *= 10;
			}
			chkdigit -= 1;

			//範囲非範囲チェック
			if( chkdigit >= 0 )
			{
				if( setValue > chkdigit )
				{
					setValue = chkdigit;
				}
			}

			//----------------------------------------
			//	最大値文を設定
			//----------------------------------------
			m_Value = setValue;

			//----------------------------------------
			//	矩形に当てはめ
			//----------------------------------------
			for( int count = 0 ; count < m_LayoutImageView.Length ; count++ )
			{
				// Takes the lowest digit, then drops it from the value. With 4 views and 405: view
				// 0 shows 5 (40 left), view 1 shows 0 (4 left), view 2 shows 4 (0 left), and view
				// 3 gets digit 0 but is hidden. A value of 0 shows only view 0, as "0".
				long reset = setValue % 10;//一の位を数字にする
				// The result of SetUvTexture is not used; each view is enabled or hidden based
				// only on the remaining value.
				if( m_LayoutImageView[ count ].SetUvTexture( m_LayoutUvTextureData , reset , false ) == true )
				{}

				//最大数の表示に合わせてイメージビューを表示する
				if( ( setValue > 0 ) || ( count == 0 ) )
				{
					setValue = ( setValue - reset ) / 10;
					m_LayoutImageView[ count ].SetEnable( true );
				}
				else
				{
					m_LayoutImageView[ count ].SetEnable( false );
				}
			}
		}
	}

	/**
	 * @brief スイッチ
	 */
	public void SetEnable( bool a_flag )
	{
		//ディゼーブルの場合、数値にかかわらずディゼーブルにする
		if( a_flag == false )
		{
			if( m_LayoutImageView != null )
			{
				for( int count = 0 ; count < m_LayoutImageView.Length ; count++ )
				{
					m_LayoutImageView[ count ].SetEnable( false );
				}
			}
		}
		else
		{
			// Re-enabling redraws the stored value, so leading views stay hidden instead of all
			// views being shown.
			SetNumber( m_Value );
		}
	}
}
