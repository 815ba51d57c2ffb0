/*
 * Builds and drives the battle's 3D scenery: the background model, one or two rival models with
 * defeated variants, an HP bar model for each rival, and two billboard models. The constructor
 * creates the billboards. InitializeBgModel and then InitializeOtherModel build everything else
 * from prefabs and raise the two load-complete flags. Initialize reads the background's "root"
 * bone, so it needs the background model to exist first. Update runs each frame: it places, scales
 * and sizes the HP bars from BattleCalc HP, plays the damage flash, counts down hit stop and
 * updates the billboards. When m_calc.raidFlag is set, only slot 0 is built and all slot 1 work is
 * skipped.
 */
using UnityEngine;

//============================================================
// <T>バトルで使用する背景情報を保持するモデル。</T>
//============================================================
public class BattleBgModel
{
	/// <summary>
	/// Set by InitializeImperialModel from the prefab branch it takes and read by the hit-colour
	/// methods; the arena branch leaves it unchanged, so it keeps its current value (HUMAN at
	/// construction).
	/// </summary>
	public enum EImperialType
	{
		HUMAN,
		CORPS,
		PIRATES,
		ENEMY
	}

	private BattleCalc			m_calc;
	private Model				m_bgModel;			//!< 背景モデルデータ.
	/// <summary>
	/// Slot 0 is placed at negative z facing forward and slot 1 at positive z turned 180 degrees;
	/// public methods index these arrays by casting eTeamSide.
	/// </summary>
	private Model[]				m_imperialModel	= new Model[2];	//!< 海系列好敵手モデルデータ.
	private Model[]				m_imperialBreakModel	= new Model[2];	//!< 海系列好敵手撃破モデルデータ.
	private Model[]				m_hpBarModel	= new Model[2];		//!< HPバーモデルデータ.
	private bool				m_hpBarModelFlag = false;			//!< HPバー描画フラグ.
	private BattleBillboardModel[]	m_bdModel;//!< ビルボードモデル

	private Transform			m_trans_torch_sideA;				//!< 海系列ハード好敵手、松明位置情報.
	private Transform			m_trans_torch_sideB;				//!< 海系列ハード好敵手、松明位置情報.

	private Transform			m_trans_hit_sideA;					//!< 海系列ハード好敵手、ヒット位置情報.
	private Transform			m_trans_hit_sideB;					//!< 海系列ハード好敵手、ヒット位置情報.

	/// <summary>
	/// SetHitStopTeam sets a slot to 5 and ImperialHitStop decrements it once per Update, only
	/// outside raid mode.
	/// </summary>
	private int[]				m_hitStopCount	= new int[2];		//!< ヒットストップ用カウント.

	private Transform			m_trans_guide;						//!< 背景の絵馬位置（絵馬の大きさ調整用）.
	private Transform			m_trans_guide2;						//!< 背景の自キャラの開始位置.

	private Transform[]			m_trans_hpbar	= new Transform[2];	//!< HPバーのトランスフォーム.
	private Transform[]			m_trans_hpbar_d	= new Transform[2];	//!< ダメージ分HPバーの位置.

	/// <summary>
	/// Raised by the public HpBarDamage(side) and consumed by the private per-frame HpBarDamage,
	/// which then restarts that slot's flash at step 0.
	/// </summary>
	private bool[]				m_hpBarDamageFlag = new bool[2] {false, false};	//!< ダメージ分HPバーフラグ.
	/// <summary>
	/// Steps are 0 = fade toward white, 1 = fade toward black, 2 = idle showing black; starting at
	/// 2 keeps both bars idle until the first hit.
	/// </summary>
	private int[]				m_hpBarDamageStep = new int[2] {2, 2};			//!< ダメージ分HPバー制御用ステップ.
	/// <summary>
	/// Only RGB is kept here; it is copied into m_hp_bar_color, whose alpha stays 1, before it is
	/// sent to the shader.
	/// </summary>
	private Vector3[]			m_hpBarDamageColor = new Vector3[2]{Vector3.zero, Vector3.zero};	//!< ダメージ分HPバー用の色.

