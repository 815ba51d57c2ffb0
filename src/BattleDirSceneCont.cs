/// <summary>
/// Runs the battle's start, result and appearance camera sequences as small state machines that
/// share one State, which holds the BattleCalc and BattleDirCont given to the constructor. Each
/// ContBattle*Main method is called once per frame. Its first call creates the scene object and
/// sets BattleCharModel.CharaEnableLock, and every call advances the scene. When the scene reports
/// done, the lock is cleared, the scene is dropped and true is returned. On its first step each
/// scene picks units into a ten-slot BattleDirModelState list, chooses a direction number and hands
/// both to BattleDirCont.InitStart. It then polls BattleDirCont.ContMain until the direction ends
/// and resets the background models.
/// </summary>
public class BattleDirSceneCont
{
	//-----------------------------------------------------------------
	//ステートマシン
	//-----------------------------------------------------------------

	//ステート
	private StartScene m_StartScene;
	/// <summary>
	/// Like m_StartScene and m_AppearanceScene, this is non-null only from the first call of its
	/// ContBattle*Main method until the call that returns true, and GetDispOff2DFlag reads exactly
	/// that.
	/// </summary>
	private ResultScene m_ResultScene;
	private AppearanceScene m_AppearanceScene;

	/// <summary>
	/// Passed to every scene; the scenes read BattleCalc through it and send every BattleDirCont
	/// call through it.
	/// </summary>
	private State m_State;

	//-----------------------------------------------------------------
	//ステートマシン　メイン
	//-----------------------------------------------------------------
	//コンストラクタ
	public BattleDirSceneCont(BattleCalc a_calc, BattleDirCont a_dircont)
	{
		// Resets the static lock, which the ContBattle*Main methods set only while one of their
		// scene objects exists.
		BattleCharModel.CharaEnableLock = false;
		m_State = new State(a_calc, a_dircont);
	}

	//2Dを消すかどうか
	public bool GetDispOff2DFlag()
	{
		// True while any sequence is mid-run, so 2D stays hidden for the whole sequence, including
		// the frame it starts.
		if (m_StartScene != null) return true;
		if (m_ResultScene != null) return true;
		if (m_AppearanceScene != null) return true;
		return false;
	}
	//開始演出
	public bool ContBattleStartMain(bool a_resultendreq)
	{
		//シーン初期化
		if (m_StartScene == null)
		{
			// The lock stays set across frames and is released only in the call where ContMain
			// reports completion.
			BattleCharModel.CharaEnableLock = true;
			// a_resultendreq is passed unchanged down to BattleDirCont.ContMain on every frame.
			m_StartScene = new StartScene(m_State);
		}
		//進行
		if (m_StartScene.ContMain(a_resultendreq))
		{
			// Clearing the field makes the next call build a fresh StartScene, so the sequence can
			// be run again.
			BattleCharModel.CharaEnableLock = false;
			m_StartScene = null;
			return true;
		}
		return false;
	}

	//リザルト演出
	public bool ContBattleResultMain(bool a_resultendreq)
	{
		//シーン初期化
		if (m_ResultScene == null)
		{
			// Same create, advance and release pattern as the start sequence.
			BattleCharModel.CharaEnableLock = true;
			m_ResultScene = new ResultScene(m_State);
		}
		//進行
		if (m_ResultScene.ContMain(a_resultendreq))
		{
			BattleCharModel.CharaEnableLock = false;
			m_ResultScene = null;
			return true;
		}
		return false;
	}

	//登場演出
	public bool ContBattleAppearanceMain(bool a_resultendreq)
	{
		//シーン初期化
		if (m_AppearanceScene == null)
		{
			// Same create, advance and release pattern as the start sequence.
			BattleCharModel.CharaEnableLock = true;
			m_AppearanceScene = new AppearanceScene(m_State);
		}
		//進行
		if (m_AppearanceScene.ContMain(a_resultendreq))
		{
			BattleCharModel.CharaEnableLock = false;
			m_AppearanceScene = null;
			return true;
		}
		return false;
	}

	//終了
	public void Delete()
	{
		// Drops the shared context; the scene fields are not touched.
		m_State = null;
	}

