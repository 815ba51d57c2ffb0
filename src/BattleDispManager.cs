/*
 * Keeps one visibility flag for each part of the battle screen and one callback per part, and
 * pushes the computed visibility to those callbacks from Update. Views register either a raw
 * RawDispCallBack or a ViewBase, which is wrapped in a BattleViewDisp so that its SetDisp becomes
 * the callback. Setters only store a flag and raise m_Change. The next Update then computes a
 * shared gate from the master switch, two hide countdowns and the scene's 2D-off flag, and calls
 * every registered callback with true or false. Update does nothing while m_Change is false, so
 * views hear about a state only after a setter, Set_All or a running countdown has marked it.
 */
using System.Collections.Generic;

public class BattleDispManager
{
	/// <summary>
	/// Receives the final visibility of one screen part: true to show, false to hide. Update calls
	/// it with false as well, so a view is hidden explicitly rather than left as it was.
	/// </summary>
	public delegate void RawDispCallBack(bool a_disp);

	//_____________________________________________________________________________________
	//	全体

	private List<BattleViewDisp> m_ViewDisp;
	/// <summary>
	/// Master switch that every element needs. It is public, so assigning it directly does not set
	/// m_Change, and views see the new value only after something else marks a change.
	/// </summary>
	public bool m_all = false;

	//_____________________________________________________________________________________
	//	キャラ情報パネル
	private RawDispCallBack[] callback_charapanel; //キャラ情報パネルのコールバック(１～５人用)
	/// <summary>
	/// Per-character "shown" flag, indexed 0 to 4 in step with callback_charapanel. A panel is
	/// shown only when this and the matching m_charapanel_exist entry are both true.
	/// </summary>
	private bool[] m_charapanel; //キャラ情報パネルの表示設定(１～５人分)
	private bool[] m_charapanel_exist; //キャラ情報パネルの常時表示設定(１～５人分)

	//_____________________________________________________________________________________
	//	操作パネル
	private RawDispCallBack callback_controlpanel; //操作パネルのコールバック

	/// <summary>
	/// Update clears this before pushing, and only the countdowns set it again inside Update.
	/// </summary>
	public bool m_Change = true; //状態に変化があれば、全員に再通知を行うように（一回起動すれば、初期状態は送られる）

	/// <summary>
	/// The constructor overwrites this initializer and the others below with false, so the initial
	/// values written on the fields never take effect.
	/// </summary>
	public bool m_controlpanel = true; //操作パネルの表示設定
	public bool m_controlpanel_exist = true; //操作パネルの常時表示設定

	//_____________________________________________________________________________________
	//	撃輪打ち
	private RawDispCallBack callback_geki; //撃輪打ちのコールバック
	private bool m_gekirin; //撃輪打ちの表示設定
	public bool m_gekirin_exist = true; //撃輪打ちの常時表示設定

	//_____________________________________________________________________________________
	//	ボムドラ
	private RawDispCallBack callback_costreturn; //返還のコールバック
	/// <summary>
	/// Unlike the other parts, cost return has no "exist" flag, so only this value and the shared
	/// gate decide it.
	/// </summary>
	private bool m_costreturn; //返還の表示設定
	public bool m_bombdora = true; //ボムドラの表示設定
	public bool m_bombdora_exist = true; //ボムドラの常時表示設定


	//_____________________________________________________________________________________
	//	ポーズ
	private RawDispCallBack callback_bombdora; //ボムドラのコールバック

	private RawDispCallBack callback_pause_on; //ポーズ(チェックボックスONの)のコールバック
	private RawDispCallBack callback_pause_exist; //ポーズのコールバック
	/// <summary>
	/// The "on" callbacks need both this flag and m_pause_exist, while the "exist" callback needs
	/// only m_pause_exist. The same pairing holds for autobattle and fastbattle.
	/// </summary>
	public bool m_pause_on = true; //ポーズ(チェックボックスONの)の表示設定
	public bool m_pause_exist = true; //ポーズの常時表示設定