	private Transform[]			m_hp_bar_trans	= new Transform[2];		//!< HPバー表示位置.
	private Vector3[]			m_hp_bar_pos	= new Vector3[2];		//!< HPバー表示位置.

	/// <summary>
	/// Added each frame to the world position of the rival's "hit" bone to place the HP bar; slot 1
	/// uses m_hp_bar_pos_offsetB instead.
	/// </summary>
	private Vector3				m_hp_bar_pos_offsetA	= new Vector3(2.6f, 0.4f, -1.7f);//!< 主人公HPバー位置調整.
	private Vector3				m_hp_bar_pos_offsetB	= new Vector3(1f, 1f, 0.2f);//!< 敵用HPバー位置調整.

	private Vector3				m_hp_bar_scale	= new Vector3(0, 0, 0);	//!< HPバーのスケール.
	/// <summary>
	/// Only x is rewritten (the HP ratio), so y and z stay 1 and the bar shrinks along one axis
	/// only.
	/// </summary>
	private Vector3				m_sub_hp_localScale = new Vector3(1,1,1);//!< ローカルスケール.
	private Vector3				m_hp_bar_color_w = new Vector3(1.0f, 1.0f, 1.0f);	//!< HPバー用ローカルカラー.
	private Vector3				m_hp_bar_color_b = new Vector3(0.0f, 0.0f, 0.0f);	//!< HPバー用ローカルカラー.
	private Color				m_hp_bar_color	= new Color(1f,1f,1f,1f);			//!< HPバー用カラー.

	private Color				m_imp_hit_color1 = new Color(0.75f, 0.0f, 0.0f, 1.0f);		//!< ダメージを受けた時の色.
	private Color				m_imp_hit_color2 = new Color(1.0f, 0.3f, 0.3f, 1.0f);		//!< ダメージを受けた時の色.
	private Color				m_imp_hit_def_color1 = new Color(0.0f, 0.0f, 0.0f, 1.0f);	//!< ダメージから戻った時の色.
	private Color				m_imp_hit_def_color2 = new Color(1.0f, 1.0f, 1.0f, 1.0f);	//!< ダメージから戻った時の色.

	/// <summary>
	/// Set at the end of InitializeBgModel, and m_OtherLoadComplete after the rival models are
	/// built, so callers can poll each load stage on its own.
	/// </summary>
	private bool						m_BgLoadComplete	= false;//!< 背景ロード完了フラグ.
	private bool						m_OtherLoadComplete	= false;//!< その他ロード完了フラグ.
	private EImperialType				m_type				= EImperialType.HUMAN;

	//--------------------------------------------------
	// プロパティ
	//--------------------------------------------------
	//------------------------------
	public Model BgModel
	{
		get{ return m_bgModel; }
	}
	//-------------------------------
	public Model[] ImperialModel
	{
		get{ return m_imperialModel; }
	}
	//-------------------------------
	public Model[] ImperialBreakModel
	{
		get{ return m_imperialBreakModel; }
	}
	//-------------------------------
	public Model[] hpBarModel
	{
		get{ return m_hpBarModel; }
	}
	//------------------------------
	public bool IsBgLoadComplete
	{
		get{ return m_BgLoadComplete; }
	}
	//------------------------------
	public bool IsOtherLoadComplete
	{
		get{ return m_OtherLoadComplete; }
	}
	//----------------------------------
	public Transform trans_torch_sideA
	{
		get{ return m_trans_torch_sideA; }
	}
	//----------------------------------
	public Transform trans_torch_sideB
	{
		get{ return m_trans_torch_sideB; }
	}

