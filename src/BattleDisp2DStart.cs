//戦闘画面 スタート
public class BattleDisp2DStart
{
	//メイン
	public BattleLayout		m_BattleLayout_NoticeMain;

	//メモ
	public BattleTextView	m_NoticeText_BattleTextView;
	/// <summary>
	/// Null when the QUEST messages lack the key "QuestNotice" + the 8-digit quest number + "_" +
	/// the lot id. For example, quest 123, lot 2 gives QuestNotice00000123_2.
	/// </summary>
	public string			m_NoticeText_String;

	//スワフ
	public BattleSwfView	m_Loading_BattleSwfView;
	public bool				m_Loading_Request;
	/// <summary>
	/// Step 0 to 3 of the loading state machine in Update. The request flag drives its transitions.
	/// </summary>
	public int				m_Loading_Step;

	//スワフ
	public BattleSwfView	m_Start_BattleSwfView;
	public bool				m_Start_Request;
	/// <summary>
	/// Step 0 to 3 of the start state machine. It leaves step 0 only while loading is at step 0 or
	/// 3.
	/// </summary>
	public int				m_Start_Step;

	/// <summary>
	/// Builds the notice layout, the notice text and the loading and start swf views, then hides
	/// the root. Afterwards, callers only toggle the root and set the request flags.
	/// </summary>
	public BattleDisp2DStart ()
	{
		//メイン
		m_BattleLayout_NoticeMain = new BattleLayout();

		//メモ
		if (ComMessage.IsExistText(	ComMessage.eMesData.QUEST,
				"QuestNotice" + ComBattle.QuestNo.ToString("d8") + "_" + ComBattle.QuestLotId.ToString()))
		{
			m_NoticeText_String =	ComMessage.GetText(	ComMessage.eMesData.QUEST,
					"QuestNotice" + ComBattle.QuestNo.ToString("d8") + "_" + ComBattle.QuestLotId.ToString());
		}
		else
		{
			m_NoticeText_String = null;
		}

		//メイン
		TextureChain texChain2 = TextureChain.CreateTextureChain(	ResourceManager.Instance.Load("Layout/tex/win_alart_pack"));
		string TexUvFilename2 = "Layout/tex/win_alart_pack_uvlist";
		// The off layout is the main layout. The on and off sub-layouts are added next for
		// Animation_On.
		m_BattleLayout_NoticeMain.Init_WithCache(	Render2DManager.eLayer.CENTER, "Layout/layout/battle/battle_notice_off_layout", texChain2, TexUvFilename2);

		m_BattleLayout_NoticeMain.InitSubLayout_OnOff_WithCache(	"Layout/layout/battle/battle_notice_on_layout", "Layout/layout/battle/battle_notice_off_layout");

		SpriteAnimeManager sanmMgr = new SpriteAnimeManager();
		sanmMgr.InitSwf(	typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList,
				1);
		m_BattleLayout_NoticeMain.SettingSwf(sanmMgr);

		//メモ
		{
			m_NoticeText_BattleTextView = m_BattleLayout_NoticeMain.CreateTextView(	null, "tx_battle_notice");
			// With no notice message, the text view is hidden and emptied.
			if (m_NoticeText_String != null)
			{
				m_NoticeText_BattleTextView.SetDisp(true);
				m_NoticeText_BattleTextView.SetText(m_NoticeText_String);
			}
			else
			{
				m_NoticeText_BattleTextView.SetDisp(false);
				m_NoticeText_BattleTextView.SetText(string.Empty);
			}
		}

		//スワフ
		{
			string ViewId;

			ViewId = "battle_loading";
			m_Loading_BattleSwfView = m_BattleLayout_NoticeMain.CreateSwfView(null, ViewId);
			m_Loading_BattleSwfView.SetDisp(false);

			m_Loading_Request = false;
			m_Loading_Step = 0;
			
			//同一のレイアウトで使いまわすSWFアニメーション毎設定
			{
				short start_frame;
				short end_frame;

				//indexの設定（外部から使うときはこれ呼ぶだけ）
				start_frame = 0;
				end_frame = 3;
				// Index 0 plays frames 0 to 3 as the intro, the loop repeats 2 to 3, and index 1
				// plays 4 to 5 as the outro. Update plays them in that order.
				m_Loading_BattleSwfView.SetIndexLabel(0, start_frame, end_frame );

				//ループの設定
				start_frame = 2;
				end_frame = 3;
				m_Loading_BattleSwfView.SetLoopLabel(start_frame, end_frame );

				//indexの設定（外部から使うときはこれ呼ぶだけ）
				start_frame = 4;
				end_frame = 5;
				m_Loading_BattleSwfView.SetIndexLabel(1, start_frame, end_frame );
			}

			//----
			string ViewId2;
			string ViewId3;

			ViewId2 = "battle_start";
			ViewId3 = "battle_start_pc";
			m_Start_BattleSwfView = m_BattleLayout_NoticeMain.CreateSwfView(null, ViewId2);
			// Both start variants are created and configured. The phone check below keeps one in
			// m_Start_BattleSwfView.
			BattleSwfView pc_BattleSwfView = m_BattleLayout_NoticeMain.CreateSwfView(null, ViewId3);


			m_Start_BattleSwfView.SetDisp(false);
			pc_BattleSwfView.SetDisp(false);

			m_Start_Request = false;
			m_Start_Step = 0;
			
			//同一のレイアウトで使いまわすSWFアニメーション毎設定
			{
				short start_frame;
				short end_frame;

				//indexの設定（外部から使うときはこれ呼ぶだけ）
				start_frame = 0;
				end_frame = 1;
				m_Start_BattleSwfView.SetIndexLabel(0, start_frame, end_frame );

				//ループの設定
				start_frame = 2;
				end_frame = 3;
				m_Start_BattleSwfView.SetLoopLabel(start_frame, end_frame );

				//indexの設定（外部から使うときはこれ呼ぶだけ）
				start_frame = 4;
				end_frame = 5;
				m_Start_BattleSwfView.SetIndexLabel(1, start_frame, end_frame );


				//indexの設定（外部から使うときはこれ呼ぶだけ）
				start_frame = 0;
				end_frame = 1;
				pc_BattleSwfView.SetIndexLabel(0, start_frame, end_frame );

				//ループの設定
				start_frame = 2;
				end_frame = 3;
				pc_BattleSwfView.SetLoopLabel( start_frame, end_frame );

				//indexの設定（外部から使うときはこれ呼ぶだけ）
				start_frame = 4;
				end_frame = 5;
				pc_BattleSwfView.SetIndexLabel(1, start_frame, end_frame );
			}

			{
				// On non-phone platforms, the PC view replaces the start view. Update then drives
				// only the PC view.
				if(AppEnv.ChkPhone()) //専用かどうか
				{
					//専用
				}
				else
				{
					//PC用
					m_Start_BattleSwfView = pc_BattleSwfView;
				}
			}


		}
		
		
		//出力スプライトはルートだけ切り替えられればいいので
		m_BattleLayout_NoticeMain.SetDisp(false);
	}