	//_____________________________________________________________________________________
	//	オートプレイ
	private RawDispCallBack callback_autobattle_on; //オートプレイ(チェックボックスONの)のコールバック
	private RawDispCallBack callback_autobattle_exist; //オートプレイのコールバック
	public bool m_autobattle_on = true; //オートプレイ(チェックボックスONの)の表示設定
	public bool m_autobattle_exist = true; //オートプレイの常時表示設定
	//_____________________________________________________________________________________
	//	倍速
	private RawDispCallBack callback_fastbattle_on; //倍速(チェックボックスONの)のコールバック
	private RawDispCallBack callback_fastbattle_exist; //倍速のコールバック
	public bool m_fastbattle_on = true; //倍速(チェックボックスONの)の表示設定
	public bool m_fastbattle_exist = true; //倍速の常時表示設定
	//_____________________________________________________________________________________
	//	ミッション
	public int m_mustpaneloff; //隠す方向されたオフセットフレーム

	//_____________________________________________________________________________________
	//	バトル開始演出
	public int m_initpaneloff; //開始時に隠すオフセットフレーム

	//_____________________________________________________________________________________
	//	アイテムがドロップしました
	private RawDispCallBack[] callback_dropitem; //アイテムの名前絞りセットのコールバック
	/// <summary>
	/// Public, with four entries that line up index for index with callback_dropitem. Writing an
	/// entry directly does not raise m_Change.
	/// </summary>
	public bool[] m_dropitem;//アイテムの名前絞りセットの表示設定

	//_____________________________________________________________________________________
	//	戦闘時間
	private RawDispCallBack callback_timer; //戦闘時間のコールバック
	public bool m_timer; //戦闘時間

	//_____________________________________________________________________________________
	//	足された与ダメージ総合値
	private RawDispCallBack callback_totaldamage; //与ダメージ総合値のコールバック
	public bool m_totaldamage; //足された与ダメージ総合値

	//_____________________________________________________________________________________
	//	アチーブ報告開始演出
	private RawDispCallBack callback_achievebox; //アチーブ報告のコールバック
	public bool m_achievebox;

	//_____________________________________________________________________________________
	// HPバー
	private RawDispCallBack callback_hpbar; //HPバーのコールバック
	public bool m_hpbar;



	public BattleDispManager()
	{
		// Holds each BattleViewDisp made by the ViewBase overloads, so every wrapper stays
		// referenced for as long as this manager lives and not only through the delegate.
		m_ViewDisp = new List<BattleViewDisp>();

		// Five slots, each null until something registers for that index. Valid indices are 0 to
		// 4, and anything else throws IndexOutOfRangeException in the setters, getters and
		// registration methods.
		callback_charapanel = new RawDispCallBack[5];
		callback_controlpanel = null;
		callback_geki = null;
		callback_costreturn = null;
		callback_bombdora = null;
		callback_pause_on = null;
		callback_pause_exist = null;
		callback_autobattle_on = null;
		callback_autobattle_exist = null;
		callback_fastbattle_on = null;
		callback_fastbattle_exist = null;
		// Four drop-item slots, valid indices 0 to 3.
		callback_dropitem = new RawDispCallBack[4];
		callback_timer = null;
		callback_totaldamage = null;
		callback_achievebox = null;
		callback_hpbar = null;

		// Starting with a pending change makes the first Update push the all-hidden initial state
		// to whatever has registered by then.
		m_Change = true;
		m_charapanel = new bool[5];
		for( int i = 0; i < m_charapanel.Length; i++ )
		{
			m_charapanel[i] = false;
		}
		m_charapanel_exist = new bool[5];
		for( int i = 0; i < m_charapanel_exist.Length; i++ )
		{
			m_charapanel_exist[i] = false;
		}
		m_controlpanel = false;
		m_controlpanel_exist = false;
		m_gekirin = false;
		m_gekirin_exist = false;
		m_costreturn = false;
		m_bombdora = false;
		m_bombdora_exist = false;
		m_pause_on = false;
		m_pause_exist = false;
		m_autobattle_on = false;
		m_autobattle_exist = false;
		m_fastbattle_on = false;
		m_fastbattle_exist = false;
		m_mustpaneloff = 0;
		m_initpaneloff = 0;
		m_dropitem = new bool[4];
		for( int i = 0; i < m_dropitem.Length; i++ )
		{
			m_dropitem[i] = false;
		}
		m_timer = false;
		m_totaldamage = false;
		m_achievebox = false;
		m_hpbar = false;
	}


	//	コールバック設定


