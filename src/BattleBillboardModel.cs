/*
 * Draws floating numbers and a text label as camera-facing quads for one battle unit or one of the
 * two torch objects. It uses a renderer found in the scene, in three groups: 0 holds 5 slots of 6
 * digits for damage and heal numbers, 1 holds a two-digit countdown, and 2 holds one text quad.
 * Initialize must run before any other member, because it creates every model and registers it.
 * After that, SetHpNum starts a number in a free slot. Update runs once per frame and advances
 * each quad's small step machine, places it relative to the camera's yaw and picks its cell in a
 * texture atlas.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// バトルのポリゴンを使った数字
/// </summary>
public class BattleBillboardModel
{
	#region 数字ボードデータ分類
	/// <summary>
	/// Animation state for one quad. The fields are read and written only by this class; the
	/// BillboardModel holds what is actually drawn.
	/// </summary>
	public class BillboardModelInfo
	{
		public BillboardModel model;		// モデル情報
		public bool visible;				// 表示非表示
		/// <summary>
		/// 0 is idle. Then 1 fades and pops in, 2 holds, 3 rises and fades, and 4 ends. Skill
		/// numbers on units take 5 to 7 instead, where 6 starts the character's damage model.
		/// </summary>
		public int step;					// モデルステップ
		/// <summary>
		/// Frames spent in the current step. In step 1 a digit's count only moves once that digit
		/// has started fading in.
		/// </summary>
		public int count = -1;				// フレームカウント
		/// <summary>
		/// Atlas cell index passed to CalcSegmentUV. Digit slots not filled by a number keep cell
		/// 10.
		/// </summary>
		public int patternNo = 10;			// パターン番号
		public Color color = Color.clear;	// 色
		/// <summary>
		/// Digit count of the whole number, copied into every digit of a slot so that the layout
		/// knows where each digit sits.
		/// </summary>
		public int keta;					// ダメージ桁数
		public float scale;					// サイズ
		public Vector3 pos = Vector3.zero;	// 座標
		public Vector3 offset = Vector3.zero;	// オフセット
		public bool skill;					// 必殺技数値
		public bool critical;				// 会心、スペシャル
		/// <summary>
		/// Drives the upward drift: HitPointModelUpdate lifts the quad by abs * 0.02, so abs = 100
		/// means 2 units up.
		/// </summary>
		public float abs;					// 表示位置補間用
	}
	#endregion	//数字ボードデータ分類 ここまで

	#region 定数/変数宣言
	/// <summary>
	/// The first two constants size m_model as slots by digits; the third sizes the countdown
	/// array.
	/// </summary>
	const int BD_HP_VIEW_MAX = 5;			// HP数値デバック表示最大数
	const int BD_HP_KETA_MAX = 6;			// HP数値最大ケタ数
	const int BD_DW_KETA_MAX = 2;			// カウントダウン数値最大ケタ数
	/// <summary>
	/// Values of m_unitNo that mean torch side A and side B instead of a unit index. Every value of
	/// -2 or below takes the side B branches.
	/// </summary>
	const int TORCH_A = -1;
	const int TORCH_B = -2;
	
	/// <summary>
	/// Index of the unit passed to m_calc when it is zero or more; otherwise selects a torch as
	/// above.
	/// </summary>
	int m_unitNo = -1;						// 戦闘キャラ配列番号
	BattleCalc m_calc = null;				// 計算クラス

	BillboardModelRenderer m_bdModelRenderer = null;	// ビルボードモデルレンダー
	Model m_modelBase;									// モデルインデックス管理

	/// <summary>
	/// [slot, digit]. A slot is free only when its first digit is hidden and all six digits are at
	/// step 0.
	/// </summary>
	BillboardModelInfo[,] m_model;	// 数字ヘッドオブジェクト管理
	BillboardModelInfo[] m_model2;	// カウントダウン用
	BillboardModelInfo m_model3;	// 文字データ用

	Vector3 m_target = new Vector3();
	Vector3 m_oldPos = new Vector3();

	int m_pattern_x = 1;
	int m_pattern_y = 1;

	int m_step;								// ステップ
	float m_time;							// タイム
	float m_frame;							// フレーム数
	int m_patternNo;						// パターン番号
	float m_offset_x;						// 表示位置補間用
	float m_offset_y;						// 表示位置補間用
	float[] m_screenPositionZ = new float[BD_HP_VIEW_MAX];
	float m_delay;							// 遅延タイム
	Vector3 m_hit_point_pos = new Vector3(0, 0, 0);	// ヒットポイントポジション
	Vector2 m_hit_point_size = new Vector2(0, 0);	// ヒットポイントサイズ
	Color m_hit_point_color = new Color(1, 1, 1, 1);// ヒットポイントカラーRGBA
	Vector3 m_hit_point_offset = Vector3.zero;		// ヒットポイントオフセット
	/// <summary>
	/// These vector fields are scratch values, recomputed for each quad before use and shared
	/// across quads within a frame.
	/// </summary>
	Vector3 m_hit_point_mat = Vector3.zero;			// ヒットポイントマトリックス
	Vector3 m_hit_point_mat2 = Vector3.zero;		// ヒットポイントマトリックス2
	Vector3 m_hit_point_v = Vector3.zero;			// ヒットポイントベクトル
	Color m_hp_num_color_red = new Color(1.0f, 0.5f, 0.5f, 1.0f);	// 色
	Color m_hp_num_color_purple = new Color(0.5f, 0f, 1f, 1f);		// 色
	Vector3 m_hp_num_offset = new Vector3();						// オフセット
	Vector3 m_hp_num_pos = new Vector3();							// ポジション

	Vector3 m_dw_hit_point_pos = new Vector3(0, 0, 0);	// ヒットポイントポジション
	Vector3 m_dw_hit_point_mat = Vector3.zero;			// ヒットポイントマトリックス
	Vector3 m_dw_hit_point_mat2 = Vector3.zero;			// ヒットポイントマトリックス2

	Vector3 m_rt_hit_point_pos = new Vector3(0, 0, 0);	// ヒットポイントポジション
	Vector3 m_rt_hit_point_mat = Vector3.zero;			// ヒットポイントマトリックス
	Vector3 m_rt_hit_point_mat2 = Vector3.zero;			// ヒットポイントマトリックス2
	Vector2 m_rt_hit_point_size = Vector2.zero;			// ヒットポイントサイズ


	Vector3 m_uv0 = Vector2.zero;						// UV座標
	Vector3 m_uv1 = Vector2.zero;						// UV座標
	Vector2 m_aspect_size = Vector2.zero;				// サイズ

	Vector3 m_r_uv0 = Vector2.zero;						// リバース
	Vector3 m_r_uv1 = Vector2.zero;						// リバース
	Camera m_camera;									// カメラー
	/// <summary>
	/// Screen-space spacing in pixels between clamped digits. It is captured when a skill number
	/// starts and is never less than 50.
	/// </summary>
	float m_screenLength = 0;
	#endregion	//定数/変数宣言 ここまで
	#region プロパティ
	/// <summary>
	/// Shows or hides every quad at once and keeps each info flag and model flag in step. It
	/// assumes Initialize has already built the arrays.
	/// </summary>
	public bool AllVisible
	{
		set
		{
			for (int i = 0; i < BD_HP_VIEW_MAX; i++)
			{
				for (int j = 0; j < BD_HP_KETA_MAX; j++)
				{
					this.m_model[i, j].visible = value;
					this.m_model[i, j].model.Visible = value;
				}
			}
			for (int i = 0; i < BD_DW_KETA_MAX; i++)
			{
				this.m_model2[i].visible = value;
				this.m_model2[i].model.Visible = value;
			}
			this.m_model3.visible = value;
			this.m_model3.model.Visible = value;
		}
	}
	#endregion	//プロパティ ここまで
	#region コンストラクタ/デストラクタ
	/// <summary>
	/// Looks up the camera by the name "Main Camera"; if no such object exists, GetComponent is
	/// called on null and construction fails.
	/// </summary>
	public BattleBillboardModel(BattleCalc calc, int unitNo)
	{
		m_calc = calc;
		m_unitNo = unitNo;
		//メインカメラを取得
		m_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
	}
	~BattleBillboardModel()
	{
	}
	/// <summary>
	/// Unregisters the 30 number models from the renderer, then drops all references. Initialize
	/// must have run first, and no other member may be called afterwards, since the arrays become
	/// null.
	/// </summary>
	public void Delete()
	{
		m_calc = null;
		//描画クラス削除
		for (int i = 0; i < BD_HP_VIEW_MAX; i++)
		{
			for (int j = 0; j < BD_HP_KETA_MAX; j++)
			{
				m_bdModelRenderer.Delete(m_model[i, j].model);
			}
		}
		m_bdModelRenderer = null;
		//HUD情報クラス削除
		for (int i = 0; i < BD_HP_VIEW_MAX; i++)
		{
			for (int j = 0; j < BD_HP_KETA_MAX; j++)
			{
				m_model[i, j].model = null;
				m_model[i, j] = null;
			}
		}
		m_model = null;
		for (int i = 0; i < BD_DW_KETA_MAX; i++)
		{
			m_model2[i].model = null;
			m_model2[i] = null;
		}
		m_model2 = null;
		m_model3.model = null;
		m_model3 = null;
	}
	#endregion	//コンストラクタ/デストラクタ ここまで

	#region パブリック関数群
	/// <summary>
	/// Builds everything only on the first call, while the renderer is still unset. Later calls
	/// only clear m_screenPositionZ. FindObjectOfType needs a BillboardModelRenderer in the scene.
	/// </summary>
	public void Initialize()
	{
		// Each model starts hidden at the origin and is added to group 0, 1 or 2; the renderer's
		// mesh lists for those groups are then initialised.
		if (m_bdModelRenderer == null)
		{
			m_bdModelRenderer = (BillboardModelRenderer)UnityEngine.Object.FindObjectOfType(typeof(BillboardModelRenderer));
			m_bdModelRenderer.Initialize();
			// 生成座標
			Vector3 pos = new Vector3(0, 0, 0);
			// HUD情報クラスを実体化
			m_model = new BillboardModelInfo[BD_HP_VIEW_MAX,BD_HP_KETA_MAX];
			m_model2 = new BillboardModelInfo[BD_DW_KETA_MAX];
			m_model3 = new BillboardModelInfo();
			// クラス実体化
			for (int i = 0; i < BD_HP_VIEW_MAX; i++)
			{
				for (int j = 0; j < BD_HP_KETA_MAX; j++)
				{
					m_model[i, j] = new BillboardModelInfo();
					m_model[i, j].visible = false;
					m_model[i, j].model = new BillboardModel();
					m_model[i, j].model.Initialize();
					m_model[i, j].model.Position = pos;
					m_model[i, j].model.Visible = m_model[i, j].visible;
					//描画クラスに登録してインデックスを取得
					m_bdModelRenderer.Add(0, m_model[i, j].model);
				}
			}
			for (int i = 0; i < BD_DW_KETA_MAX; i++)
			{
				m_model2[i] = new BillboardModelInfo();
				m_model2[i].visible = false;
				m_model2[i].model = new BillboardModel();
				m_model2[i].model.Initialize();
				m_model2[i].model.Position = pos;
				m_model2[i].model.Visible = m_model2[i].visible;
				//描画クラスに登録してインデックスを取得
				m_bdModelRenderer.Add(1, m_model2[i].model);
			}
			m_model3 = new BillboardModelInfo();
			m_model3.visible = false;
			m_model3.model = new BillboardModel();
			m_model3.model.Initialize();
			m_model3.model.Position = pos;
			m_model3.model.Visible = m_model3.visible;
			//描画クラスに登録してインデックスを取得
			m_bdModelRenderer.Add(2, m_model3.model);


			//メッシュ番号リスト初期化
			m_bdModelRenderer.InitMeshListCount(0);
			m_bdModelRenderer.InitMeshListCount(1);
			m_bdModelRenderer.InitMeshListCount(2);
		}

		for (int i = 0; i < BD_HP_VIEW_MAX; i++)
		{
			m_screenPositionZ[i] = 0f;
		}
	}
	/// <summary>
	/// The three updates are independent, but ResTextModelUpdate reuses m_dw_hit_point_mat after
	/// CountDownModelUpdate, and each writes it before reading it.
	/// </summary>
	public void Update()
	{
		HitPointModelUpdate();
		CountDownModelUpdate();
		ResTextModelUpdate();
	}
	/// <summary>
	/// Advances and places all 30 number quads for this frame. The anchor is the unit's head x and
	/// z at root height, or a torch transform. The quad's scale, its digit index and its keta
	/// decide its offset.
	/// </summary>
	public void HitPointModelUpdate()
	{

		int keta = 1;
		//初期化
		m_hit_point_pos.x = 0;
		m_hit_point_pos.y = 0;
		m_hit_point_pos.z = 0;
		Matrix4x4 mat, mat2, mat3, mat4, mat5, mat6, mat7;
		if (m_unitNo > -1)
		{
			PlayerDataInfo player = m_calc.GetPlayerData(m_unitNo);
			BattleUnitInfo unit_t = m_calc.GetUnitInfo(m_unitNo);


			// When the character is disabled, the numbers keep running only while some digit is
			// still visible; otherwise the whole update is skipped.
			if (!(unit_t.charModel.CharEnable))
			{
				bool flag = false;
				for (int i = 0; i < BD_HP_VIEW_MAX; i++)
				{
					for (int j = 0; j < BD_HP_KETA_MAX; j++)
					{
						if (m_model[i, j].visible)
						{
							flag = true;
						}
					}
				}
				if(!flag)
				{
					return;
				}
			}


			if (player.charId >= 0)
			{
				keta = ParamCommon.GetCharaFromCharaId(player.charId).GetParam(2);
			}

			//座標
			if (unit_t.charModel != null && unit_t.charModel.trans_head != null && unit_t.charModel.trans_root != null)
			{
				// Takes x and z from the head and y from the root. Units use the anchor stored per
				// slot by SetHpNum instead of this one.
				Vector3 pos = unit_t.charModel.trans_head.position;
				Vector3 pos2 = unit_t.charModel.trans_root.position;
				m_hit_point_pos = pos;
				m_hit_point_pos.y = pos2.y;
			}
		}
		else if (m_unitNo == TORCH_A)
		{
			//座標
			if (m_calc.BgModel.trans_torch_sideA != null)
			{
				m_hit_point_pos = m_calc.BgModel.trans_torch_sideA.position;
			}
		}
		else
		{
			//レイドのときは処理しない
			if (m_calc.raidFlag)
			{
				return;
			}
			//座標
			if (m_calc.BgModel.trans_torch_sideB != null)
			{
				m_hit_point_pos = m_calc.BgModel.trans_torch_sideB.position;
			}
		}

		// Looked up again on every call. If the camera is missing, no quad advances or moves, and
		// only its visibility flag is reapplied.
		GameObject camera = GameObject.Find("Main Camera");


		for (int i = 0; i < BD_HP_VIEW_MAX; i++)
		{
			for (int j = 0; j < BD_HP_KETA_MAX; j++)
			{
				if (camera != null)
				{
					float frame = 0;
					float offset_y = 0.3f;
					float length = 0.2f;
					//ステップ
					switch(m_model[i,j].step)
					{
					// Resets the quad to zero size and alpha at the origin. This runs every frame
					// while the digit is idle.
					case 0:
						m_model[i, j].abs = 0;
						m_model[i, j].visible = false;
						m_model[i, j].count = 0;
						m_model[i, j].color.a = 0;
						m_model[i, j].model.Size = Vector2.zero;
						m_model[i, j].model.Position = Vector3.zero;

						m_screenPositionZ[i] = 0f;
						break;
					// Staggered start: digit j begins to fade in only after digit j-1 passes alpha
					// 0.15. Digits therefore appear one after another, and a digit that has not
					// started keeps count 0 and so scale 0.
					case 1:
						if (j == 0)
						{
							m_model[i, j].color.a += 0.07f;
							m_model[i, j].count += 1;
						}
						else if (j == 1 && m_model[i, 0].color.a > 0.15f)
						{
							m_model[i, j].color.a += 0.07f;
							m_model[i, j].count += 1;
						}
						else if (j == 2 && m_model[i, 1].color.a > 0.15f)
						{
							m_model[i, j].color.a += 0.07f;
							m_model[i, j].count += 1;
						}
						else if (j == 3 && m_model[i, 2].color.a > 0.15f)
						{
							m_model[i, j].color.a += 0.07f;
							m_model[i, j].count += 1;
						}
						else if (j == 4 && m_model[i, 3].color.a > 0.15f)
						{
							m_model[i, j].color.a += 0.07f;
							m_model[i, j].count += 1;
						}
						else if(j == 5 && m_model[i, 4].color.a > 0.15f)
						{
							m_model[i, j].color.a += 0.07f;
							m_model[i, j].count += 1;
						}

						// Pop-in: scale = 1.5 * sin(count * 9°), which reaches 1.5 at count 10.
						// Each later frame moves it 70% of the way back toward 1: 1.15, 1.045,
						// 1.0135 and so on.
						if (m_model[i, j].count <= 10)
						{
							m_model[i, j].scale = ((float)Math.Sin(MathUtil.DegToRad(m_model[i, j].count * 9))) * 1.5f;
						}
						if (m_model[i, j].count > 10)
						{
							m_model[i, j].scale = 1f + (0.3f * (m_model[i, j].scale - 1f));
						}

						//遅延処理
						if (m_model[i, j].color.a > 1f && m_model[i, j].count >= 10)
						{
							// Alpha passes 1 after 15 increments of 0.07 (15 * 0.07 = 1.05), so a
							// digit leaves step 1 at count 15, by which point its scale is back
							// near 1.
							m_model[i, j].color.a = 1f;
							m_model[i, j].count = 0;
							//アリーナの場合は遅延処理も除外
							if (!m_calc.arenaFlag)
							{
								// Only unit skill numbers outside the arena take the 5 to 7 path;
								// torch numbers and arena numbers always go to the normal hold.
								if (m_model[i, j].skill == false)
								{
									m_model[i, j].step = 2;
								}
								else
								{
									if (m_unitNo > -1)
									{
										m_model[i, j].step = 5;
									}
									else
									{
										m_model[i, j].step = 2;
									}
								}
							}
							else
							{
								m_model[i, j].step = 2;
							}
						}
						break;
					// Holds for 5 frames, and abs grows to 5, so the number has already risen 0.1
					// units before it drifts.
					case 2:
						//指定した遅延フレームまで経過
						m_model[i, j].count += 1;
						m_model[i, j].abs += 1;
						if (m_model[i, j].count >= 5)
						{
							m_model[i, j].count = 0;
							m_model[i, j].step = 3;
						}
						break;
					case 3:
						//フェードアウト
						m_model[i, j].count += 1;
						if (m_model[i, j].count > 5)
						{
							m_model[i, j].color.a -= 0.2f;
							if (m_model[i, j].color.a < 0)
							{
								m_model[i, j].color.a = 0f;
							}
						}
						// Eases abs toward 100 with a step that grows as abs grows. From 5: the
						// factor is 0.999 - 0.02 = 0.979, so abs = 100 - 0.979 * 95 ≈ 6.995, then
						// about 9.69. Alpha drops by 0.2 per frame only after 5 frames. The step
						// ends once abs passes 99.
						m_model[i, j].abs = 100f + (0.999f - (m_model[i, j].abs * 0.004f)) * (m_model[i, j].abs - 100f);
						if (m_model[i, j].abs > 99)
						{
							m_model[i, j].step = 4;
						}
						break;
					case 4:
						m_model[i, j].step = 0;
						break;
					// After 5 frames, alpha falls by 0.1 per frame until it is below 0.7.
					case 5:
						//指定した遅延フレームまで経過
						m_model[i, j].count += 1;
						if (m_model[i, j].count > 5)
						{
							m_model[i, j].color.a -= 0.1f;
							if(m_model[i,j].color.a <0.7f)
							{
								m_model[i, j].step = 6;
							}
						}
						break;
					case 6:
						BattleUnitInfo buf = m_calc.GetUnitInfo(m_unitNo);
						Vector3 effPos;
						effPos = new Vector3();
						// Exactly one digit per slot starts the character's damage model at its
						// own position: digit 0 for 1 or 2 digits, digit 1 for 3 or 4 digits,
						// digit 2 for 5 or 6 digits.
						if (m_model[i, j].keta == 1)
						{
							if (j == 0)
							{
								buf.charModel.DamageModelStart(m_model[i, j].model.Position);
							}
						}
						else if (m_model[i, j].keta == 2)
						{
							if (j == 0)
							{
								buf.charModel.DamageModelStart(m_model[i, j].model.Position);
							}
						}
						else if (m_model[i, j].keta == 3)
						{
							if (j == 1)
							{
								buf.charModel.DamageModelStart(m_model[i, j].model.Position);
							}
						}
						else if(m_model[i,j].keta == 4)
						{
							if (j == 1)
							{
								buf.charModel.DamageModelStart(m_model[i, j].model.Position);
							}
						}
						else if (m_model[i, j].keta == 5)
						{
							if (j == 2)
							{
								buf.charModel.DamageModelStart(m_model[i, j].model.Position);
							}
						}
						else if(m_model[i,j].keta == 6)
						{
							if(j == 2)
							{
								buf.charModel.DamageModelStart(m_model[i, j].model.Position);
							}
						}
						m_model[i, j].color.a -= 0.1f;
						m_model[i, j].step = 7;
						break;
					// Fades out by 0.1 per frame, then returns to idle once alpha would go below
					// zero.
					case 7:
						//フェードアウト
						m_model[i, j].color.a -= 0.1f;
						if (m_model[i, j].color.a < 0)
						{
							m_model[i, j].color.a = 0f;
							m_model[i, j].step = 0;
						}
						break;
					}
					// Idle quads are not placed; the loop moves on to the next digit at once.
					if (m_model[i, j].step == 0)
					{
						continue;
					}

					// Vertical drift in world units, from abs (0 up to about 2).
					frame = m_model[i, j].abs * 0.02f;



					// Base digit pitch 0.3 and base size 0.2, scaled by the pop-in scale. Skill
					// numbers are doubled, and torches add a fixed 0.56 or 0.8 to the scale. A
					// normal unit digit at scale 1 is therefore 0.5 units square.
					if (m_unitNo > -1)
					{
						if (m_model[i, j].skill == false)
						{
							offset_y *= m_model[i, j].scale * 1f;
							length *= m_model[i, j].scale * 1f;
						}
						else
						{
							offset_y *= m_model[i, j].scale * 2f;
							length *= m_model[i, j].scale * 2f;
						}
					}
					else if(m_unitNo == TORCH_A)
					{
						offset_y *= m_model[i, j].scale + 0.56f;
						length *= m_model[i, j].scale + 0.56f;
					}
					else
					{
						offset_y *= m_model[i, j].scale + 0.8f;
						length *= m_model[i, j].scale + 0.8f;
					}

					float x_m = 0;
					float yjudg = 0;
					// Centers keta digits on a pitch of offset_y, plus a small shift of 0.05 *
					// |keta - j|. Example: keta 3 at scale 1 gives 0.5, 0.15 and -0.2 for digits
					// 0, 1 and 2, each 0.35 apart.
					float be_judg = Math.Abs(m_model[i, j].keta - j) * 0.05f;
					yjudg = (be_judg) + 0.15f + (offset_y * 0f);
					if (m_model[i, j].keta == 1)
					{
						x_m = (be_judg) + 0.15f + (offset_y * 0f);
					}
					else if (m_model[i, j].keta == 2)
					{
						if (j == 0) x_m = (be_judg) + 0.10f + (offset_y * 0.5f);
						else if (j == 1) x_m = (be_judg) + 0.10f - (offset_y * 0.5f);
					}
					else if (m_model[i, j].keta == 3)
					{
						if (j == 0) x_m = (be_judg) + 0.05f + (offset_y * 1f);
						else if (j == 1) x_m = (be_judg) + 0.05f + (offset_y * 0f);
						else if (j == 2) x_m = (be_judg) + 0.05f - (offset_y * 1f);
					}
					else if (m_model[i, j].keta == 4)
					{
						if(j==0) x_m = (be_judg) + (offset_y * 1.5f);
						else if(j==1) x_m = (be_judg) + (offset_y * 0.5f);
						else if (j == 2) x_m = (be_judg) - (offset_y * 0.5f);
						else if (j == 3) x_m = (be_judg) - (offset_y * 1.5f);
					}
					else if(m_model[i,j].keta == 5)
					{
						if (j == 0) x_m = (be_judg) + (offset_y * 2f);
						else if (j == 1) x_m = (be_judg) + (offset_y * 1f);
						else if (j == 2) x_m = (be_judg) + (offset_y * 0f);
						else if (j == 3) x_m = (be_judg) - (offset_y * 1f);
						else if (j == 4) x_m = (be_judg) - (offset_y * 2f);
					}
					else if(m_model[i,j].keta == 6)
					{
						if (j == 0) x_m = (be_judg) + (offset_y * 2.5f);
						else if (j == 1) x_m = (be_judg) + (offset_y * 1.5f);
						else if (j == 2) x_m = (be_judg) + (offset_y * 0.5f);
						else if (j == 3) x_m = (be_judg) - (offset_y * 0.5f);
						else if (j == 4) x_m = (be_judg) - (offset_y * 1.5f);
						else if (j == 5) x_m = (be_judg) - (offset_y * 2.5f);
					}



					//単位マトリックス化
					MathUtil.Matrix44_Identity(out mat);
					MathUtil.Matrix44_Identity(out mat2);
					MathUtil.Matrix44_Identity(out mat3);
					MathUtil.Matrix44_Identity(out mat4);
					MathUtil.Matrix44_Identity(out mat5);
					MathUtil.Matrix44_Identity(out mat6);
					MathUtil.Matrix44_Identity(out mat7);
					// カメラの回転情報だけをいただく
					MathUtil.Matrix44_RotationY(out mat, camera.transform.rotation.eulerAngles.y+180f);

					// mat is a Y rotation by the camera's yaw plus 180°. Combining the layout
					// translation (x_m, frame) and the per-slot offset with it lines the digits up
					// to match the camera's heading.
					if (m_unitNo > -1)
					{
						//評価用
						m_hit_point_offset = Vector3.zero;

						MathUtil.Matrix44_Translation(out mat2, x_m, frame, 0);
						MathUtil.Matrix44_Translation(out mat3, m_model[i, j].offset.x + m_hit_point_offset.x, m_model[i, j].offset.y + m_hit_point_offset.y, m_model[i, j].offset.z + m_hit_point_offset.z);

						mat5 = MathUtil.Matrix44_Multiply(mat, mat2);
						mat6 = MathUtil.Matrix44_Multiply(mat3, mat);
						m_hit_point_mat = MathUtil.TranslationFromMatrix(mat5);
						m_hit_point_mat2 = MathUtil.TranslationFromMatrix(mat6);
						m_hit_point_v = m_model[i, j].pos;
					}
					else
					{
						// Torches use fixed extra offsets from the current torch position, and
						// their anchor is re-read every frame instead of being stored per slot.
						if(m_unitNo == TORCH_A)
						{
							m_hit_point_offset.x = 3;
							m_hit_point_offset.y = 2;
							m_hit_point_offset.z = 1.5f;
						}
						else
						{
							m_hit_point_offset.x = 1.6f;
							m_hit_point_offset.y = 2.6f;
							m_hit_point_offset.z = -3f;
						}
						MathUtil.Matrix44_Translation(out mat2, x_m, frame, 0);
						MathUtil.Matrix44_Translation(out mat3, m_model[i, j].offset.x + m_hit_point_offset.x, m_model[i, j].offset.y + m_hit_point_offset.y, m_model[i, j].offset.z + m_hit_point_offset.z);

						mat5 = MathUtil.Matrix44_Multiply(mat, mat2);
						mat6 = MathUtil.Matrix44_Multiply(mat3, mat);
						m_hit_point_mat = MathUtil.TranslationFromMatrix(mat5);
						m_hit_point_mat2 = MathUtil.TranslationFromMatrix(mat6);
						m_hit_point_v = new Vector3(m_hit_point_pos.x, m_hit_point_pos.y, m_hit_point_pos.z);

					}

					// Final position is the rotated layout offset, plus the anchor, plus the
					// rotated jitter and extra offset.
					m_model[i, j].model.Position = m_hit_point_mat + m_hit_point_v + m_hit_point_mat2;
					// Width and height both equal length + offset_y; CalcAspect then keeps them
					// square for the 4×4 grid.
					m_hit_point_size.x = (length + offset_y);
					m_hit_point_size.y = (length + offset_y);
					m_model[i, j].model.Size = m_hit_point_size;
					m_model[i, j].model.ModurationColor = m_model[i, j].color;

					// The number atlas is a 4×4 grid, so cells 0 to 15 are addressable; patternNo
					// selects the cell.
					int divX = 4;
					int divY = 4;
					CalcSegmentUV(m_model[i, j].model, m_model[i, j].patternNo, divX, divY);
					CalcAspect(m_model[i, j].model, divX, divY);
				}
				m_model[i, j].model.Visible = m_model[i, j].visible;
			}
		}


		// The second pass starts from the positions the first pass may already have moved.
		HitPointInterpolation();
		HitPointInterpolation();
	}
	/// <summary>
	/// damageモデルの表示位置補間
	/// 画面外にはみ出したら画面内に収まるように補正する
	/// </summary>
	void HitPointInterpolation()
	{

		//見れる者はおらんか～
		for (int i = 0; i < BD_HP_VIEW_MAX; ++i)
		{
			//再生されていないのでスルー
			if (m_model[i, 0].step == 0)
			{
				// Stops the whole scan, not only this slot, at the first idle slot. Later slots
				// are not clamped that frame.
				return;
			}
			//数字モデルが表示中でないので無視する
			if (! m_model[i, 0].model.Visible)
			{
				// Only visible skill numbers on units are kept on screen; the first slot that
				// fails any of these checks ends the scan.
				break;
			}
			//必殺技のみ対応
			if(! m_model[i, 0].skill)
			{
				break;
			}

			//味方の時のみ処理
			if (m_unitNo <= -1)
			{
				break;
			}

			//取得リスト型配列
			List<Vector3> v = new List<Vector3>();
			List<Vector3> headV = new List<Vector3>();

			//ボードの位置情報
			float screenDistance = 0;
			float screenFixY = 0;
			float defDistance = 7f;


			// For each real digit, the screen position of its center and of its top edge, which is
			// the center raised by half the quad's height.
			for (int j = 0; j < m_model[i, 0].keta; ++j)
			{
				Vector3 headTop = m_model[i, j].model.Position;
				headTop.y += m_model[i, j].model.Size.y / 2f;
				//スクリーン座標を取得
				v.Add(MathUtil.World2ScreenPosition(m_camera, m_model[i, j].model.Position));
				headV.Add(MathUtil.World2ScreenPosition(m_camera, headTop));
			}
			//画面に収まるように補正
			if (m_model[i, 0].step == 1 && m_model[i, 0].count <= 1)
			{
				// Captured only at the start of the fade-in, from the gap between the first two
				// digits, and at least 50 pixels. One-digit numbers use 50.
				if (v.Count > 1)
				{
					m_screenLength = Math.Abs(v[0].x - v[1].x);
					if (m_screenLength < 50) m_screenLength = 50;
				}
				else
				{
					m_screenLength = 50;
				}
			}

			bool leftFlag = false;
			bool rightFlag = false;
			bool topFlag = false;
			// Left is tested on the first digit, right on the last, and top on the first digit's
			// top edge, with screen y growing upward.
			if (v[0].x < 0)
			{
				leftFlag = true;
			}
			if (v[v.Count - 1].x > Screen.width)
			{
				rightFlag = true;
			}
			if (headV[0].y > Screen.height)
			{
				topFlag = true;
			}

			//ダメージボードが画面内に収まっているかどうか
			if (!leftFlag && !rightFlag && !topFlag)
			{
				break;
			}

			// Respaces the digits at m_screenLength pixels from the crossed edge. With a spacing
			// of 60 and 3 digits: off the left gives x = 60, 120, 180; off the right on a
			// 1920-wide screen gives 1740, 1800, 1860. Depth is the camera's distance to the first
			// digit.
			for (int n = 0; n < v.Count; ++n)
			{
				if (leftFlag)
				{
					screenDistance = ((1 + n) * m_screenLength);
					screenFixY = v[n].y;
					defDistance = Vector3.Distance(m_camera.gameObject.transform.position, m_model[i, 0].model.Position);
				}

				if (rightFlag)
				{
					screenDistance = ((Screen.width) - ((v.Count - n) * m_screenLength));
					screenFixY = v[n].y;
					defDistance = Vector3.Distance(m_camera.gameObject.transform.position, m_model[i, 0].model.Position);
				}

				if (topFlag)
				{
					if (leftFlag || rightFlag)
					{
						// Off the top, y moves to three quarters of the screen height (1080 gives
						// 810). If the top is the only edge crossed, x is spread from each digit's
						// own x and the depth is fixed at 5.
						screenFixY = (Screen.height) - (Screen.height / 4);
					}
					else
					{
						screenDistance = (((float)n) * m_screenLength) + v[n].x;
						screenFixY = (Screen.height) - (Screen.height / 4);
						defDistance = Vector3.Distance(m_camera.gameObject.transform.position, m_model[i, 0].model.Position);
						defDistance = 5f;
					}
				}

				// Projects the corrected screen point back to the world at the chosen depth and
				// moves the digit there.
				Vector3 worldV = MathUtil.Screen2WorldPosition(m_camera, new Vector2(screenDistance, screenFixY), defDistance);
				m_model[i, n].model.Position = worldV;
			}
		}
	}

	/// <summary>
	/// Starts a new number in the first free slot. For units, num &lt;= 0 is damage, which is shown
	/// as a positive value, and num &gt; 0 is a heal shown in green. Color and the critical flag
	/// are decided here and written back to the unit. Only the first keta digits get real digit
	/// cells. If no slot is free, the number is dropped.
	/// </summary>
	public void SetHpNum(BattleUnitInfo unit_t, int num, bool critical = false, bool skill = false, bool poison = false)
	{
		Color color;

		BattleUnitInfo unit_s = null;
		// unit_s is the unit this board belongs to; unit_t is the other party and may be null.
		if (m_unitNo > -1)
		{
			unit_s = m_calc.GetUnitInfo(m_unitNo);
			unit_s.criticalFlag = false;
			// Default damage color is light red for side A and white for side B.
			if (num <= 0)
			{
				if (unit_s.side == eTeamSide.SIDE_A)
				{
					color = m_hp_num_color_red;
				}
				else
				{
					color = Color.white;
				}

				// Shield weapons and the listed character types show non-critical damage on side B
				// in gray.
				if (!critical)
				{
					int charaType2 = 1;
					if (unit_s.charId >= 0)
					{
						charaType2 = ParamCommon.GetCharaFromCharaId(unit_s.charId).GetParam(2);
					}

					if (unit_s.kind == EWeaponKind.SHIELD ||
						unit_s.kind == EWeaponKind.SHIELD_P ||
						charaType2 == 9 ||
						charaType2 == 31 ||
						charaType2 == 12 ||
						charaType2 == 32 ||
						charaType2 == 33)
					{
						if (unit_s.side == eTeamSide.SIDE_B)
						{
							color = Color.gray;
						}
					}
				}
				else if (critical)
				{
					// A critical flag survives only for those shield weapons and character types
					// on side B, where it shows yellow; in every other case it is cleared.
					int charaType2 = 1;
					if (unit_s.charId >= 0)
					{
						charaType2 = ParamCommon.GetCharaFromCharaId(unit_s.charId).GetParam(2);
					}

					if (unit_s.kind == EWeaponKind.SHIELD ||
						unit_s.kind == EWeaponKind.SHIELD_P ||
						charaType2 == 9 ||
						charaType2 == 31 ||
						charaType2 == 12 ||
						charaType2 == 32 ||
						charaType2 == 33)
					{
						if (unit_s.side == eTeamSide.SIDE_B)
						{
							color = Color.yellow;
							critical = true;
						}
						else
						{
							critical = false;
						}
					}
					else
					{
						critical = false;
					}
				}

				// A pending extra-damage flag on side B forces yellow and critical, and is cleared
				// so that it applies to this number only.
				if (unit_s.addDamageFlag && unit_s.side == eTeamSide.SIDE_B)
				{
					color = Color.yellow;
					critical = true;
					unit_s.addDamageFlag = false;
				}

				// Resist is checked before killer, so when both match, killer's yellow and
				// critical win.
				if (unit_s.side == eTeamSide.SIDE_B && unit_t != null)
				{
					if (m_calc.ResistAtkJudg(unit_s, unit_t))
					{
						color = Color.gray;
						critical = false;
					}

					if (m_calc.KillerAtkJudg(unit_t, unit_s))
					{
						color = Color.yellow;
						critical = true;
					}
				}
				// Poison overrides the color but leaves the critical flag as it is.
				if (poison)
				{
					color = m_hp_num_color_purple;
				}

				//ダメージモデル
				num *= -1;
			}
			else
			{
				//回復モデル
				color = Color.green;
			}

			//表示は6桁まで
			if (num >= 999999)
			{
				num = 999999;
			}

			// Also written for heals, as false unless the critical argument was passed in.
			unit_s.criticalFlag = critical;

		}
		else
		{
			// Torch numbers are always shown positive and never as 0: -250 becomes 250, and 0
			// becomes 1.
			if (m_unitNo == TORCH_A)
			{
				color = m_hp_num_color_red;
			}
			else
			{
				color = Color.white;
			}
			if(num <= 0)
			{
				num *= -1;
			}
			if (num <= 0) num = 1;

			//表示は6桁まで
			if (num >= 999999)
			{
				num = 999999;
			}
		}

		// 999999 is the largest value shown, so keta is 1 to 6 for any value that is not negative.
		int keta = num.ToString().Length;
		int patternNo;

		//表示終了しているDamageモデルを検索
		int index;
		// Takes the first slot whose digits are all idle. A slot still in its hidden steps counts
		// as busy.
		for (index = 0; index < BD_HP_VIEW_MAX; ++index)
		{
			if (!m_model[index, 0].visible)
			{
				bool judg = false;
				for(int j = 0; j < BD_HP_KETA_MAX; j ++)
				{
					if(m_model[index,j].step != 0)
					{
						judg = true;
					}
				}

				if(judg)
				{
					continue;
				}

				//表示開始位置に原点ではなく頭の上のポジションを渡す
				if (m_unitNo > -1)
				{
					// A missing model or transform skips this slot, and every later slot fails the
					// same way, so no number is shown.
					if (unit_s.charModel == null)
					{
						continue;
					}

					if (unit_s.charModel.trans_head == null)
					{
						continue;
					}

					if (unit_s.charModel.trans_root == null)
					{
						continue;
					}

					Vector3 pos = unit_s.charModel.trans_head.position;
					Vector3 pos2 = unit_s.charModel.trans_root.position;
					// Anchor for unit numbers: root x and z at head height. Torches leave it
					// unchanged and anchor to the torch transform later.
					m_hp_num_pos = pos2;
					m_hp_num_pos.y = pos.y;
				}

				// Random x and z shift of about ±0.1, applied to every digit of this slot.
				m_hp_num_offset.x = (MathUtil.RandNextInt(20) - 10) * 0.01f;
				m_hp_num_offset.y = 0;
				m_hp_num_offset.z = (MathUtil.RandNextInt(20) - 10) * 0.01f;

				// All six digits are started, even when the number is shorter, so digits beyond
				// keta animate with cell 10.
				for (int j = 0; j < BD_HP_KETA_MAX; ++j)
				{
					m_model[index, j].visible = true;
					m_model[index, j].step = 1;
					m_model[index, j].count = 0;
					m_model[index, j].patternNo = 10;
					m_model[index, j].keta = keta;
					m_model[index, j].color = color;
					m_model[index, j].color.a = 0f;
					m_model[index, j].pos = m_hp_num_pos;
					m_model[index, j].offset = m_hp_num_offset;
					m_model[index, j].skill = skill;
				}

				break;
			}
		}
		// Writes one digit per position from the left: 4072 gives cells 4, 0, 7 and 2 for digits 0
		// to 3.
		if (index < BD_HP_VIEW_MAX)
		{
			for (int i = 0; i < keta; i++)
			{
				string num_s = num.ToString().Substring(i, 1);
				patternNo = int.Parse(num_s);
				m_model[index, i].patternNo = patternNo;
			}
		}
	}
	/// <summary>
	/// Hides every quad and returns all number digits to idle at the origin. The text quad's step
	/// is not reset.
	/// </summary>
	public void BillboardReset()
	{
		for (int i = 0; i < BD_HP_VIEW_MAX; i++)
		{
			for (int j = 0; j < BD_HP_KETA_MAX; j++)
			{
				m_model[i, j].visible = false;
				m_model[i, j].step = 0;
				m_model[i, j].count = 0;
				m_model[i, j].patternNo = 10;
				
				m_model[i, j].abs = 0;
				m_model[i, j].color.a = 0;
				m_model[i, j].model.Size = Vector2.zero;
				m_model[i, j].model.Position = Vector3.zero;
				m_model[i, j].model.Visible = m_model[i, j].visible;
			}
		}
		for (int i = 0; i < BD_DW_KETA_MAX; ++i)
		{
			m_model2[i].model.Visible = m_model2[i].visible = false;
			m_model2[i].patternNo = 10;
		}

		m_model3.model.Visible = m_model3.visible = false;
	}
	#endregion	//パブリック関数群 ここまで

	#region プライベート関数群
	/// <summary>
	/// 味方カウントダウン数値表示
	/// </summary>
	void CountDownModelUpdate()
	{
		// Shows a unit's COUNT_DOWN remaining time as up to two digits above it, rebuilt from
		// scratch every frame. Torches never show it.
		int keta = 1;
		//初期化
		m_dw_hit_point_pos.x = 0;
		m_dw_hit_point_pos.y = 0;
		m_dw_hit_point_pos.z = 0;
		if (m_unitNo > -1)
		{
			Matrix4x4 mat, mat2, mat3;

			PlayerDataInfo player = m_calc.GetPlayerData(m_unitNo);
			BattleUnitInfo unit_t = m_calc.GetUnitInfo(m_unitNo);

			//カウントダウン中かどうか
			if(!unit_t.skillManeger.SearchReceiveDataEff(eSkillEfficacy.COUNT_DOWN))
			{
				// Without the effect, both countdown digits are hidden and set back to cell 10.
				for (int i = 0; i < BD_DW_KETA_MAX; i++)
				{
					m_model2[i].model.Visible = m_model2[i].visible = false;
					m_model2[i].patternNo = 10;
				}
				return;
			}

			// A disabled character keeps its countdown only while a damage number is still
			// visible.
			if (!unit_t.charModel.CharEnable)
			{
				bool flag = false;
				for (int i = 0; i < BD_HP_VIEW_MAX; i++)
				{
					for (int j = 0; j < BD_HP_KETA_MAX; j++)
					{
						if (m_model[i, j].visible)
						{
							flag = true;
						}
					}
				}
				if (!flag)
				{
					return;
				}
			}

			// Here keta is a character parameter, not a digit count: it picks the anchor point and
			// indexes S_MONSTER_DATA.
			if (player.charId >= 0)
			{
				keta = ParamCommon.GetCharaFromCharaId(player.charId).GetParam(2);
			}

			GameObject camera = GameObject.Find("Main Camera");

			for (int j = 0; j < BD_DW_KETA_MAX; j++)
			{
				if (camera != null)
				{
					//カウントダウンポジション
					Vector3 countDownPos = Vector3.zero;
					// Values of 3 and above anchor at the head, lower values at the waist, and 21,
					// 38 and 39 always at the waist. Height always comes from the root when one
					// exists.
					if (3 <= keta)
					{
						countDownPos = unit_t.charModel.trans_head.position;
					}
					else
					{
						countDownPos = unit_t.charModel.trans_waist.position;
					}
					//剣士、錬金、ガンナー対応
					if (keta == 21 || keta == 38 || keta == 39)
					{
						countDownPos = unit_t.charModel.trans_waist.position;
					}
					if (unit_t.charModel.trans_root != null)
					{
						countDownPos.y = unit_t.charModel.trans_root.position.y;
					}

					//スキルカウントダウンフレーム数
					int skillRestFrm = unit_t.skillManeger.GetSkillAddRestFrm(eSkillEfficacy.COUNT_DOWN) / 30;
					// The remaining time is divided by 30 and capped at 99, so it fits in two
					// digits.
					if (skillRestFrm >= 99)
					{
						skillRestFrm = 99;
					}

					// Each pass resets cell 10 on digit j and then rewrites the cells of all
					// digits. The final cells are correct, and for a one-digit value the second
					// digit keeps cell 10.
					m_model2[j].visible = true;
					m_model2[j].patternNo = 10;
					m_model2[j].keta = skillRestFrm.ToString().Length;
					m_model2[j].pos = countDownPos;
					m_model2[j].offset = Vector3.zero;
					m_model2[j].scale = 0.15f;
					m_model2[j].model.Size = Vector2.zero;
					m_model2[j].model.Position = Vector3.zero;

					{
						int countDownPatternNo;
						for (int i = 0; i < m_model2[j].keta; i++)
						{
							string num_s = skillRestFrm.ToString().Substring(i, 1);
							countDownPatternNo = int.Parse(num_s);
							m_model2[i].patternNo = countDownPatternNo;
						}
					}

					float x_m = 0;
					float yjudg = 0;
					// Same centering rule as the damage digits, with a pitch of 0.15. The scale is
					// fixed, so there is no pop-in or fade.
					float be_judg = Math.Abs(m_model2[j].keta - j) * 0.05f;
					yjudg = (be_judg) + 0.15f + (m_model2[j].scale * 0f);
					if (m_model2[j].keta == 1)
					{
						x_m = (be_judg) + 0.15f + (m_model2[j].scale * 0f);
					}
					else if (m_model2[j].keta == 2)
					{
						if (j == 0) x_m = (be_judg) + 0.10f + (m_model2[j].scale * 0.5f);
						else if (j == 1) x_m = (be_judg) + 0.10f - (m_model2[j].scale * 0.5f);
					}

					MathUtil.Matrix44_Identity(out mat);
					MathUtil.Matrix44_Identity(out mat2);
					MathUtil.Matrix44_Identity(out mat3);
					// カメラの回転情報だけをいただく
					MathUtil.Matrix44_RotationY(out mat, camera.transform.rotation.eulerAngles.y + 180f);
					MathUtil.Matrix44_Translation(out mat2, x_m, 0, 0);

					mat3 = MathUtil.Matrix44_Multiply(mat, mat2);
					m_dw_hit_point_mat = MathUtil.TranslationFromMatrix(mat3);

					Vector3 offset = Vector3.zero;
					offset.x += 0.25f;
					// Offset by 0.25 on x and by the character's hpBarOffset minus 0.25 on y, so
					// the countdown tracks that height setting.
					offset.y += (BattleDefine.S_MONSTER_DATA[keta].hpBarOffset - 0.25f);//表示位置補正

					m_model2[j].model.Position = m_dw_hit_point_mat + m_model2[j].pos + offset;
					// 0.3 units square, always opaque white.
					m_model2[j].model.Size = new Vector2(m_model2[j].scale * 2, m_model2[j].scale * 2);
					m_model2[j].model.ModurationColor = Color.white;

					int divX = 4;
					int divY = 4;
					CalcSegmentUV(m_model2[j].model, m_model2[j].patternNo, divX, divY);
					CalcAspect(m_model2[j].model, divX, divY);
					m_model2[j].model.Visible = m_model2[j].visible;
				}
			}
		}

	}
	/// <summary>
	/// 文字描写
	/// スキル文言
	/// </summary>
	void ResTextModelUpdate()
	{
		// Shows one text quad, the whole texture on a 1×1 grid, when the unit raises resTestFlag.
		// It reuses the damage fade-in, hold and fade-out without drift or stagger.
		int keta = 1;
		//初期化
		m_rt_hit_point_pos.x = 0;
		m_rt_hit_point_pos.y = 0;
		m_rt_hit_point_pos.z = 0;
		if (m_unitNo > -1)
		{
			Matrix4x4 mat, mat2, mat3;

			PlayerDataInfo player = m_calc.GetPlayerData(m_unitNo);
			BattleUnitInfo unit_t = m_calc.GetUnitInfo(m_unitNo);

			// While the character is disabled, a visible text is left where it is and its
			// animation does not advance.
			if (!unit_t.charModel.CharEnable && m_model3.visible)
			{
				return;
			}

			if (player.charId >= 0)
			{
				keta = ParamCommon.GetCharaFromCharaId(player.charId).GetParam(2);
			}

			GameObject camera = GameObject.Find("Main Camera");

			if (camera != null)
			{
				float frame = 0;
				float offset_y = 0.3f;
				float length = 0.2f;
				//ステップ
				switch (m_model3.step)
				{
				case 0:
					// Consumes resTestFlag so that each request plays once, then anchors as for
					// the countdown.
					if (!unit_t.resTestFlag)
					{
						m_model3.model.Visible = m_model3.visible = false;
						return;
					}
					unit_t.resTestFlag = false;
					m_model3.step = 1;
					Vector3 resPos = Vector3.zero;
					if (3 <= keta)
					{
						resPos = unit_t.charModel.trans_head.position;
					}
					else
					{
						resPos = unit_t.charModel.trans_waist.position;
					}
					//剣士、錬金、ガンナー対応
					if (keta == 21 || keta == 38 || keta == 39)
					{
						resPos = unit_t.charModel.trans_waist.position;
					}
					if (unit_t.charModel.trans_root != null)
					{
						resPos.y = unit_t.charModel.trans_root.position.y;
					}
					m_model3.visible = true;
					// On a 1×1 grid, cell 1 gives UVs from (0, 1) to (1, 2).
					m_model3.patternNo = 1;
					m_model3.pos = resPos;
					m_model3.offset = Vector3.zero;
					m_model3.scale = 1f;
					m_model3.model.Size = Vector2.zero;
					m_model3.model.Position = Vector3.zero;
					m_model3.keta = 1;
					m_model3.count = 0;
					m_model3.color = Color.white;
					m_model3.color.a = 0;
					m_model3.abs = 0;
					break;
				case 1:
					// Alpha exceeds 1 after 15 frames, as with the digits. The hold then lasts 5
					// frames.
					m_model3.color.a += 0.07f;
					m_model3.count += 1;
					if (m_model3.count <= 10)
					{
						m_model3.scale = ((float)Math.Sin(MathUtil.DegToRad(m_model3.count * 9))) * 1.5f;
					}
					if (m_model3.count > 10)
					{
						m_model3.scale = 1f + (0.3f * (m_model3.scale - 1f));
					}
					//遅延処理
					if (m_model3.color.a > 1f && m_model3.count >= 10)
					{
						m_model3.color.a = 1f;
						m_model3.count = 0;
						m_model3.step = 2;
					}
					break;
				case 2:
					//指定した遅延フレームまで経過
					m_model3.count += 1;
					m_model3.abs += 1;
					if (m_model3.count >= 5)
					{
						m_model3.count = 0;
						m_model3.step = 3;
					}
					break;
				// Waits 5 frames, then fades by 0.2 per frame; the step ends only when alpha would
				// drop below zero.
				case 3:
					//フェードアウト
					m_model3.count += 1;
					if (m_model3.count > 5)
					{
						m_model3.color.a -= 0.2f;
						if (m_model3.color.a < 0)
						{
							m_model3.color.a = 0f;
							m_model3.step = 4;
						}
					}
					break;
				case 4:
					m_model3.step = 0;
					break;
				}
				if (m_model3.step == 0)
				{
					return;
				}

				frame = m_model3.abs * 0.02f;

				offset_y *= m_model3.scale;
				length *= m_model3.scale;

				float x_m = 0;
				float yjudg = 0;
				float be_judg = 0.05f;
				yjudg = (be_judg) + 0.15f + (offset_y * 0f);

				x_m = (be_judg) + 0.15f + (offset_y * 0f);

				//単位マトリックス化
				MathUtil.Matrix44_Identity(out mat);
				MathUtil.Matrix44_Identity(out mat2);
				MathUtil.Matrix44_Identity(out mat3);
				// カメラの回転情報だけをいただく
				MathUtil.Matrix44_RotationY(out mat, camera.transform.rotation.eulerAngles.y + 180f);
				MathUtil.Matrix44_Translation(out mat2, x_m, 0, 0);

				mat3 = MathUtil.Matrix44_Multiply(mat, mat2);
				// Uses the countdown's scratch field, which CountDownModelUpdate has finished with
				// in this frame.
				m_dw_hit_point_mat = MathUtil.TranslationFromMatrix(mat3);

				Vector3 offset = Vector3.zero;
				offset.x += 0.25f;
				offset.y += (BattleDefine.S_MONSTER_DATA[keta].hpBarOffset - 0.25f);//表示位置補正

				m_model3.model.Position = m_dw_hit_point_mat + m_model3.pos + offset;
				// Three times the digit size: 1.5 units square at scale 1.
				m_rt_hit_point_size.x = (length + offset_y) * 3f;
				m_rt_hit_point_size.y = (length + offset_y) * 3f;
				m_model3.model.Size = new Vector2(m_rt_hit_point_size.x, m_rt_hit_point_size.y);
				m_model3.model.ModurationColor = m_model3.color;

				int divX = 1;
				int divY = 1;
				CalcSegmentUV(m_model3.model, m_model3.patternNo, divX, divY);
				CalcAspect(m_model3.model, divX, divY);
				m_model3.model.Visible = m_model3.visible;
			}
		}
	}
	/// <summary>
	/// セグメントNO計算
	/// </summary>
	int CalcSegmentNo(float time, int divX, int divY, float length)
	{
		//分割数
		int divdenom = divX * divY;

		// Wraps time into the cell count: time 17 on a 4×4 grid gives 17 % 16 = 1.
		return (int)time % divdenom;
	}
	/// <summary>
	/// セグメントUV計算
	/// </summary>
	void CalcSegmentUV(BillboardModel model, int segmentNo, int divX, int divY)
	{
		// Cells run row by row: cell 6 on a 4×4 grid is column 2, row 1, so UV0 = (0.5, 0.25) and
		// UV1 = (0.75, 0.5).
		m_uv0.x = (float)(segmentNo % divX) / (float)divX;
		m_uv0.y = (float)(segmentNo / divX) / (float)divY;
		model.UV0 = m_uv0;

		m_uv1.x = m_uv0.x + (1.0f / (float)divX);
		m_uv1.y = m_uv0.y + (1.0f / (float)divY);

		model.UV1 = m_uv1;
	}
	/// <summary>
	/// UVアスペクトを考慮した正方形UVサイズを作る
	/// </summary>
	void CalcAspect(BillboardModel model, int divX, int divY)
	{
		//分割テクスチャの縦横比
		float	aspect;
		// Sets width = height * divY / divX, so a 4×4 grid stays square; a divX of 0 falls back to
		// 1.
		if (divX != 0)
		{
			aspect = (float)divY / (float)divX;
		}
		else
		{
			aspect = 1f;
		}

		//縦幅が基準
		m_aspect_size = model.Size;
		//横幅を調整
		m_aspect_size.x = m_aspect_size.y * aspect;
		model.Size = m_aspect_size;
	}
	/// <summary>
	/// 反転
	/// </summary>
	void CalcReversal(BillboardModel model, int num)
	{
		// Swaps the two u coordinates, which mirrors the quad's image horizontally.
		m_r_uv0 = model.UV0;
		m_r_uv1 = model.UV1;
		float num_r = m_r_uv0.x;
		m_r_uv0.x = m_r_uv1.x;
		m_r_uv1.x = num_r;
		model.UV0 = m_r_uv0;
		model.UV1 = m_r_uv1;
	}
	#endregion	//プライベート関数群 ここまで
}