	/* ルート表示切替 */
	public void	SetDisp_Root(bool a_flag)
	{
		// Only the root is toggled; the child views keep their own visibility.
		m_BattleLayout_NoticeMain.SetDisp(a_flag);

		// The on-animation runs only when a notice text exists.
		if(a_flag && m_NoticeText_String != null)
		{
			m_BattleLayout_NoticeMain.Animation_On(0.1f);
		}
	}

	/* ローディング表示要求 */
	public void	SetDisp_Loading(bool a_flag)
	{
		// Update reads this flag. Clearing it while at step 2 starts the outro.
		m_Loading_Request = a_flag;
	}

	/* スタート表示要求 */
	public void	SetDisp_Start(bool a_flag)
	{
		m_Start_Request = a_flag;
	}

	/* 再生中チェック */
	public bool SetDisp_IsBusy()
	{
		// Busy while either request is set or either state machine is past step 0. Clearing a
		// request therefore keeps it busy until the outro finishes.
		if(m_Loading_Step == 0 && m_Start_Step == 0
				&& ! m_Loading_Request && ! m_Start_Request)
		{
			return false;
		}
		return true;
	}

	/* 破棄 */
	public void Destroy()
	{
		
		//メイン
		if(m_BattleLayout_NoticeMain != null)
		{
			// Nulling the layout makes Update skip drawing afterwards.
			m_BattleLayout_NoticeMain.Destroy();
			m_BattleLayout_NoticeMain = null;
		}
	}


	/* 更新 */
	public void Update()
	{
		//スワフ
		{
			// Step 0 waits for the request and plays the intro. Step 1 starts the loop when the
			// intro ends. Step 2 plays the outro once the request clears. Step 3 hides the view
			// and returns to 0.
			switch(m_Loading_Step)
			{
			case 0:
					if(m_Loading_Request)
					{
						m_Loading_BattleSwfView.SetDisp(true);
						m_Loading_BattleSwfView.Play_Index(0);
						m_Loading_Step++;
					}
					break;
			case 1:
					if(! m_Loading_BattleSwfView.IsPlay())
					{
						m_Loading_BattleSwfView.Play_Loop();
						m_Loading_Step++;
					}
					break;
			case 2:
					if(! m_Loading_Request)
					{
						m_Loading_BattleSwfView.Play_Index(1);
						m_Loading_Step++;
					}
					break;
			case 3:
					//再生終了
					if(! m_Loading_BattleSwfView.IsPlay())
					{
						m_Loading_BattleSwfView.SetDisp(false);
						m_Loading_Step = 0;
					}
					break;
			}

			switch(m_Start_Step)
			{
			case 0:
					if(m_Start_Request)
					{
						// The start intro waits until loading is idle or already in its outro.
						if(	m_Loading_Step == 0
								|| m_Loading_Step == 3)
						{
							m_Start_BattleSwfView.SetDisp(true);
							m_Start_BattleSwfView.Play_Index(0);
							m_Start_Step++;
						}
					}
					break;
			case 1:
					if(! m_Start_BattleSwfView.IsPlay())
					{
						m_Start_BattleSwfView.Play_Loop();
						m_Start_Step++;
					}
					break;
			case 2:
					if(! m_Start_Request)
					{
						m_Start_BattleSwfView.Play_Index(1);
						m_Start_Step++;
					}
					break;
			case 3:
					//再生終了
					if(! m_Start_BattleSwfView.IsPlay())
					{
						m_Start_BattleSwfView.SetDisp(false);
						m_Start_Step = 0;
					}
					break;
			}
		}
		
		//メイン
		if(m_BattleLayout_NoticeMain != null)
		{
			// The layout is updated, animated and drawn every frame, even when the root is hidden.
			m_BattleLayout_NoticeMain.Update();

			m_BattleLayout_NoticeMain.AnimationUpdate();
			m_BattleLayout_NoticeMain.Draw();
		}
	}
}