	//-----------------------------------------------------------------
	//ステートマシン基底クラス
	//-----------------------------------------------------------------
	//オブジェクト状態
	public class BattleDirModelState
	{
		/// <summary>
		/// Holds one slot of the list handed to BattleDirCont.InitStart: the model to direct, its
		/// index in BattleCalc's unit table, the player-data index filled in by
		/// GetPlayerDataWithIndex, and the height correction from GetModelOffset.
		/// </summary>
		public BattleCharModel model = null;
		public int unitindex = 0;
		public int playerdataindex = 0;
		public UnityEngine.Vector3 modeloffset = UnityEngine.Vector3.zero;

		//キャラのZ軸が違うので補正する
		public static UnityEngine.Vector3 GetModelOffset(int a_charaid)
		{
			//ステートとキャラの種類から補正を調整する
			int state = ParamCommon.GetCharaFromCharaId(a_charaid).GetParam(ParamChara.CHARA_SIZE);
			// Both values come from the character's parameter row: CHARA_SIZE picks a size band
			// and CHARA_KIND the body kind. Only the Y component of the result is ever nonzero.
			ECharaKind char_kind = (ECharaKind)ParamCommon.GetCharaFromCharaId(a_charaid).GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);

			// MAN and WOMAN use three bands: size 0, size 1, and any other size. For example, a
			// WOMAN of size 1 gets (0, -0.033, 0) and a MAN of size 2 gets (0, 0.13, 0).
			if (char_kind == ECharaKind.MAN || char_kind == ECharaKind.WOMAN)
			{
				if (state == 0)
				{
					if (char_kind == ECharaKind.MAN)
					{
						return new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
					}
					else if (char_kind == ECharaKind.WOMAN)
					{
						return new UnityEngine.Vector3(0.0f, -0.125f, 0.0f);
					}
				}
				else if (state == 1)
				{
					if (char_kind == ECharaKind.MAN)
					{
						return new UnityEngine.Vector3(0.0f, 0.065f, 0.0f);
					}
					else if (char_kind == ECharaKind.WOMAN)
					{
						return new UnityEngine.Vector3(0.0f, -0.033f, 0.0f);
					}
				}
				else
				{
					if (char_kind == ECharaKind.MAN)
					{
						return new UnityEngine.Vector3(0.0f, 0.13f, 0.0f);
					}
					else if (char_kind == ECharaKind.WOMAN)
					{
						return new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
					}
				}
			}
			else if (char_kind == ECharaKind.PIRATES)
			{
				// PIRATES gets 0.27 only at size 3 and 0.13 at every other size.
				if (state == 3)
				{
					return new UnityEngine.Vector3(0.0f, 0.27f, 0.0f);
				}
				else
				{
					return new UnityEngine.Vector3(0.0f, 0.13f, 0.0f);
				}
			}
			else
			{
				// Every other kind gets no correction.
				return new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
			}