	//----------------------------------
	public bool	hpBarModelFlag
	{
		get{ return m_hpBarModelFlag; }
		set{ m_hpBarModelFlag = value; }
	}
	//------------------------------
	public BattleBillboardModel	bdModelA
	{
		get{ return m_bdModel[0]; }
	}
	//------------------------------
	public BattleBillboardModel bdModelB
	{
		get{ return m_bdModel[1]; }
	}
	//--------------------------------------------------
	// 関数
	//--------------------------------------------------
	//-------------------------
	public BattleBgModel( BattleCalc calc )
	{
		m_calc = calc;

		m_BgLoadComplete = false;
		m_OtherLoadComplete = false;

		m_bdModel = new BattleBillboardModel[2];
		// Each billboard gets the shared calc and its own negative value, and is initialized at
		// once so Update and Delete can use both slots at any time.
		m_bdModel[0] = new BattleBillboardModel( m_calc, -1 );
		m_bdModel[1] = new BattleBillboardModel( m_calc, -2 );
		m_bdModel[0].Initialize();
		m_bdModel[1].Initialize();
	}
	//--------------------------
	~BattleBgModel()
	{}
	//-------------------------
	public void Delete()
	{
		// After Delete the calc and the models are gone, so Update must not be called again.
		m_calc = null;
		Model.Delete( m_bgModel );
		m_bgModel = null;
		for(int i = 0; i < 2; ++i)
		{
			Model.Delete( m_imperialModel[i] );
			Model.Delete( m_imperialBreakModel[i] );
			Model.Delete( m_hpBarModel[i] );
			m_imperialModel[i] = null;
			m_imperialBreakModel[i] = null;
			m_hpBarModel[i] = null;
			m_bdModel[i].Delete();
			m_bdModel[i] = null;
		}
	}
	//--------------------------
	public void Initialize()
	{
		Transform trans;
		Quaternion rot = new Quaternion(0,0,0,0);

		//おまけ演出
		// レンズフレア
		EffectManager.CreateLensFlare(0);
		// パーティクル
		trans = m_bgModel.GetBone("root");
		EffectManager.CreateEffect(15, trans.position, rot);
	}
	//--------------------------
	// 背景のモデル情報を作成する
	//--------------------------
	public void InitializeBgModel( GameObject pre_bg )
	{
		Quaternion rot;
		rot = new Quaternion();

		m_bgModel = Model.Create( pre_bg );

		m_bgModel.Position = new Vector3( 0f, 0f, 0f );
		rot.eulerAngles = new Vector3( 0f, 0f, 0f );

		m_bgModel.Rotation = rot;

		// Layer 16 is also used for the rival and HP bar models, so all scenery renders on the
		// same layer.
		m_bgModel.Layer = 16;
		
		m_BgLoadComplete = true;
		
		// These bones are kept for SetBgGuideVisible and SetBgGuide2Visible; the background itself
		// starts hidden.
		m_trans_guide = m_bgModel.GetBone("ef_guide");
		m_trans_guide2 = m_bgModel.GetBone("start");
		m_bgModel.Enable = false;
	}
	//--------------------------
	// 背景上にあるその他オブジェクトのモデル情報を作成する
	//--------------------------
	public void InitializeOtherModel( GameObject[] pre_list, GameObject[] pre_break_list, bool corpsFlag, bool piratesFlag )
	{
		InitializeImperialModel( pre_list, pre_break_list, corpsFlag, piratesFlag );
		
		m_OtherLoadComplete = true;
	}
	//--------------------------
	// 海系列好敵手のモデル情報を作成する
	//--------------------------
	public void	InitializeImperialModel( GameObject[] pre_list, GameObject[] pre_break_list, bool corpsFlag, bool piratesFlag )
	{
		Vector3 pos = new Vector3( 0f, 0f, 0f );
		Quaternion rot;
		rot = new Quaternion();
		int i = 0;
		GameObject obj = null;
		int count;
		// Raid battles build one rival; all others build two. The counter i always equals c.
		if (m_calc.raidFlag)
		{
			count = 1;
		}
		else
		{
			count = 2;
		}
		for(int c = 0; c < count; ++c)
		{
			// Branch order gives raid precedence over corps, then pirates, then arena, then the
			// default. Slot 0 always uses prefab index 0. Slot 1 uses index 1 for corps, 2 for
			// pirates, 0 for arena and 3 otherwise, so the default case needs at least four
			// prefabs in each list.
			if (m_calc.raidFlag)
			{
				m_imperialModel[i] = Model.Create( pre_list[0] );
				m_imperialBreakModel[i] = Model.Create( pre_break_list[0] );
				m_type = EImperialType.HUMAN;
			}
			else if (corpsFlag)
			{
				if (c == 0)
				{
					m_imperialModel[i] = Model.Create( pre_list[0] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[0] );
				}
				else if (c == 1)
				{
					m_imperialModel[i] = Model.Create( pre_list[1] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[1] );
				}
				m_type = EImperialType.CORPS;
			}
			else if (piratesFlag)
			{
				if (c == 0)
				{
					m_imperialModel[i] = Model.Create( pre_list[0] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[0] );
				}
				else if (c == 1)
				{
					m_imperialModel[i] = Model.Create( pre_list[2] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[2] );
				}
				m_type = EImperialType.PIRATES;
			}
			else if (ComBattle.BattleType == ComBattle.eBattleType.ARENA)
			{
				if (c == 0)
				{
					m_imperialModel[i] = Model.Create( pre_list[0] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[0] );
				}
				else if (c == 1)
				{
					m_imperialModel[i] = Model.Create( pre_list[0] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[0] );
				}
			}
			else
			{
				if (c == 0)
				{
					m_imperialModel[i] = Model.Create( pre_list[0] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[0] );
				}
				else if (c == 1)
				{
					m_imperialModel[i] = Model.Create( pre_list[3] );
					m_imperialBreakModel[i] = Model.Create( pre_break_list[3] );
				}
				m_type = EImperialType.ENEMY;
			}

			pos.x = 0f;
			pos.y = 0f;

			if (c == 0)
			{
				if (m_calc != null)
				{
					// Distance grows with the field width. For example, field_max_width 10000
					// gives 0.0056 * 10000 / 2 = 28, plus 4, so slot 0 sits at z = -32 and slot 1
					// at +32, close to the fallback values.
					pos.z = -( 0.0056f * m_calc.field_max_width / 2.0f + 4.0f );
				}
				else
				{
					pos.z = -31.999998f;
				}
				rot.eulerAngles = new Vector3( 0f, 0f, 0f );
			}
			else
			{
				if (m_calc != null)
				{
					pos.z = 0.0056f * m_calc.field_max_width / 2.0f + 4.0f;
				}
				else
				{
					pos.z = 31.999998f;
				}
				rot.eulerAngles = new Vector3( 0f, 180f, 0f );
			}

			obj = null;
			if (c == 0)
			{
				// Slot 0 loads the rt_hp_t bar prefab and slot 1 loads rt_hp_et. Each bar starts
				// hidden on layer 16 and is shown later by Update.
				obj = ResLoad.ResourcesLoad("3D/RenderTexture/rt_hp/rt_hp_t") as GameObject;
			}
			else
			{
				obj = ResLoad.ResourcesLoad("3D/RenderTexture/rt_hp/rt_hp_et") as GameObject;
			}
			if (obj != null)
			{
				m_hpBarModel[i] = Model.Create( obj, "hpbar_bg" );
				m_hpBarModel[i].Layer = 16;
				m_hpBarModel[i].Enable = false;
			}
			
			m_imperialModel[i].Position = pos;
			m_imperialModel[i].Rotation = rot;
			m_imperialBreakModel[i].Position = pos;
			m_imperialBreakModel[i].Rotation = rot;
			m_imperialModel[i].Layer = 16;
			m_imperialBreakModel[i].Layer = 16;
			m_imperialModel[i].Enable = false;
			m_imperialBreakModel[i].Enable = false;
			i++;
		}

		// Bones are looked up after the loop so each slot exists. In raid mode the side B
		// transforms stay null, which HpBarDamage's null check relies on to skip slot 1.
		m_trans_torch_sideA = m_imperialModel[0].GetBone("torch");
		
		m_trans_hit_sideA = m_imperialModel[0].GetBone("hit");

		m_trans_hpbar[0]  = m_hpBarModel[0].GetBone("HPscale");
		m_trans_hpbar_d[0] = m_hpBarModel[0].GetBone("damage_add");

		if (!m_calc.raidFlag)
		{
			m_trans_torch_sideB = m_imperialModel[1].GetBone("torch");

			m_trans_hit_sideB = m_imperialModel[1].GetBone("hit");

			m_trans_hpbar[1]  = m_hpBarModel[1].GetBone("HPscale");
			m_trans_hpbar_d[1] = m_hpBarModel[1].GetBone("damage_add");
		}
	}
	//-------------------------
	public void Update()
	{
		// SetHpBarModel first sets bar visibility from hpBarModelFlag, and the checks below then
		// overwrite it in the same frame, so each bar is shown exactly when its rival model is.
		SetHpBarModel();
		ImperialHitStop();

		if (m_imperialModel[0].Enable)
		{
			m_hpBarModel[0].Enable = true;
		}
		else
		{
			m_hpBarModel[0].Enable = false;
		}
		if (!m_calc.raidFlag)
		{
			if (m_imperialModel[1].Enable)
			{
				m_hpBarModel[1].Enable = true;
			}
			else
			{
				m_hpBarModel[1].Enable = false;
			}
		}

		m_bdModel[0].Update();
		m_bdModel[1].Update();
	}
	//--------------------------
	// HPバー更新
	// 毎フレームごと呼び出し
	//--------------------------
	private void SetHpBarModel()
	{
		if (m_hpBarModel != null)
		{
			// Re-read every frame so the bar follows the "hit" bone while the rival model animates
			// or moves.
			m_hp_bar_trans[0] = m_trans_hit_sideA;
			m_hp_bar_pos[0] = m_hp_bar_trans[0].position;
			m_hp_bar_pos[0] += m_hp_bar_pos_offsetA;
			m_hpBarModel[0].Position = m_hp_bar_pos[0];
			if (!m_calc.raidFlag)
			{
				m_hp_bar_trans[1] = m_trans_hit_sideB;
			}
			if (!m_calc.raidFlag)
			{
				m_hp_bar_pos[1] = m_hp_bar_trans[1].position;
			}
			if (!m_calc.raidFlag)
			{
				m_hp_bar_pos[1] += m_hp_bar_pos_offsetB;
			}
			if (!m_calc.raidFlag)
			{
				m_hpBarModel[1].Position = m_hp_bar_pos[1];
			}

			// Uniform scale of 6 is reapplied to each bar model every frame; the HP fill is shrunk
			// separately on the HPscale bone.
			float scale = 6.0f;
			m_hp_bar_scale.x = scale; m_hp_bar_scale.y = scale; m_hp_bar_scale.z = scale;
			m_hpBarModel[0].transform.localScale = m_hp_bar_scale;
			m_hpBarModel[0].Enable = m_hpBarModelFlag;
			if (!m_calc.raidFlag)
			{
				m_hpBarModel[1].transform.localScale = m_hp_bar_scale;
			}
			if (!m_calc.raidFlag)
			{
				m_hpBarModel[1].Enable = m_hpBarModelFlag;
			}

			// SubHpBar sets the fill width from current HP, and HpBarDamage then updates the flash
			// colour on the damage_add bone.
			SubHpBar();
			HpBarDamage();
		}
	}
	//--------------------------
	// 減少分のHPバー更新
	//--------------------------
	private void SubHpBar()
	{
		Transform bar;

		for(int i = 0; i < 2; ++i)
		{
			// In raid mode there is no slot 1 bar, so the loop ends after slot 0.
			if (m_calc.raidFlag && i == 1)
			{
				return;
			}
			bar = m_trans_hpbar[i];

			// The fill width is current HP over max HP. For example, 30 of 120 gives an x scale of
			// 0.25, and negative HP clamps to 0. There is no upper clamp.
			float scaleX = (float)m_calc.GetImperialHp(i) / (float)m_calc.GetImperialMaxHp(i);
			if (scaleX < 0)
			{
				scaleX = 0f;
			}
			m_sub_hp_localScale.x = scaleX;
			bar.localScale = m_sub_hp_localScale;
		}
	}
	//--------------------------
	// HPバー減少開始
	//--------------------------
	public void HpBarDamage(eTeamSide side)
	{
		// Only raises the request; the flash itself begins on the next Update.
		m_hpBarDamageFlag[(int)side] = true;
	}
	//--------------------------
	// HPバー減少分
	// 毎フレームごと呼び出し
	//--------------------------
	private void HpBarDamage()
	{
		MeshRenderer meshRenderer;

		for(int i = 0; i < 2; ++i)
		{
			if (m_trans_hpbar_d[i] == null)
			{
				continue;
			}

			if (m_hpBarDamageFlag[i])
			{
				// A new hit restarts at step 0 from whatever colour is current, so a hit during a
				// flash fades up from that colour rather than from black.
				m_hpBarDamageFlag[i] = false;
				m_hpBarDamageStep[i] = 0;
			}

			switch(m_hpBarDamageStep[i])
			{
			// The threshold is checked before interpolating, so on the switching frame the
			// previous colour is applied unchanged. Moving toward white uses factor 0.5 until red
			// passes 0.98; step 1 then moves toward black with the slower 0.2 until red drops
			// below 0.02.
			case 0:
				if (m_hpBarDamageColor[i].x > 0.98f)
				{
					m_hpBarDamageStep[i] = 1;
				}
				else
				{
					m_hpBarDamageColor[i] = MathUtil.SplineLinear(m_hpBarDamageColor[i], m_hp_bar_color_w, 0.5f);
				}
				meshRenderer = m_trans_hpbar_d[i].GetComponent<MeshRenderer>();
				if (meshRenderer != null)
				{
					m_hp_bar_color.r = m_hpBarDamageColor[i].x;
					m_hp_bar_color.g = m_hpBarDamageColor[i].y;
					m_hp_bar_color.b = m_hpBarDamageColor[i].z;
					meshRenderer.material.SetColor("_Color0", m_hp_bar_color);
				}
				break;
			case 1:
				if (m_hpBarDamageColor[i].x < 0.02f)
				{
					m_hpBarDamageStep[i] = 2;
				}
				else
				{
					m_hpBarDamageColor[i] = MathUtil.SplineLinear(m_hpBarDamageColor[i], m_hp_bar_color_b, 0.2f);
				}
				meshRenderer = m_trans_hpbar_d[i].GetComponent<MeshRenderer>();
				if (meshRenderer != null)
				{
					m_hp_bar_color.r = m_hpBarDamageColor[i].x;
					m_hp_bar_color.g = m_hpBarDamageColor[i].y;
					m_hp_bar_color.b = m_hpBarDamageColor[i].z;
					meshRenderer.material.SetColor("_Color0", m_hp_bar_color);
				}
				break;
			case 2:
				// Idle step: black is pushed to the material every frame until the next hit.
				meshRenderer = m_trans_hpbar_d[i].GetComponent<MeshRenderer>();
				if (meshRenderer != null)
				{
					meshRenderer.material.SetColor("_Color0", Color.black);
				}
				break;
			}
		}
	}
	//--------------------------
	// 指定したモデルのボーン位置を返す
	//--------------------------
	public Transform GetImperialBone( eTeamSide side, string str )
	{
		// Reads a bone from the live rival model, not the defeated variant; the side must have a
		// built model, so SIDE_B is invalid in raid mode.
		return m_imperialModel[(int)side].GetBone( str );
	}
	//--------------------------
	// 海系列好敵手がヒットストップ
	//--------------------------
	public void SetHitStopTeam(eTeamSide team)
	{
		if (team == eTeamSide.SIDE_A)
		{
			// Any team other than SIDE_A counts as side B.
			m_hitStopCount[0] = 5;
		}
		else
		{
			m_hitStopCount[1] = 5;
		}
	}
	//--------------------------
	// ヒットストップ制御
	//--------------------------
	void ImperialHitStop()
	{
		if (!m_calc.raidFlag)
		{
			if (m_hitStopCount[0] > 0)
			{
				m_hitStopCount[0]--;
			}
			else
			{
				m_hitStopCount[0] = 0;
			}
			if (m_hitStopCount[1] > 0)
			{
				m_hitStopCount[1]--;
			}
			else
			{
				m_hitStopCount[1] = 0;
			}
		}
	}
	//--------------------------
	// 海系列好敵手指定側はダメージを受けた色
	//--------------------------
	public void SetImperialHitColor(eTeamSide team)
	{
		// SetSpeed is set to 0 here, and SetImperialDefaultColor puts it back to 1. Reading
		// .material gives each renderer its own material instance, so the tint changes only this
		// rival.
		m_imperialModel[(int)team].SetSpeed = 0;
		MeshRenderer[] renderList = m_imperialModel[(int)team].gameObject.GetComponentsInChildren<MeshRenderer>();
		for(int i = 0; i < renderList.Length; ++i)
		{
			if (renderList[i] != null)
			{
				if (team == eTeamSide.SIDE_A)
				{
					renderList[i].material.SetColor("_Color", m_imp_hit_color2);
				}
				else
				{
					if (m_type == EImperialType.CORPS)
					{
						renderList[i].material.SetColor("_Color", m_imp_hit_color2);
					}
					else
					{
						renderList[i].material.SetColor("_Color", m_imp_hit_color2);
					}
				}
			}
		}
	}
	//--------------------------
	// 海系列好敵手指定側はダメージを戻った時の色
	//--------------------------
	public void SetImperialDefaultColor(eTeamSide team)
	{
		// Raid battles have no side B model, so there is nothing to restore.
		if (m_calc.raidFlag && team == eTeamSide.SIDE_B)
		{
			return;
		}
		m_imperialModel[(int)team].SetSpeed = 1;
		MeshRenderer[] renderList = m_imperialModel[(int)team].gameObject.GetComponentsInChildren<MeshRenderer>();
		for(int i = 0; i < renderList.Length; ++i)
		{
			if (renderList[i] != null)
			{
				if (team == eTeamSide.SIDE_A)
				{
					renderList[i].material.SetColor("_Color", m_imp_hit_def_color2);
				}
				else
				{
					if (m_type == EImperialType.CORPS)
					{
						renderList[i].material.SetColor("_Color", m_imp_hit_def_color2);
					}
					else
					{
						renderList[i].material.SetColor("_Color", m_imp_hit_def_color2);
					}
				}
			}
		}
	}
	//--------------------------
	// 絵馬表示
	//--------------------------
	public void SetBgGuideVisible(bool flag)
	{
		// Hides or shows the whole guide GameObject under the background; InitializeBgModel must
		// have run first.
		m_trans_guide.gameObject.SetActive(flag);
	}
	//--------------------------
	// 自キャラの開始位置
	//--------------------------
	public void SetBgGuide2Visible(bool flag)
	{
		m_trans_guide2.gameObject.SetActive(flag);
	}
}