	//キャラ情報パネル
	public void SetCallBack_CharaPanel(RawDispCallBack a_callback, int a_index)
	{
		// += builds a multicast delegate, so registering the same callback twice makes Update call
		// it twice. Nothing here ever removes a callback.
		callback_charapanel[a_index] += a_callback;
	}

	/// <summary>
	/// Each call creates a new wrapper. Passing the same view twice therefore gives two wrappers,
	/// and both receive every update.
	/// </summary>
	public void SetCallBack_CharaPanel(ViewBase a_view, int a_index)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_CharaPanel(viewdisp.SetDisp, a_index);
	}

	//操作パネル
	public void SetCallBack_ControlPanel(RawDispCallBack a_callback)
	{
		callback_controlpanel += a_callback;
	}

	public void SetCallBack_ControlPanel(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_ControlPanel(viewdisp.SetDisp);
	}
	//撃輪打ち
	public void SetCallBack_Geki(RawDispCallBack a_callback)
	{
		callback_geki += a_callback;
	}

	public void SetCallBack_Geki(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_Geki(viewdisp.SetDisp);
	}
	//返還
	public void SetCallBack_CostReturn(RawDispCallBack a_callback)
	{
		callback_costreturn += a_callback;
	}

	/// <summary>
	/// This overload's name differs in capitalization from SetCallBack_CostReturn, so callers that
	/// pass a ViewBase must use this exact spelling.
	/// </summary>
	public void SetCallBAck_CostReturn(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_CostReturn(viewdisp.SetDisp);
	}

	//ボムドラ
	public void SetCallBack_BombDora(RawDispCallBack a_callback)
	{
		callback_bombdora += a_callback;
	}

	public void SetCallBack_BombDora(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_BombDora(viewdisp.SetDisp);
	}


	//ポーズ(ON)
	public void SetCallBack_Pause_On(RawDispCallBack a_callback)
	{
		callback_pause_on += a_callback;
	}

	public void SetCallBack_Pause_On(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_Pause_On(viewdisp.SetDisp);
	}

	//ポーズ
	public void SetCallBack_Pause_Exist(RawDispCallBack a_callback)
	{
		callback_pause_exist += a_callback;
	}

	public void SetCallBack_Pause_Exist(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_Pause_Exist(viewdisp.SetDisp);
	}

	//オートプレイ
	public void SetCallBack_AutoBattle_On(RawDispCallBack a_callback)
	{
		callback_autobattle_on += a_callback;
	}

	public void SetCallBack_AutoBattle_On(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_AutoBattle_On(viewdisp.SetDisp);
	}

	public void SetCallBack_AutoBattle_Exist(RawDispCallBack a_callback)
	{
		callback_autobattle_exist += a_callback;
	}

	public void SetCallBack_AutoBattle_Exist(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_AutoBattle_Exist(viewdisp.SetDisp);
	}


	//倍速
	public void SetCallBack_FastBattle_On(RawDispCallBack a_callback)
	{
		callback_fastbattle_on += a_callback;
	}

	public void SetCallBack_FastBattle_On(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_FastBattle_On(viewdisp.SetDisp);
	}

	public void SetCallBack_FastBattle_Exist(RawDispCallBack a_callback)
	{
		callback_fastbattle_exist += a_callback;
	}

	public void SetCallBack_FastBattle_Exist(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_FastBattle_Exist(viewdisp.SetDisp);
	}
	//アイテムドロップ
	public void SetCallBack_DropItem(RawDispCallBack a_callback, int a_index)
	{
		callback_dropitem[a_index] += a_callback;
	}

	public void SetCallBack_DropItem(ViewBase a_view, int a_index)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_DropItem(viewdisp.SetDisp, a_index);
	}

	//戦闘時間
	public void SetCallBack_Timer(RawDispCallBack a_callback)
	{
		callback_timer += a_callback;
	}

	public void SetCallBack_Timer(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_Timer(viewdisp.SetDisp);
	}

	//与ダメージ総合値
	public void SetCallBack_TotalDamage(RawDispCallBack a_callback)
	{
		callback_totaldamage += a_callback;
	}
	public void SetCallBack_TotalDamage(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_TotalDamage(viewdisp.SetDisp);
	}

	//アチーブ報告
	public void SetCallBack_AchieveBox(RawDispCallBack a_callback)
	{
		callback_achievebox += a_callback;
	}

	public void SetCallBack_AchieveBox(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_AchieveBox(viewdisp.SetDisp);
	}

	//HPバー
	public void SetCallBack_HpBar(RawDispCallBack a_callback)
	{
		callback_hpbar += a_callback;
	}

	public void SetCallBack_HpBar(ViewBase a_view)
	{
		BattleViewDisp viewdisp = new BattleViewDisp(a_view);
		m_ViewDisp.Add(viewdisp);
		this.SetCallBack_HpBar(viewdisp.SetDisp);
	}

	//_____________________________________________________________________________________
	//	情報設定

	//全体
	public bool Get_All()
	{
		return m_all;
	}
	/// <summary>
	/// Unlike the other setters, this one raises m_Change only on a real change, unless a_must
	/// forces it.
	/// </summary>
	public void Set_All( bool a_flag, bool a_must = false )
	{
		// For example, if m_all is already true, Set_All(true) leaves m_Change alone, while
		// Set_All(true, true) still marks a change so the next Update re-sends every state.
		if( m_all != a_flag || a_must )
		{
			m_all = a_flag;
			m_Change = true;
		}
	}
	//キャラ情報パネル
	public bool Get_CharaPanel(int a_index)
	{
		return m_charapanel[a_index];
	}
	
	/// <summary>
	/// This setter and all the ones that follow raise m_Change even when the value is unchanged,
	/// which costs one full re-push on the next Update.
	/// </summary>
	public void Set_CharaPanel(int a_index, bool a_flag)
	{
		m_charapanel[a_index] = a_flag;
		m_Change = true;
	}
	
	public bool Get_CharaPanel_Exist(int a_index)
	{
		return m_charapanel_exist[a_index];
	}

	public void Set_CharaPanel_Exist(int a_index, bool a_flag)
	{
		m_charapanel_exist[a_index] = a_flag;
		m_Change = true;
	}

	//操作パネル
	public bool Get_ControlPanel()
	{
		return m_controlpanel;
	}

	public void Set_ControlPanel(bool a_flag)
	{
		m_controlpanel = a_flag;
		m_Change = true;
	}

	public bool Get_ControlPanel_Exist()
	{
		return m_controlpanel_exist;
	}

	public void Set_ControlPanel_Exist(bool a_flag)
	{
		m_controlpanel_exist = a_flag;
		m_Change = true;
	}

	//撃輪打ち
	public bool Get_Gekirin()
	{
		return m_gekirin;
	}
	
	public void Set_Gekirin(bool a_flag)
	{
		m_gekirin = a_flag;
		m_Change = true;
	}

	public bool Get_Gekirin_Exist()
	{
		return m_gekirin_exist;
	}

	public void Set_Gekirin_Exist(bool a_flag)
	{
		m_gekirin_exist = a_flag;
		m_Change = true;
	}


	//返還
	public bool Get_CostReturn()
	{
		return m_costreturn;
	}

	public void Set_CostReturn(bool a_flag)
	{
		m_costreturn = a_flag;
		m_Change = true;
	}


	//ボムドラ
	public bool Get_BombDora()
	{
		return m_bombdora;
	}

	public void Set_BombDora(bool a_flag)
	{
		m_bombdora = a_flag;
		m_Change = true;
	}

	public bool Get_BombDora_Exist()
	{
		return m_bombdora_exist;
	}

	public void Set_BombDora_Exist(bool a_flag)
	{
		m_bombdora_exist = a_flag;
		m_Change = true;
	}

	//ポーズ(ON)
	public bool Get_Pause_On()
	{
		return m_pause_on;
	}

	public void Set_Pause_On(bool a_flag)
	{
		m_pause_on = a_flag;
		m_Change = true;
	}

	//ポーズ
	public bool Get_Pause_Exist()
	{
		return m_pause_exist;
	}

	public void Set_Pause_Exist(bool a_flag)
	{
		m_pause_exist = a_flag;
		m_Change = true;
	}

	//オートプレイ
	public bool Get_AutoBattle_On()
	{
		return m_autobattle_on;
	}

	public void Set_AutoBattle_On(bool a_flag)
	{
		m_autobattle_on = a_flag;
		m_Change = true;
	}

	public bool Get_AutoBattle_Exist()
	{
		return m_autobattle_exist;
	}

	public void Set_AutoBattle_Exist(bool a_flag)
	{
		m_autobattle_exist = a_flag;
		m_Change = true;
	}

	//倍速
	public bool Get_FastBattle_On()
	{
		return m_fastbattle_on;
	}

	public void Set_FastBattle_On(bool a_flag)
	{
		m_fastbattle_on = a_flag;
		m_Change = true;
	}

	public bool Get_FastBattle_Exist()
	{
		return m_fastbattle_exist;
	}

	public void Set_FastBattle_Exist(bool a_flag)
	{
		m_fastbattle_exist = a_flag;
		m_Change = true;
	}

	//ミッション
	public int Get_MustPanelOff()
	{
		return m_mustpaneloff;
	}
	
	/// <summary>
	/// A positive value hides every element through the countdown in Update. A value of 0 or less
	/// hides nothing but still triggers one push.
	/// </summary>
	public void Set_MustPanelOff(int a_value)
	{
		m_mustpaneloff = a_value;
		m_Change = true;
	}

	//開始
	public int Get_InitPanelOff()
	{
		return m_initpaneloff;
	}

	/// <summary>
	/// Traced: Set_InitPanelOff(3), then Update runs three times. The counter goes 3 to 2 (hidden),
	/// 2 to 1 (hidden), then 1 to 0, and that third Update already computes the gate as open.
	/// </summary>
	public void Set_InitPanelOff(int a_value)
	{
		m_initpaneloff = a_value;
		m_Change = true;
	}


	//アイテムドロップ
	public bool Get_DropItem(int a_index)
	{
		return m_dropitem[a_index];
	}

	public void Set_DropItem(int a_index, bool a_flag)
	{
		m_dropitem[a_index] = a_flag;
		m_Change = true;
	}

	//戦闘時間
	public bool Get_Timer()
	{
		return m_timer;
	}
	
	public void Set_Timer(bool a_flag)
	{
		m_timer = a_flag;
		m_Change = true;
	}

	//与ダメージ総合値
	public bool Get_TotalDamage()
	{
		return m_totaldamage;
	}
	
	public void Set_TotalDamage(bool a_flag)
	{
		m_totaldamage = a_flag;
		m_Change = true;
	}

	//アチーブ報告
	public bool Get_AchieveBox()
	{
		return m_achievebox;

	}
	public void Set_AchieveBox(bool a_flag)
	{
		m_achievebox = a_flag;
		m_Change = true;
	}



	//HPバー
	public bool Get_HpBar()
	{
		return m_hpbar;
	}

	public void Set_HpBar(bool a_flag)
	{
		m_hpbar = a_flag;
		m_Change = true;
	}


	//_____________________________________________________________________________________
	//	更新

	public void Update( BattleMain a_battlemain )
	{
		// All the work happens only when a change is pending, so calling this every frame is cheap
		// while nothing changes.
		if( m_Change )
		{
			// The flag is cleared first so that only the countdowns below can re-arm it during
			// this pass.
			m_Change = false;

			//カウントダウン処理
			if( m_mustpaneloff > 0 ) //ミッション表示隠蔽
			{
				// Each step of a hiding counter marks another change, so the count keeps stepping
				// down once per Update until it reaches 0.
				m_mustpaneloff--;
				m_Change = true;
			}
			// Both counters count down in the same Update. Elements stay hidden until the larger
			// counter has reached 0.
			if( m_initpaneloff > 0 ) //開始隠蔽
			{
				m_initpaneloff--;
				m_Change = true;
			}

			//_____________________________________________________________________________
			//	追加条件
			bool all_disp = true;
			// The counters are tested after decrementing, so a counter that has just gone from 1
			// to 0 no longer hides anything in this pass.
			if( m_mustpaneloff > 0 || m_initpaneloff > 0 )	//隠蔽フレームが残っている時
			{
				all_disp = false;
			}
			else if( !m_all ) //全体設定
			{
				all_disp = false;
			}
			else if( a_battlemain.Calc.DirScene.GetDispOff2DFlag() ) //映画的演出中
			{
				all_disp = false;
			}

			// In a tutorial battle the bomb-dora, pause, autobattle and fast-battle controls are
			// forced off. Other parts still follow their flags.
			bool tutorial = false;
			if (ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL)
			{
				tutorial = true;
			}

			// When Tuto.TutoNo casts to 0, the timer callback always receives false, whatever
			// m_timer holds. Note that a_battlemain is dereferenced here on every pass that does
			// any work, so it must not be null then.
			bool noambushtuto = false;
			if( (int)a_battlemain.Calc.Tuto.TutoNo == 0 )
			{
				noambushtuto = true;
			}


			//_____________________________________________________________________________
			//	ボムドラ表示
			if( callback_bombdora != null )
				callback_bombdora( all_disp && m_bombdora_exist && m_bombdora && !tutorial );

			//	撃輪打ち表示
			if( callback_geki != null )
				callback_geki( all_disp && m_gekirin_exist && m_gekirin );

			//	返還表示
			if( callback_costreturn != null )
				callback_costreturn( all_disp && m_costreturn );

			//	ポーズ表示
			if( callback_pause_on != null )
				callback_pause_on( all_disp && m_pause_exist && m_pause_on && !tutorial && !BattleDispState.s_Main_AutoPause_Disable );

			// Example: all_disp true, not a tutorial, the static disable flag false, m_pause_exist
			// true and m_pause_on false. callback_pause_on gets false and callback_pause_exist
			// gets true. The static BattleDispState flag hides both without touching this
			// manager's state.
			if( callback_pause_exist != null )
				callback_pause_exist( all_disp && m_pause_exist && !tutorial && !BattleDispState.s_Main_AutoPause_Disable );


			//	オートプレイ表示
			if( callback_autobattle_on != null )
				callback_autobattle_on( all_disp && m_autobattle_exist && m_autobattle_on && !tutorial && !BattleDispState.s_Main_AutoPause_Disable );

			// Same pairing as pause: the "on" callback needs m_autobattle_on as well, and the
			// "exist" callback needs only m_autobattle_exist.
			if( callback_autobattle_exist != null )
				callback_autobattle_exist( all_disp && m_autobattle_exist && !tutorial && !BattleDispState.s_Main_AutoPause_Disable );

			//	倍速表示
			if( callback_fastbattle_on != null )
				callback_fastbattle_on( all_disp && m_fastbattle_exist && m_fastbattle_on && !tutorial && !BattleDispState.s_Main_AutoPause_Disable );

			// Same pairing again for fast battle, with the same tutorial and static-flag
			// conditions as pause and autobattle.
			if( callback_fastbattle_exist != null )
				callback_fastbattle_exist( all_disp && m_fastbattle_exist && !tutorial && !BattleDispState.s_Main_AutoPause_Disable );


			//	キャラ情報パネル
			for( int i = 0; i < callback_charapanel.Length; i++ )
			{
				// Unregistered slots stay null and are skipped. Calling a null delegate would
				// throw.
				if( callback_charapanel[i] != null )
				{
					// The callback array and both flag arrays all have length 5, so the same i is
					// valid in all three.
					callback_charapanel[i]( all_disp && m_charapanel_exist[i] && m_charapanel[i] );
				}
			}


			//	操作パネル
			if( callback_controlpanel != null )
				callback_controlpanel( all_disp && m_controlpanel_exist && m_controlpanel);

			//	アイテムドロップ
			for( int i = 0; i < callback_dropitem.Length; i++ )
			{
				// Slots with no registered callback are skipped, so flags set for them have no
				// visible effect.
				if( callback_dropitem[i] != null )
				{
					// Drop items have no exist flag: only the per-slot flag and the shared gate
					// decide them.
					callback_dropitem[i]( all_disp && m_dropitem[i] );
				}
			}
			//	戦闘時間
			if( callback_timer != null )
				callback_timer( all_disp && m_timer && !noambushtuto );

			//	与ダメージ総合値
			if( callback_totaldamage != null )
				callback_totaldamage( all_disp && m_totaldamage);

			//	アチーブ報告
			if( callback_achievebox != null )
				callback_achievebox( all_disp && m_achievebox );
			//HPバー
			if( callback_hpbar != null )
			{
				// Like the other single callbacks, this is called only if something registered
				// one. With several registrations, every view receives the same value.
				callback_hpbar( all_disp && m_hpbar );
			}

		}
	}
}