			return UnityEngine.Vector3.zero;
		}
	}
	private class State
	{
		/// <summary>
		/// Both references are fixed at construction and shared by all three scene classes.
		/// </summary>
		public BattleCalc m_Calc = null;
		public BattleDirCont m_DirCont = null;

		//コンストラクタ
		public State(BattleCalc a_calc, BattleDirCont a_dircont)
		{
			m_Calc = a_calc;
			m_DirCont = a_dircont;
		}

		//モデルon/off
		public void SetModelEnable(
			bool a_bg,
			bool a_imperial_a,
			bool a_imperial_b,
			bool a_imperial_break_a,
			bool a_imperial_break_b
			)
		{
			//ベース
			m_DirCont.m_ModelBg.BgModel.Enable = a_bg;

			//帝国オブジェ
			m_DirCont.m_ModelBg.BgModel.transform.position = UnityEngine.Vector3.zero;
			// The background is moved to the origin first, so both imperial positions are measured
			// from (0,0,0) wherever the background was before.
			UnityEngine.Vector3 imperial_a_pos = m_DirCont.m_ModelBg.BgModel.transform.position;
			UnityEngine.Vector3 imperial_b_pos = m_DirCont.m_ModelBg.BgModel.transform.position;
			// The two imperial objects sit symmetrically on Z. Each is 0.0056 times half the field
			// width plus 4 away from the centre. With field_max_width 1000 that is 2.8 + 4 = 6.8,
			// giving z = -6.8 for index 0 and +6.8 for index 1.
			imperial_a_pos.z -= (0.0056f * ((float)m_Calc.field_max_width) / 2.0f) + 4.0f;
			imperial_b_pos.z += (0.0056f * ((float)m_Calc.field_max_width) / 2.0f) + 4.0f;

			// Only indices 0 and 1 are set, and null entries are skipped, so a missing model
			// leaves its side untouched.
			for (int i = 0; i < m_DirCont.m_ModelBg.ImperialModel.Length; i++)
			{
				if (i == 0)
				{
					if (m_DirCont.m_ModelBg.ImperialModel[i] != null)
					{
						m_DirCont.m_ModelBg.ImperialModel[i].Enable = a_imperial_a;
						m_DirCont.m_ModelBg.ImperialModel[i].transform.position = imperial_a_pos;
					}
				}
				else if (i == 1)
				{
					if (m_DirCont.m_ModelBg.ImperialModel[i] != null)
					{
						m_DirCont.m_ModelBg.ImperialModel[i].Enable = a_imperial_b;
						m_DirCont.m_ModelBg.ImperialModel[i].transform.position = imperial_b_pos;
					}
				}
			}

			//崩壊帝国オブジェ
			for (int i = 0; i < m_DirCont.m_ModelBg.ImperialBreakModel.Length; i++)
			{
				if (i == 0)
				{
					if (m_DirCont.m_ModelBg.ImperialBreakModel[i] != null)
					{
						m_DirCont.m_ModelBg.ImperialBreakModel[i].Enable = a_imperial_break_a;
						// The broken models reuse the intact models' positions, so the enable
						// flags alone decide which of each pair is visible.
						m_DirCont.m_ModelBg.ImperialBreakModel[i].transform.position = imperial_a_pos;
					}
				}
				else if (i == 1)
				{
					if (m_DirCont.m_ModelBg.ImperialBreakModel[i] != null)
					{
						m_DirCont.m_ModelBg.ImperialBreakModel[i].Enable = a_imperial_break_b;
						m_DirCont.m_ModelBg.ImperialBreakModel[i].transform.position = imperial_b_pos;
					}
				}
			}
		}

		//キャラモデルOFF
		public void SetOffCharaModel()
		{
			// For every side A unit with id >= 0, player data and a model, hides the body but
			// keeps the weapon, reattaches the weapon, then calls Execute.
			for (int i = 0; i < m_Calc.unitLength; i++)
			{
				int unitindex = i;
				int playerdataindex = -1;
				//ユニット情報
				BattleUnitInfo info = m_Calc.GetUnitInfo(unitindex);
				if (info != null)
				{
					if (info.id >= 0)
					{
						//プレイヤーの情報
						PlayerDataInfo playerdata = m_Calc.GetPlayerDataWithIndex(info.id, ref playerdataindex);
						if (playerdata != null)
						{
							//味方
							if (info.side == eTeamSide.SIDE_A)
							{
								if (info.charModel != null)
								{
									//武器は表示
									info.charModel.SetCharaEnable(false, true);
									info.charModel.AttachWeaponModel();
									info.charModel.Execute();
								}
							}
						}
					}
				}
			}
		}

		//シーンを開始する
		public void DirContStart(BattleDirData.eBattleDirNo a_dirno, BattleDirModelState[] a_modelstate_list)
		{
			// Forwards the slot list together with the field width from BattleCalc.
			m_DirCont.InitStart(a_dirno, a_modelstate_list, m_Calc.field_max_width);
		}
		//シーンを進行する
		public bool DirContMain(bool a_resultendreq)
		{
			// Returns true once BattleDirCont reports the direction finished; each scene polls
			// this every frame.
			return m_DirCont.ContMain(a_resultendreq);
		}
	}

	//ステート
	private class StartScene
	{
		//(サブ)ステート
		private State m_State = null;
		/// <summary>
		/// A value of 0 means the current step's setup has not run yet.
		/// </summary>
		private int m_SubStep = 0;
		private eStep m_Step = eStep.NONE;
		/// <summary>
		/// The constructor sets this to SCENE_1 while m_Step stays NONE, so the first ContMain
		/// switches into SCENE_1 and resets m_SubStep.
		/// </summary>
		private eStep m_StepReq = eStep.NONE;
		private enum eStep
		{
			NONE = -1,
			SCENE_1,
		}

		//コンストラク＆デストラクタ
		public StartScene(State a_state)
		{
			//ステート初期化
			m_State = a_state;

			//初期ステート
			m_Step = eStep.NONE;
			m_StepReq = eStep.SCENE_1;

			//初期値はここ
			m_SubStep = 0;
		}

		//ステートマシン　メイン
		public bool ContMain(bool a_resultendreq)
		{
			//ステート設定リクエストがある場合、ステートを設定する
			if (m_Step != m_StepReq)
			{
				// Changing step resets m_SubStep so the new step's setup runs exactly once.
				m_Step = m_StepReq;
				m_SubStep = 0;
			}

			//ステート進行(２Dは処理のタイミング関係なく動かしたい)
			switch (m_Step)
			{
			case eStep.NONE:
				break;
			case eStep.SCENE_1:
				{
					if (m_SubStep == 0)
					{
						// Incremented first, so unit selection and DirContStart run only on the
						// first frame; later frames only poll DirContMain.
						m_SubStep++;

						int dir_index = 0;
						//カメラ演出の対象者を探す
						int team_a_index = 1;
						int team_b_index = 5;
						//モデル演出の対象者を探す
						const int MODEL_MAX = 10;
						// Ten fixed slots; any slot never filled reaches BattleDirCont as null.
						BattleDirModelState[] modelstate_list = new BattleDirModelState[MODEL_MAX];
						for (int i = 0; i < modelstate_list.Length; i++)
						{
							modelstate_list[i] = null;
						}
						for (int i = 0; i < m_State.m_Calc.unitLength; i++)
						{
							int unitindex = i;
							int playerdataindex = -1;
							//ユニット情報
							BattleUnitInfo info = m_State.m_Calc.GetUnitInfo(unitindex);
							if (info != null)
							{
								if (info.id >= 0)
								{
									//プレイヤーの情報
									PlayerDataInfo playerdata = m_State.m_Calc.GetPlayerDataWithIndex(info.id, ref playerdataindex);
									if (playerdata != null)
									{
										//対抗戦なら射程とユニットが被らないようにする
										if (ComBattle.BattleType == ComBattle.eBattleType.ARENA)
										{
											if (info.side == eTeamSide.SIDE_A)
											{
												if (playerdata.readerFlag)
												{
													dir_index = 0;
												}
												else
												{
													dir_index = team_a_index;
												}
											}
											else
											{
												if (playerdata.readerFlag)
												{
													dir_index = team_b_index;
												}
												else
												{
													dir_index = team_b_index;
												}
											}
											//支援キャラは退場してないので、演出しない
											if (playerdata.supporter == true)
											{
												// A supporter is skipped before any counter
												// advances, so it uses up no slot.
												continue;
											}

											//演出対象の残り
											if (dir_index < modelstate_list.Length)
											{
												// Indices of 10 or more are not stored, so the unit
												// is left out of the direction.
												modelstate_list[dir_index] = new BattleDirModelState();
												modelstate_list[dir_index].model = info.charModel;
												modelstate_list[dir_index].unitindex = unitindex;
												modelstate_list[dir_index].playerdataindex = playerdataindex;
												modelstate_list[dir_index].modeloffset = BattleDirModelState.GetModelOffset(info.charId);

												if (playerdata.readerFlag)
												{
													if (info.side == eTeamSide.SIDE_A)
													{
														//カウントしない
													}
													else
													{
														// The side A leader reuses slot 0 without advancing
														// a counter, while every stored side B unit advances
														// team_b_index.
														team_b_index++;
													}
												}
												else
												{
													if (info.side == eTeamSide.SIDE_A)
													{
														team_a_index++;
													}
													else
													{
														team_b_index++;
													}
												}
											}
										}
										else
										{
											//味方だけ対象
											if (info.side == eTeamSide.SIDE_A)
											{
												//支援キャラは退場してないので、演出しない
												if (playerdata.supporter == true)
												{
													// Supporters are skipped before dir_index advances,
													// so they use up no slot.
													continue;
												}

												//演出対象の残り
												if (dir_index < modelstate_list.Length)
												{
													// Outside arena, side A non-supporters fill slots 0,
													// 1, 2 and so on in unit order.
													modelstate_list[dir_index] = new BattleDirModelState();
													modelstate_list[dir_index].model = info.charModel;
													modelstate_list[dir_index].unitindex = unitindex;
													modelstate_list[dir_index].playerdataindex = playerdataindex;
													modelstate_list[dir_index].modeloffset = BattleDirModelState.GetModelOffset(info.charId);
													dir_index++;
												}
											}
											//登場演出しないキャラ
											else
											{
												//これに変わることで敵が出てくることになる。
												if (playerdata.triggerTerms == 10)
												{
													// A side B unit whose triggerTerms is 10 is made
													// visible with its weapon at once; other side B
													// units are left unchanged.
													info.charModel.SetCharaEnable(true, true);
													info.charModel.Execute();
												}

											}
										}
									}
								}
							}
						}
						//カメラ演出
						if (ComBattle.BattleType == ComBattle.eBattleType.ARENA)
						{
							// Arena and normal battles start different directions from the same
							// kind of list.
							m_State.DirContStart(BattleDirData.eBattleDirNo.START_ARENABATTLE, modelstate_list);
						}
						else
						{
							m_State.DirContStart(BattleDirData.eBattleDirNo.START_NOMALBATTLE, modelstate_list);
						}
					}

					// Polled every frame, including the first. On completion it shows the
					// background and both intact imperial models, hides the broken ones, and hides
					// side A bodies while keeping their weapons.
					if (m_State.DirContMain(a_resultendreq))
					{
						m_State.SetModelEnable(
							true,
							true,
							true,
							false,
							false
							);
						m_State.SetOffCharaModel();
						return true;
					}
				}
				break;
			}

			return false;
		}
	}

	//ステート
	private class ResultScene
	{
		//(サブ)ステート
		private State m_State = null;
		private int m_SubStep = 0;
		private eStep m_Step = eStep.NONE;
		private eStep m_StepReq = eStep.NONE;
		private enum eStep
		{
			NONE = -1,
			SCENE_1,
		}

		//コンストラク＆デストラクタ
		public ResultScene(State a_state)
		{
			//ステート初期化
			m_State = a_state;

			//初期ステート
			m_Step = eStep.NONE;
			m_StepReq = eStep.SCENE_1;

			//初期値はここ
			m_SubStep = 0;
		}

		//ステートマシン　メイン
		public bool ContMain(bool a_resultendreq)
		{
			//ステート設定リクエストがある場合、ステートを設定する
			if (m_Step != m_StepReq)
			{
				m_Step = m_StepReq;
				m_SubStep = 0;
			}

			//ステート進行(２Dは処理のタイミング関係なく動かしたい)
			switch (m_Step)
			{
			case eStep.NONE:
				break;
			case eStep.SCENE_1:
				{
					if (m_SubStep == 0)
					{
						m_SubStep++;

						// At most one unit is ever stored here, so on exit dir_index is 0 or 1.
						int dir_index = 0;
						BattleDirSceneCont.BattleDirModelState[] modelstate_list;
						const int MODEL_MAX = 10;
						modelstate_list = new BattleDirModelState[MODEL_MAX];
						for (int i = 0; i < modelstate_list.Length; i++)
						{
							modelstate_list[i] = null;
						}

						//カメラ演出の対象者を探す(最大３回やる！)
						for (int j = 0; j < 3; j++)
						{
							//一回目は終了したユニットを探す
							//二回目はリーダーのユニットを探す。(見つかっていたらやらない)
							//三回目は味方の誰かを探す。(見つかっていたらやらない)
							if (j == 0 || (j == 1 && dir_index <= 0) || (j == 2 && dir_index <= 0))
							{
								// Up to three passes, each running only while nothing is picked:
								// pass 0 looks for the side A unit whose unitId equals
								// finishUnitId, pass 1 for a side A leader, and pass 2 takes any
								// side A unit.
								for (int i = 0; i < m_State.m_Calc.unitLength; i++)
								{
									int unitindex = i;
									int playerdataindex = -1;
									//ユニット情報
									BattleUnitInfo info = m_State.m_Calc.GetUnitInfo(unitindex);
									if (info != null)
									{
										if (info.id >= 0)
										{
											//プレイヤーの情報
											PlayerDataInfo playerdata = m_State.m_Calc.GetPlayerDataWithIndex(info.id, ref playerdataindex);
											if (playerdata != null)
											{
												//味方のキャラだけにする
												//一回目は終了したユニットIdを見る
												//二回目はリーダーを見る
												//三回目は味方の誰でもよい
												if (info.side == eTeamSide.SIDE_A)
												{
													// The dir_index <= 0 test in every arm stops after
													// the first match. Example: if no unit matches
													// finishUnitId and the second side A unit is a
													// leader, pass 1 puts it in slot 0 and pass 2 is
													// skipped.
													if ((j == 0 && dir_index <= 0 && m_State.m_Calc.finishUnitId == playerdata.unitId) ||
													    (j == 1 && dir_index <= 0 && playerdata.readerFlag) ||
													    (j == 2 && dir_index <= 0))
													{
														//演出対象の残り
														if (dir_index < modelstate_list.Length)
														{
															modelstate_list[dir_index] = new BattleDirModelState();
															modelstate_list[dir_index].model = info.charModel;
															modelstate_list[dir_index].unitindex = unitindex;
															modelstate_list[dir_index].playerdataindex = playerdataindex;
															modelstate_list[dir_index].modeloffset = BattleDirModelState.GetModelOffset(info.charId);
															dir_index++;
														}
													}
												}
											}
										}
									}
								}
							}
						}

						// SHIELD is used when no unit was picked, and it is also the default case
						// in both switches below.
						EWeaponKind wepon_kind = EWeaponKind.SHIELD;
						//プレイヤー代表を探す
						if (dir_index > 0)
						{
							int index = 0;
							// Slot 0 holds the only picked unit, and its weapon kind selects the
							// direction.
							int unitindex = modelstate_list[index].unitindex;
							BattleUnitInfo info = m_State.m_Calc.GetUnitInfo(unitindex);
							if (info != null)
							{
								//終了したユニットがどれなのか確定！
								wepon_kind = info.kind;
							}
						}
						else
						{
							//演出データが見つからなかったら、例外処理。
						}

						//カメラ演出
						BattleCalc.EWinType win_type = m_State.m_Calc.Win;
						// A team A win picks a weapon-specific win direction and a draw a
						// weapon-specific draw direction. A team B win uses one loss direction
						// whatever the weapon. Any other Win value calls no DirContStart here.
						if (win_type == BattleCalc.EWinType.TEAM_A)
						{
							switch (wepon_kind)
							{
							case EWeaponKind.AX:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_AX, modelstate_list);
								break;
							case EWeaponKind.SWORD:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SWORD, modelstate_list);
								break;
							case EWeaponKind.SHIELD:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SHIELD, modelstate_list);
								break;
							case EWeaponKind.BOW:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_BOW, modelstate_list);
								break;
							case EWeaponKind.CANE:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_CANE, modelstate_list);
								break;
							case EWeaponKind.HAMMER:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_HAMMER, modelstate_list);
								break;
							case EWeaponKind.LANCE:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_LANCE, modelstate_list);
								break;
							default:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SHIELD, modelstate_list);
								break;
							}
						}
						else if (win_type == BattleCalc.EWinType.TEAM_DRAW)
						{
							switch (wepon_kind)
							{
							case EWeaponKind.AX:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_AX, modelstate_list);
								break;
							case EWeaponKind.SWORD:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_SWORD, modelstate_list);
								break;
							case EWeaponKind.SHIELD:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_SHIELD, modelstate_list);
								break;
							case EWeaponKind.BOW:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_BOW, modelstate_list);
								break;
							case EWeaponKind.CANE:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_CANE, modelstate_list);
								break;
							case EWeaponKind.HAMMER:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_HAMMER, modelstate_list);
								break;
							case EWeaponKind.LANCE:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_LANCE, modelstate_list);
								break;
							default:
								m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_DRAW_SHIELD, modelstate_list);
								break;
							}
						}
						else if (win_type == BattleCalc.EWinType.TEAM_B)
						{
							m_State.DirContStart(BattleDirData.eBattleDirNo.RESULT_BREAKLOSE, modelstate_list);
						}
					}

					// All three outcomes apply the same model settings as the start sequence, but
					// SetOffCharaModel is not called here.
					if (m_State.DirContMain(a_resultendreq))
					{
						//攻撃側
						if (m_State.m_Calc.Win == BattleCalc.EWinType.TEAM_A)
						{
							m_State.SetModelEnable(
								true,
								true,
								true,
								false,
								false
								);
						}
						//迎撃側
						else if (m_State.m_Calc.Win == BattleCalc.EWinType.TEAM_B)
						{
							m_State.SetModelEnable(
								true,
								true,
								true,
								false,
								false
								);
						}
						//引き分け
						else if (m_State.m_Calc.Win == BattleCalc.EWinType.TEAM_DRAW)
						{
							m_State.SetModelEnable(
								true,
								true,
								true,
								false,
								false
								);
						}
						else
						{
						}
						return true;
					}
				}
				break;
			}

			return false;
		}
	}

	//ステート
	private class AppearanceScene
	{
		//(サブ)ステート
		private State m_State = null;
		private int m_SubStep = 0;
		private eStep m_Step = eStep.NONE;
		private eStep m_StepReq = eStep.NONE;
		private enum eStep
		{
			NONE = -1,
			SCENE_1,
		}

		//カメラ退避
		private long m_Resume_Camera_TargetId = -1;
		private int m_Resume_Camera_Side = -1;

		//コンストラク＆デストラクタ
		public AppearanceScene(State a_state)
		{
			//ステート初期化
			m_State = a_state;

			//初期ステート
			m_Step = eStep.NONE;
			m_StepReq = eStep.SCENE_1;

			//初期値はここ
			m_SubStep = 0;
		}

		//ステートマシン　メイン
		public bool ContMain(bool a_resultendreq)
		{
			//ステート設定リクエストがある場合、ステートを設定する
			if (m_Step != m_StepReq)
			{
				m_Step = m_StepReq;
				m_SubStep = 0;
			}

			//ステート進行(２Dは処理のタイミング関係なく動かしたい)
			switch (m_Step)
			{
			case eStep.NONE:
				break;
			case eStep.SCENE_1:
				{
					if (m_SubStep == 0)
					{
						m_SubStep++;

						int dir_index = 0;
						BattleDirSceneCont.BattleDirModelState[] modelstate_list;
						const int MODEL_MAX = 10;
						modelstate_list = new BattleDirModelState[MODEL_MAX];
						for (int i = 0; i < modelstate_list.Length; i++)
						{
							modelstate_list[i] = null;
						}

						//カメラ演出の対象者を探す
						for (int i = 0; i < m_State.m_Calc.unitLength; i++)
						{
							int unitindex = i;
							int playerdataindex = -1;
							//ユニット情報
							BattleUnitInfo info = m_State.m_Calc.GetUnitInfo(unitindex);
							if (info != null)
							{
								if (info.id >= 0)
								{
									//プレイヤーの情報
									PlayerDataInfo playerdata = m_State.m_Calc.GetPlayerDataWithIndex(info.id, ref playerdataindex);
									if (playerdata != null)
									{
										if (info.side == eTeamSide.SIDE_A)
										{
											// Only side B boss units are stored, in unit order, up
											// to ten.
											continue;
										}
										//ボスのだけにする
										if (playerdata.bossFlag == true)
										{
											//演出対象の残り
											if (dir_index < modelstate_list.Length)
											{
												modelstate_list[dir_index] = new BattleDirModelState();
												modelstate_list[dir_index].model = info.charModel;
												modelstate_list[dir_index].unitindex = unitindex;
												modelstate_list[dir_index].playerdataindex = playerdataindex;
												modelstate_list[dir_index].modeloffset = BattleDirModelState.GetModelOffset(info.charId);
												dir_index++;
											}
										}
									}
								}
							}
						}

						//先頭のキャラから演出名を決定する
						BattleDirData.eBattleDirNo dir_no = BattleDirData.GetDirNoFromAppearanceKind(ECharaKind.NONE);
						if (dir_index > 0)
						{
							int index = 0;
							int unitindex = modelstate_list[index].unitindex;
							BattleUnitInfo info = m_State.m_Calc.GetUnitInfo(unitindex);
							if (info != null)
							{
								//キャラ種類によって演出を分別する
								int char_kind = ParamCommon.GetCharaFromCharaId(info.charId).GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);
								dir_no = BattleDirData.GetDirNoFromAppearanceKind((ECharaKind)char_kind);
							}
						}
						else
						{
							//演出データが見つからなかったら、例外処理。
						}

						//カメラの移動の状態のバックアップを取る。
						m_State.m_Calc.Camera.GetCameraUnit(out m_Resume_Camera_Side, out m_Resume_Camera_TargetId);

						//カメラ演出
						m_State.DirContStart(dir_no, modelstate_list);
					}

					// The camera is restored before the models are reset and before true is
					// returned, so it is back on its saved target in the frame the sequence ends.
					if (m_State.DirContMain(a_resultendreq))
					{
						//カメラの移動の状態のバックアップを設定する。
						m_State.m_Calc.Camera.SetCameraUnit((eTeamSide)m_Resume_Camera_Side, m_Resume_Camera_TargetId, false);

						m_State.SetModelEnable(
							true,
							true,
							true,
							false,
							false
							);
						return true;
					}
				}
				break;
			}

			return false;
		}
	}
}
