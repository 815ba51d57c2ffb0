/*
 * Plays a battle cutscene by stepping through a BattleDirData step list one frame at a time.
 * InitStart looks up the list and creates the main Runner. ContMain is called every frame: it lets
 * each due runner run steps through ExecStep until one waits or the runner ends, then advances the
 * shared frame counter. Delay blocks add extra runners that share m_Frame, m_MaxFrame and m_SkipOk
 * with the main one. Steps move background, spirit and unit models, drive the camera, spawn
 * effects into slots and call back into the caller; SetRelease frees the spirit models and slot
 * effects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトルの演出(BattleDirData の演出データ)を1フレームずつ進める
/// </summary>
public class BattleDirCont
{
	// 演出からのコールバック(trueを返すまで毎フレーム呼ぶ)
	public delegate bool CallBack_BattleDirCont();

	const int SPIRIT_MAX = 10;		// 精霊の数(ユニットの配置位置ごと)
	const int EFFECT_SLOT_MAX = 4;	// エフェクトスロットの数
	/// <summary>
	/// Applied to positions, the spirit scale and _CAMERA_FIELDOFVIEW, but not to angles or to the
	/// field of view in _CAMERA_BG; for example, a stored 1500 becomes 1.5.
	/// </summary>
	const float SCALE = 0.001f;		// 演出データの座標は1000倍

	// 演出データの実行位置(本体と遅延ブロックごと)
	private class Runner
	{
		public int m_Pos;		// 次のステップ
		/// <summary>
		/// Exclusive bound. For a delay block it is the index of its _DELAY_END step, so the block
		/// itself never executes that marker.
		/// </summary>
		public int m_End;		// 終わりの位置
		/// <summary>
		/// A runner runs steps only while this is at or before the current frame; _WAITTIME moves
		/// it forward.
		/// </summary>
		public int m_Start;		// 開始フレーム
	}

	/// <summary>
	/// Must be set through SetBgModel before any background, _CAMERA_BG or _UNIT_POS_OFFSET step
	/// runs, because GetBgModel reads from it.
	/// </summary>
	public BattleBgModel m_ModelBg = null;

	CameraAnimeController m_CamAnim = null;
	Model[] m_ModelSpirit = null;
	/// <summary>
	/// Spirit number per placement slot, kept for the _SPIRIT_VOICE lookup; it stays 0 for slots
	/// not filled by ContLoadModelSpiritAll.
	/// </summary>
	int[] m_SpiritNo = new int[SPIRIT_MAX];
	/// <summary>
	/// Indexed by argument 0 of _CALLBACK_CALL.
	/// </summary>
	CallBack_BattleDirCont[] m_CallBack = null;
	/// <summary>
	/// Holds effects made by _EFFECT_CREATE, at most one per slot; SetRelease deletes them.
	/// </summary>
	EffectObject[] m_Effect = new EffectObject[EFFECT_SLOT_MAX];

	BattleDirData.DirItem m_Item = null;
	BattleDirSceneCont.BattleDirModelState[] m_ModelList = null;	// 演出対象のユニット
	List<Runner> m_Runner = new List<Runner>();
	/// <summary>
	/// Frames since InitStart. All runners share it, and it advances once at the end of each
	/// ContMain.
	/// </summary>
	int m_Frame;
	bool m_SkipOk;
	/// <summary>
	/// -1 means no time limit; otherwise the cutscene ends once m_Frame passes this value.
	/// </summary>
	int m_MaxFrame;
	/// <summary>
	/// Used only by GetBgTruePos to place the castles.
	/// </summary>
	int m_FieldWidth;

	/// <summary>
	/// calc is not stored. A null spirit array is replaced by SPIRIT_MAX empty slots; a given array
	/// is used as is, and its length bounds SetRelease.
	/// </summary>
	public BattleDirCont( BattleCalc calc, CameraAnimeController cam_anim, Model[] spirit, CallBack_BattleDirCont[] callback )
	{
		m_CamAnim = cam_anim;
		m_ModelSpirit = ( spirit != null ) ? spirit : new Model[SPIRIT_MAX];
		m_CallBack = callback;
	}

	public void SetBgModel( BattleBgModel bg )
	{
		m_ModelBg = bg;
	}

	/// <summary>
	/// 味方の精霊モデルを作る([ユニット]の精霊番号と配置位置)
	/// </summary>
	public void ContLoadModelSpiritAll( int[] spirit_no, int[] pos )
	{
		// spirit_no and pos are parallel arrays, so pos must be at least as long as spirit_no.
		for( int i = 0; i < spirit_no.Length; i++ ){
			int p = pos[i];
			// Skips spirit numbers of 0 or less, positions outside 0..SPIRIT_MAX-1 and slots that
			// already hold a model, so a repeated call never loads a slot twice. For example,
			// spirit_no {3,0} with pos {2,5} loads only slot 2.
			if( spirit_no[i] <= 0 || p < 0 || p >= SPIRIT_MAX || m_ModelSpirit[p] != null ){
				continue;
			}
			GameObject prefab = AssetBundleData.InitData( AssetBundleDef.eKind.MOD_SPIRIT, spirit_no[i] ) as GameObject;
			// If the asset is not found, an empty GameObject is wrapped instead, so the slot is
			// still filled.
			m_ModelSpirit[p] = Model.Create( ( prefab != null ) ? prefab : new GameObject( "spirit" ), "spirit" );
			m_ModelSpirit[p].Layer = (int)eLayer.LAYER_3D_MAIN;
			// Stays hidden until a _SPIRIT_ENABLE step shows it.
			m_ModelSpirit[p].Enable = false;
			m_SpiritNo[p] = spirit_no[i];
		}
	}

	public void SetRelease()
	{
		// Every slot is passed to Model.Delete and DeleteEffect, empty ones included.
		for( int i = 0; i < m_ModelSpirit.Length; i++ ){
			Model.Delete( m_ModelSpirit[i] );
			m_ModelSpirit[i] = null;
		}
		for( int i = 0; i < m_Effect.Length; i++ ){
			EffectManager.DeleteEffect( m_Effect[i] );
			m_Effect[i] = null;
		}
		m_Runner.Clear();
	}

	/// <summary>
	/// 演出を始める
	/// </summary>
	public void InitStart( BattleDirData.eBattleDirNo dir_no, BattleDirSceneCont.BattleDirModelState[] model_list, int field_width )
	{
		// m_Item can be null. The main runner then has length 0, and the first ContMain removes it
		// and returns true.
		m_Item = BattleDirData.GetDirItem( dir_no );
		m_ModelList = model_list;
		m_FieldWidth = field_width;
		m_Frame = 0;
		m_SkipOk = false;
		// No limit until a _MAXTIME step sets one.
		m_MaxFrame = -1;
		m_Runner.Clear();
		Runner main = new Runner();
		main.m_End = ( m_Item != null ) ? m_Item.GetLength() : 0;
		m_Runner.Add( main );
	}

	/// <summary>
	/// 演出を進める. 終わったらtrue
	/// 最大時間があれば最大時間で、無ければスキップ可の演出はスキップ要求で、スキップ不可の演出は全部のステップを終えたら終わり
	/// </summary>
	public bool ContMain( bool resultendreq )
	{
		// Once _SKIPOK has allowed skipping, the caller's request ends the cutscene before any
		// more steps run.
		if( m_SkipOk && resultendreq ){
			return true;
		}
		// A delay block that ExecStep adds during this loop is appended to the list. It is
		// therefore visited later in the same pass and runs at once if its start frame has already
		// come.
		for( int i = 0; i < m_Runner.Count; i++ ){
			Runner r = m_Runner[i];
			if( r.m_Start > m_Frame ){
				continue;
			}
			// Runs steps back to back within one frame until the runner ends or ExecStep returns
			// false (a callback is not ready or a wait was set).
			while( r.m_Pos < r.m_End && r.m_Start <= m_Frame ){
				if( !ExecStep( r ) ){
					break;
				}
			}
			if( r.m_Pos >= r.m_End ){
				// Steps the index back so the runner that moves into this position is not skipped.
				m_Runner.RemoveAt( i );
				i--;
			}
		}
		// Incremented after the steps run, so a wait of N frames set on frame F resumes on frame
		// F+N.
		m_Frame++;

		// A time limit overrides both other end rules. With m_MaxFrame 90, the call that raises
		// m_Frame to 91 returns true even if runners remain.
		if( m_MaxFrame >= 0 ){
			return m_Frame > m_MaxFrame;
		}
		// A skippable cutscene without a limit ends only through resultendreq; otherwise it ends
		// when every runner, delayed ones included, has finished.
		return !m_SkipOk && m_Runner.Count == 0;
	}

	private int ToFrame( int mode, int count )
	{
		if( mode == BattleDirData.__TIMEMODE_MSEC ){
			return count * AppEnv.GetFrameRate() / 1000;
		}
		return count;
	}

	private Vector3 GetVec( int step, int index, float scale )
	{
		return new Vector3( m_Item.GetArgument( step, index ), m_Item.GetArgument( step, index + 1 ), m_Item.GetArgument( step, index + 2 ) ) * scale;
	}

	private Quaternion GetRot( int step, int index )
	{
		Quaternion rot = new Quaternion();
		rot.eulerAngles = GetVec( step, index, 1.0f );
		return rot;
	}

	private Model GetUnitModel( int index )
	{
		// An index outside m_ModelList, or an empty entry, gives null, so unit steps aimed at it
		// do nothing.
		if( index < 0 || index >= m_ModelList.Length || m_ModelList[index] == null || m_ModelList[index].model == null ){
			return null;
		}
		return m_ModelList[index].model.Body;
	}

	/// <summary>
	/// Looked up by name on every access, so an object named Main Camera must exist whenever a
	/// camera step runs.
	/// </summary>
	private Camera MainCamera{ get{ return GameObject.Find( "Main Camera" ).GetComponent<Camera>(); } }

	// 背景の種類のモデル(城の崩壊はA側・B側とも同じ番号)
	private Model[] GetBgModel( int type )
	{
		// Any type other than the three named ones returns the whole break-model array. BG steps
		// then change every piece, while _CAMERA_BG and _UNIT_POS_OFFSET use only element 0.
		switch( type ){
		case BattleDirData.__BGTYPE_BGMODEL:			return new Model[]{ m_ModelBg.BgModel };
		case BattleDirData.__BGTYPE_IMPERIAL_SIDEA:		return new Model[]{ m_ModelBg.ImperialModel[0] };
		case BattleDirData.__BGTYPE_IMPERIAL_SIDEB:		return new Model[]{ m_ModelBg.ImperialModel[1] };
		default:										return m_ModelBg.ImperialBreakModel;
		}
	}

	// 背景の本来の位置(城は戦場の両端)
	private Vector3 GetBgTruePos( int type )
	{
		// z is half the field length times m_FieldWidth, plus the castle offset. Side A sits at
		// -z, side B at +z, and everything else at the origin.
		float z = BattleDefine.FIELD_OVERALL_LENGTH * m_FieldWidth / 2.0f + BattleDefine.FIELD_IMPERIAL_OFFSET;
		switch( type ){
		case BattleDirData.__BGTYPE_IMPERIAL_SIDEA:		return new Vector3( 0.0f, 0.0f, -z );
		case BattleDirData.__BGTYPE_IMPERIAL_SIDEB:		return new Vector3( 0.0f, 0.0f, z );
		default:										return Vector3.zero;
		}
	}

	/// <summary>
	/// 1ステップ実行する. 待つならfalse
	/// </summary>
	private bool ExecStep( Runner r )
	{
		// s keeps this step's index, because arguments are read relative to it after m_Pos has
		// moved on.
		int s = r.m_Pos;
		int type = m_Item.GetStepType( s );
		Model model;
		// m_Pos advances before the switch so a case can overwrite it: the delay start jumps past
		// its block, and a waiting callback rewinds to s.
		r.m_Pos += GetArgNum( type ) + 1;
		switch( type ){
		case BattleDirData._MAXTIME:
			// A negative count clears the limit. Otherwise argument 0 is the time mode and
			// argument 1 the count.
			m_MaxFrame = ( m_Item.GetArgument( s, 1 ) < 0 ) ? -1 : ToFrame( m_Item.GetArgument( s, 0 ), m_Item.GetArgument( s, 1 ) );
			break;
		case BattleDirData._WAITTIME:
			// Delays only this runner; other runners keep going.
			r.m_Start = m_Frame + ToFrame( m_Item.GetArgument( s, 0 ), m_Item.GetArgument( s, 1 ) );
			break;
		case BattleDirData._SKIPOK:
			m_SkipOk = m_Item.GetArgument( s, 0 ) != 0;
			break;
		case BattleDirData._DELAY_START:
			{
				// 対応する _DELAY_END までを遅延ブロックにする
				Runner d = new Runner();
				// Skips the three arguments (id, mode, count) so the block begins at its first
				// inner step.
				d.m_Pos = s + 4;
				d.m_Start = m_Frame + ToFrame( m_Item.GetArgument( s, 1 ), m_Item.GetArgument( s, 2 ) );
				int e = d.m_Pos;
				// Walks step by step, skipping over argument cells, to the _DELAY_END whose id
				// matches argument 0. Blocks with other ids are passed over and later run inside
				// this block.
				while( !( m_Item.GetStepType( e ) == BattleDirData._DELAY_END && m_Item.GetArgument( e, 0 ) == m_Item.GetArgument( s, 0 ) ) ){
					e += GetArgNum( m_Item.GetStepType( e ) ) + 1;
				}
				d.m_End = e;
				m_Runner.Add( d );
				// The parent continues after the _DELAY_END and its one argument, without waiting
				// for the block.
				r.m_Pos = e + 2;
			}
			break;
		case BattleDirData._CALLBACK_CALL:
			// If the indexed callback exists and returns false, the step is rewound and retried
			// next frame. A missing array or entry counts as done.
			if( m_CallBack != null && m_CallBack[m_Item.GetArgument( s, 0 )] != null && !m_CallBack[m_Item.GetArgument( s, 0 )]() ){
				r.m_Pos = s;
				return false;
			}
			break;
		case BattleDirData._LENSFLARE_POS:
			EffectManager.SetLensFlarePos( 0, GetVec( s, 0, SCALE ) );
			break;
		case BattleDirData._FADE:
			switch( m_Item.GetArgument( s, 0 ) ){
			case BattleDirData.__FADEMODE_OUT:		Fader.StartFadeOut();			break;
			case BattleDirData.__FADEMODE_IN:		Fader.StartFadeIn();			break;
			case BattleDirData.__FADEMODE_FASTOUT:	Fader.StartFadeOutFast();		break;
			case BattleDirData.__FADEMODE_FASTIN:	Fader.StartFadeInFast();		break;
			// 5.0f divided by the frame rate is five frames in seconds.
			case BattleDirData.__FADEMODE_OUT_5F:	Fader.StartFadeOut( 5.0f / AppEnv.GetFrameRate() );	break;
			case BattleDirData.__FADEMODE_IN_5F:	Fader.StartFadeIn( 5.0f / AppEnv.GetFrameRate() );	break;
			}
			break;
		case BattleDirData._BG_ENABLE:
		case BattleDirData._BG_POS:
		case BattleDirData._BG_ANG:
		case BattleDirData._BG_POS_TRUEOFFSET:
			// Argument 0 selects the background group; every non-null model in it gets the same
			// change.
			foreach( Model bg in GetBgModel( m_Item.GetArgument( s, 0 ) ) ){
				if( bg == null ){ continue; }
				if( type == BattleDirData._BG_ENABLE ){ bg.Enable = m_Item.GetArgument( s, 1 ) != BattleDirData.__FLAG_OFF; }
				if( type == BattleDirData._BG_POS ){ bg.Position = GetVec( s, 1, SCALE ); }
				if( type == BattleDirData._BG_ANG ){ bg.RotationXYZ = GetVec( s, 1, 1.0f ); }
				// Offset from the castle's home position; side B with offset (0,0,2000) ends up at
				// z+2.
				if( type == BattleDirData._BG_POS_TRUEOFFSET ){ bg.Position = GetBgTruePos( m_Item.GetArgument( s, 0 ) ) + GetVec( s, 1, SCALE ); }
			}
			break;
		case BattleDirData._CAMERA_CHARA:
			model = GetUnitModel( m_Item.GetArgument( s, 0 ) );
			m_CamAnim.SetCameraAnim( m_Item.GetArgument( s, 1 ), ( model != null ) ? model.gameObject : null );
			break;
		case BattleDirData._CAMERA_BG:
			{
				// Only the group's first model is used as the camera base.
				Model bg = GetBgModel( m_Item.GetArgument( s, 0 ) )[0];
				m_CamAnim.StopCameraAnim();
				m_CamAnim.DetachCamera();
				if( bg != null ){
					// The offset is rotated into the background's frame and added to its position,
					// so the camera follows the model's placement and turn.
					m_CamAnim.SetParentRoot( bg.Position + bg.Rotation * GetVec( s, 1, SCALE ), bg.RotationXYZ );
				}
				// Taken unscaled here, unlike _CAMERA_FIELDOFVIEW.
				MainCamera.fieldOfView = m_Item.GetArgument( s, 4 );
			}
			break;
		case BattleDirData._CAMERA_PARENTTRANS:
			// Arguments 0 to 2 are the scaled position and 3 to 5 the angles.
			m_CamAnim.SetParentRoot( GetVec( s, 0, SCALE ), GetVec( s, 3, 1.0f ) );
			break;
		case BattleDirData._CAMERA_DETACH:
			m_CamAnim.DetachCamera();
			break;
		case BattleDirData._CAMERA_TRANS:
			MainCamera.transform.localPosition = GetVec( s, 0, SCALE );
			MainCamera.transform.localEulerAngles = GetVec( s, 3, 1.0f );
			break;
		case BattleDirData._CAMERA_FIELDOFVIEW:
			// Stored times 1000, so 45000 gives 45 degrees.
			MainCamera.fieldOfView = m_Item.GetArgument( s, 0 ) * SCALE;
			break;
		case BattleDirData._CAMERA_PARENTROT:
			m_CamAnim.SetParentRoot_Rot( GetVec( s, 0, 1.0f ) );
			break;
		case BattleDirData._EFFECT_CREATE:
			{
				// Argument 2 picks the unit whose position is added to the offset; if there is no
				// such unit, the offset is absolute.
				int slot = m_Item.GetArgument( s, 0 );
				model = GetUnitModel( m_Item.GetArgument( s, 2 ) );
				Vector3 pos = GetVec( s, 3, SCALE ) + ( ( model != null ) ? model.Position : Vector3.zero );
				// The slot's previous effect is deleted first, so each slot holds at most one.
				EffectManager.DeleteEffect( m_Effect[slot] );
				m_Effect[slot] = EffectManager.CreateEffect( m_Item.GetArgument( s, 1 ), pos, GetRot( s, 6 ) );
			}
			break;
		case BattleDirData._SPIRIT_ENABLE:
		case BattleDirData._SPIRIT_POS:
		case BattleDirData._SPIRIT_ANG:
		case BattleDirData._SPIRIT_SCALE:
		case BattleDirData._SPIRIT_VOICE:
		case BattleDirData._SPIRIT_MOTION:
		case BattleDirData._SPIRIT_EFFECT_NO:
			{
				int no = m_Item.GetArgument( s, 0 );
				// no indexes the placement slot directly.
				model = m_ModelSpirit[no];
				if( model == null ){ break; }
				if( type == BattleDirData._SPIRIT_ENABLE ){ model.Enable = m_Item.GetArgument( s, 1 ) != BattleDirData.__FLAG_OFF; }
				if( type == BattleDirData._SPIRIT_POS ){ model.Position = GetVec( s, 1, SCALE ); }
				if( type == BattleDirData._SPIRIT_ANG ){ model.RotationXYZ = GetVec( s, 1, 1.0f ); }
				if( type == BattleDirData._SPIRIT_SCALE ){ model.transform.localScale = Vector3.one * ( m_Item.GetArgument( s, 1 ) * SCALE ); }
				if( type == BattleDirData._SPIRIT_VOICE ){ ComVoice.SetPlay( ParamCommon.GetSpirit( m_SpiritNo[no] ).GetParam( ParamSpirit.VOICE_NO ), m_Item.GetArgument( s, 1 ) ); }
				if( type == BattleDirData._SPIRIT_MOTION ){ model.PlayMotion( m_Item.GetArgument( s, 1 ), 0.0f, true ); }
				// This effect is not kept in a slot, so SetRelease does not delete it.
				if( type == BattleDirData._SPIRIT_EFFECT_NO ){ EffectManager.CreateEffect( m_Item.GetArgument( s, 1 ), GetVec( s, 2, SCALE ), GetRot( s, 5 ) ); }
			}
			break;
		case BattleDirData._UNIT_POS:
		case BattleDirData._UNIT_POS_OFFSET:
		case BattleDirData._UNIT_ANG:
		case BattleDirData._UNIT_MOT_SOON:
		case BattleDirData._UNIT_MOT_LOOP:
		case BattleDirData._UNIT_MOT_NEXT:
		case BattleDirData._UNIT_MOT_NEXT_LOOP:
		case BattleDirData._UNIT_DETACH:
			{
				int index = m_Item.GetArgument( s, 0 );
				model = GetUnitModel( index );
				if( model == null ){ break; }
				BattleCharModel chara = m_ModelList[index].model;
				// Per-unit offset added to both absolute and background-relative positions.
				Vector3 offset = m_ModelList[index].modeloffset;
				if( type == BattleDirData._UNIT_POS || type == BattleDirData._UNIT_POS_OFFSET ){
					// 演出が置くユニットは表示する(SetDirResult が隠した体. 結果演出はカメラをその体に付けたまま終わるので、
					// 隠れたままだとカメラも消え、リトライやアリーナの次の対戦の InitFunc が "Main Camera" を見つけられない)
					chara.SetCharaEnable( true, true );
					chara.Execute();
				}
				switch( type ){
				case BattleDirData._UNIT_POS:			model.Position = GetVec( s, 1, SCALE ) + offset;	break;
				case BattleDirData._UNIT_POS_OFFSET:
					Model bg = GetBgModel( m_Item.GetArgument( s, 1 ) )[0];
					// Relative to the first background model's position and rotation, or absolute
					// when there is no model.
					model.Position = ( ( bg != null ) ? bg.Position + bg.Rotation * GetVec( s, 2, SCALE ) : GetVec( s, 2, SCALE ) ) + offset;
					break;
				case BattleDirData._UNIT_ANG:			model.RotationXYZ = GetVec( s, 1, 1.0f );	break;
				// The first flag loops the motion. SOON passes true and no blend time; NEXT passes
				// false and a 0.2 blend.
				case BattleDirData._UNIT_MOT_SOON:		chara.PlayMotionQue( (EBattleMotionNo)m_Item.GetArgument( s, 1 ), false, true, 0.0f );	break;
				case BattleDirData._UNIT_MOT_LOOP:		chara.PlayMotionQue( (EBattleMotionNo)m_Item.GetArgument( s, 1 ), true, true, 0.0f );	break;
				case BattleDirData._UNIT_MOT_NEXT:		chara.PlayMotionQue( (EBattleMotionNo)m_Item.GetArgument( s, 1 ), false, false, 0.2f );	break;
				case BattleDirData._UNIT_MOT_NEXT_LOOP:	chara.PlayMotionQue( (EBattleMotionNo)m_Item.GetArgument( s, 1 ), true, false, 0.2f );	break;
				case BattleDirData._UNIT_DETACH:		model.Detach();	break;
				}
			}
			break;
		}
		// Returns false when this step set this runner's start in the future, so the runner stops
		// for this frame.
		return r.m_Start <= m_Frame;
	}

	// ステップの引数の数(演出データにあるステップのみ)
	private static int GetArgNum( int type )
	{
		// Must match the data layout exactly, since every later step is found by adding these
		// counts. Unlisted types, such as _WAITTIME and _MAXTIME (mode, count), take 2.
		switch( type ){
		case BattleDirData._CAMERA_DETACH:			return 0;
		case BattleDirData._SKIPOK:
		case BattleDirData._DELAY_END:
		case BattleDirData._CALLBACK_CALL:
		case BattleDirData._FADE:
		case BattleDirData._CAMERA_FIELDOFVIEW:
		case BattleDirData._UNIT_DETACH:			return 1;
		case BattleDirData._LENSFLARE_POS:
		case BattleDirData._DELAY_START:
		case BattleDirData._CAMERA_PARENTROT:		return 3;
		case BattleDirData._BG_POS:
		case BattleDirData._BG_ANG:
		case BattleDirData._BG_POS_TRUEOFFSET:
		case BattleDirData._SPIRIT_POS:
		case BattleDirData._SPIRIT_ANG:
		case BattleDirData._UNIT_POS:
		case BattleDirData._UNIT_ANG:				return 4;
		case BattleDirData._CAMERA_BG:
		case BattleDirData._UNIT_POS_OFFSET:		return 5;
		case BattleDirData._CAMERA_PARENTTRANS:		return 6;
		case BattleDirData._SPIRIT_EFFECT_NO:		return 8;
		case BattleDirData._CAMERA_TRANS:
		case BattleDirData._EFFECT_CREATE:			return 9;
		default:									return 2;
		}
	}
}
