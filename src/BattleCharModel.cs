/*
 * Wraps one battle unit's display. It holds the body and weapon models handed in by BattleData,
 * plus its own HP bar, target ring, damage marker and lazily created item icons. Positions,
 * facing, the HP ratio and the side all come from the unit info that BattleCalc looks up on every
 * access. Each frame, Update steers the body toward its field position and default facing and
 * starts any queued motion. Update2 then places the overlays, and Execute applies all the
 * visibility flags at once. ModelRelease swaps only the body and weapons, while Delete tears down
 * everything.
 */
using UnityEngine;

/// <summary>
/// バトルのキャラ1体のモデル(本体・武器・HPバー・ターゲットリング・アイテムアイコン・ダメージ表示)
/// </summary>
public class BattleCharModel
{
	// アイテムアイコン(ドロップの色)
	public enum EItemModelType
	{
		blue = 0,
		red,
		green,
		normal,
	}

	const float TURN_SPEED = 30.0f;									// 1フレームの旋回角度
	/// <summary>
	/// Each lane sits at plus or minus FIELD_LANE_SPACE_X, so a full lane change moves about 20
	/// steps at this speed.
	/// </summary>
	const float SLIDE_SPEED = BattleDefine.FIELD_LANE_SPACE_X / 10.0f;	// 1フレームの横移動量
	const int DAMAGE_DISP_FRAME = 15;									// ダメージ表示のフレーム数

	// 演出中はゲーム側からの表示切り替えを受け付けない
	public static bool CharaEnableLock = false;

	BattleCalc m_calc = null;
	int m_unitNo = -1;

	Model m_body = null;
	Model m_weaponL = null;
	Model m_weaponR = null;
	Model m_hpBar = null;
	Model m_targetRing = null;
	Model m_damage = null;
	/// <summary>
	/// Indexed by EItemModelType, with one slot per colour. Slots are created on first use and
	/// reused after that.
	/// </summary>
	Model[] m_item = new Model[4];

	Transform m_transRoot = null;
	Transform m_transWaist = null;
	Transform m_transHead = null;
	Transform m_transHpScale = null;

	bool m_charEnable = false;
	bool m_weaponEnable = false;
	bool m_hpBarEnable = false;
	bool m_targetRingEnable = false;

	/// <summary>
	/// DUMMY means nothing is queued. Only one motion can wait at a time.
	/// </summary>
	EBattleMotionNo m_nextMotion = EBattleMotionNo.DUMMY;	// キューのモーション
	bool m_nextLoop = false;
	float m_nextBrend = 0.2f;

	int m_itemType = -1;			// 表示中のアイテムアイコン
	int m_itemFrame = 0;			// アイテムアイコンの残り表示フレーム
	int m_damageFrame = 0;			// ダメージ表示の残りフレーム

	public float speed = 1.0f;		// ゲーム速度
	public float addSpeed = 0.0f;	// 攻撃速度によるモーション速度の追加
	public bool skillReverse = false;	// スキル後の向きの戻し(旋回しない)
	public bool moveDamageFlag = false;
	public bool avoidFlag = false;		// レーン移動で横に移動中
	public bool modelRotFlag = false;	// 向きを戻す旋回中

	public BattleCharModel( BattleCalc calc, int unitNo )
	{
		m_calc = calc;
		m_unitNo = unitNo;
	}

	/// <summary>
	/// The unit is looked up on every access, so position and side always follow the current battle
	/// state.
	/// </summary>
	BattleUnitInfo Unit{ get{ return m_calc.GetUnitInfo( m_unitNo ); } }

	//----------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------
	public Model Body{ get{ return m_body; } }
	public Model WeaponL{ get{ return m_weaponL; } }
	public Model WeaponR{ get{ return m_weaponR; } }
	public Transform trans_root{ get{ return m_transRoot; } }
	public Transform trans_waist{ get{ return m_transWaist; } }
	public Transform trans_head{ get{ return m_transHead; } }
	public Vector3 ModelPos{ get{ return ( m_body != null ) ? m_body.Position : Vector3.zero; } }

	public bool CharEnable
	{
		get{ return m_charEnable; }
		set{
			if( !CharaEnableLock ){
				m_charEnable = value;
				// Showing or hiding the character through this setter switches the weapons with
				// it.
				m_weaponEnable = value;
			}
		}
	}
	public bool HpBarModelEnable{ get{ return m_hpBarEnable; } set{ m_hpBarEnable = value; } }
	public bool TargetRingModelEnable{ get{ return m_targetRingEnable; } set{ m_targetRingEnable = value; } }

	//----------------------------------------------------------
	// モデルの設定(BattleData が読み込んだモデル)
	//----------------------------------------------------------
	public void SetModel( Model body, Model weapon_l, Model weapon_r )
	{
		// Any previous body and weapons are deleted first, so SetModel can be called again when
		// the opponent changes.
		ModelRelease();
		m_body = body;
		m_weaponL = weapon_l;
		m_weaponR = weapon_r;
		m_body.Label = Unit.id.ToString();
		m_transRoot = GetBoneOrBody( "root" );
		m_transWaist = GetBoneOrBody( "Waist" );
		m_transHead = GetBoneOrBody( "Head" );

		// The overlays are created once per instance and then reused by later SetModel calls.
		if( m_hpBar == null ){
			bool side_a = ( Unit.side == eTeamSide.SIDE_A );
			m_hpBar = CreateModel( side_a ? BattleDefine.MODEL_FILE_HP_BAR : BattleDefine.MODEL_FILE_HP_BAR_E, "hpbar" );
			m_transHpScale = m_hpBar.GetBone( "HPscale" );
			m_targetRing = CreateModel( side_a ? BattleDefine.MODEL_FILE_TARGET_C : BattleDefine.MODEL_FILE_TARGET_E, "target" );
			m_damage = CreateModel( BattleDefine.MODEL_FILE_DAMAGE, "damage" );
		}
		// Weapons are attached before the transform resets. Execute runs last to apply the current
		// visibility to the new models.
		AttachWeaponModel();
		SetDefScale();
		SetDefAngle();
		SetInitPos();
		Execute();
	}

	private static Model CreateModel( string path, string label )
	{
		GameObject obj = ResLoad.ResourcesLoad( path ) as GameObject;
		// A missing resource becomes an empty GameObject, so callers always get a model. New
		// overlays start hidden.
		Model model = Model.Create( ( obj != null ) ? obj : new GameObject( label ), label );
		model.Layer = (int)eLayer.LAYER_3D_MAIN;
		model.Enable = false;
		return model;
	}

	private Transform GetBoneOrBody( string name )
	{
		Transform t = m_body.GetBone( name );
		// Falls back to the body's own transform when a bone is missing, so callers never get
		// null.
		return ( t != null ) ? t : m_body.transform;
	}

	public Transform GetBone( string name )
	{
		return ( m_body != null ) ? m_body.GetBone( name ) : null;
	}

	// 武器を手のボーンに付ける
	public void AttachWeaponModel()
	{
		AttachWeapon( m_weaponL, "Lweapon" );
		AttachWeapon( m_weaponR, "Rweapon" );
	}

	private void AttachWeapon( Model weapon, string bone )
	{
		if( m_body == null || weapon == null ){ return; }
		// Parents the weapon to the hand bone with a zero local offset, so it follows the
		// animation.
		weapon.transform.parent = GetBoneOrBody( bone );
		weapon.transform.localPosition = Vector3.zero;
		weapon.transform.localRotation = Quaternion.identity;
	}

	//----------------------------------------------------------
	// 位置・向き・大きさ
	//----------------------------------------------------------
	// ユニットの位置(x は戦場の座標、レーンとラインで横にずらす)
	private Vector3 GetUnitPos()
	{
		BattleUnitInfo unit = Unit;
		float x = 0.0f;
		// Bosses stay centred at x = 0 and ignore lanes.
		if( unit.kind != EWeaponKind.BOSS ){
			int line = (int)unit.GetLine();
			// The lane picks the side and the line adds an offset. For example, a unit on RANE_1
			// and LINE_1 sits at -FIELD_LANE_SPACE_X - FIELD_LANE_CHARA_SPACE / 3.
			x = ( ( unit.rane == eBattleRane.RANE_1 ) ? -BattleDefine.FIELD_LANE_SPACE_X : BattleDefine.FIELD_LANE_SPACE_X )
				+ ( ( line == (int)eBattleLine.LINE_1 ) ? -1 : line ) * BattleDefine.FIELD_LANE_CHARA_SPACE / 3.0f;
		}
		// Centres the field on zero: a unit at half of field_max_width gets z = 0, and the rest is
		// scaled by FIELD_OVERALL_LENGTH.
		float z = BattleDefine.FIELD_OVERALL_LENGTH * ( unit.x - m_calc.field_max_width / 2.0f );
		return new Vector3( x, 0.0f, z );
	}

	private float GetDefYaw()
	{
		// Side A faces yaw 0 and every other side faces 180.
		return ( Unit.side == eTeamSide.SIDE_A ) ? 0.0f : 180.0f;
	}

	public void SetInitPos()
	{
		if( m_body == null ){ return; }
		m_body.Position = GetUnitPos();
		avoidFlag = false;
	}

	public void SetDefAngle()
	{
		if( m_body == null ){ return; }
		m_body.RotationXYZ = new Vector3( 0.0f, GetDefYaw(), 0.0f );
		modelRotFlag = false;
	}

	public void SetDefScale()
	{
		if( m_body == null ){ return; }
		m_body.transform.localScale = Vector3.one;
	}

	//----------------------------------------------------------
	// モーション
	//----------------------------------------------------------
	// forcing なら今すぐ、そうでなければ今のモーションが終わってから再生する
	public void PlayMotionQue( EBattleMotionNo motionNo, bool loop, bool forcing, float brend )
	{
		if( m_body == null ){ return; }
		// A forced play, or a play while idle, starts at once and clears the queue. Otherwise the
		// single slot is overwritten, so only the latest queued motion survives.
		if( forcing || !m_body.IsPlay ){
			m_nextMotion = EBattleMotionNo.DUMMY;
			m_body.PlayMotion( (int)motionNo, brend, loop );
		}else{
			m_nextMotion = motionNo;
			m_nextLoop = loop;
			m_nextBrend = brend;
		}
	}

	public void StopMotion()
	{
		m_nextMotion = EBattleMotionNo.DUMMY;
		// Stopping also drops the attack-speed bonus added to the playback speed.
		addSpeed = 0.0f;
		if( m_body != null ){
			m_body.StopMotion();
		}
	}

	public bool ChkCurrentMotionIndex( EBattleMotionNo no )
	{
		return ( m_body != null ) && ( m_body.CurrentMotionIndex == (int)no );
	}

	public bool IsPlay()
	{
		// A queued motion counts as still playing, so callers waiting for IsPlay to go false also
		// wait for the queue.
		return ( m_body != null ) && ( m_body.IsPlay || m_nextMotion != EBattleMotionNo.DUMMY );
	}

	public bool IsLoop()
	{
		return ( m_body != null ) && m_body.IsLoop;
	}

	//----------------------------------------------------------
	// HPバー・アイテム・ダメージ
	//----------------------------------------------------------
	public void SubHpBar()
	{
		if( m_transHpScale == null ){ return; }
		BattleUnitInfo unit = Unit;
		// The bar is the clamped life ratio, and a lifeMax of zero shows an empty bar. For
		// example, 30 / 120 gives an x scale of 0.25.
		float per = ( unit.lifeMax > 0 ) ? Mathf.Clamp01( (float)unit.life / unit.lifeMax ) : 0.0f;
		Vector3 scale = m_transHpScale.localScale;
		scale.x = per;
		m_transHpScale.localScale = scale;
	}

	public void SetItemIcon( EItemModelType type )
	{
		m_itemType = (int)type;
		m_itemFrame = (int)BattleDefine.BILLBOARD_DISP_TIME;
		// The type value indexes both the slot array and the file list, in the enum's colour
		// order.
		if( m_item[m_itemType] == null ){
			string[] files = { BattleDefine.MODEL_FILE_ITEM_01, BattleDefine.MODEL_FILE_ITEM_02, BattleDefine.MODEL_FILE_ITEM_03, BattleDefine.MODEL_FILE_ITEM_04 };
			m_item[m_itemType] = CreateModel( files[m_itemType], "item" );
		}
	}

	public void ItemStepReset()
	{
		m_itemType = -1;
		m_itemFrame = 0;
		for( int i = 0; i < m_item.Length; i++ ){
			if( m_item[i] != null ){ m_item[i].Enable = false; }
		}
	}

	// リトライ時のアイテムアイコンの初期化(ラベルをユニットIDにし直す)
	public void InitializeItem( long id )
	{
		ItemStepReset();
		if( m_body != null ){
			m_body.Label = id.ToString();
		}
	}

	public void DamageModelStart( Vector3 pos )
	{
		if( m_damage == null ){ return; }
		m_damage.Position = pos;
		// The damage marker stays visible for 15 calls of Update2.
		m_damageFrame = DAMAGE_DISP_FRAME;
	}

	//----------------------------------------------------------
	// 更新
	//----------------------------------------------------------
	// 出撃中のユニットの位置合わせとモーション
	public void Update()
	{
		if( m_body == null ){ return; }

		// 横移動(レーン移動)
		Vector3 pos = m_body.Position;
		Vector3 target = GetUnitPos();
		float dx = target.x - pos.x;
		// If the target is farther than one step, the model moves one step toward it; otherwise it
		// snaps. For example, a gap of 2.5 steps takes three frames.
		avoidFlag = Mathf.Abs( dx ) > SLIDE_SPEED;
		pos.x = avoidFlag ? pos.x + ( ( dx > 0.0f ) ? SLIDE_SPEED : -SLIDE_SPEED ) : target.x;
		// Depth is snapped directly; only sideways movement is animated.
		pos.z = target.z;
		m_body.Position = pos;

		// 向き
		float yaw = m_body.RotationXYZ.y;
		// Brings the angle gap into the range -180 to 180. For example, with a default of 0 and a
		// yaw of 350, the gap is 10. That is under TURN_SPEED, so the model snaps to 0.
		float diff = ( ( GetDefYaw() - yaw ) % 360.0f + 540.0f ) % 360.0f - 180.0f;	// -180～180
		// skillReverse suppresses the turn and snaps straight to the default facing.
		modelRotFlag = !skillReverse && Mathf.Abs( diff ) > TURN_SPEED;
		m_body.RotationXYZ = new Vector3( 0.0f, modelRotFlag ? yaw + ( ( diff > 0.0f ) ? TURN_SPEED : -TURN_SPEED ) : GetDefYaw(), 0.0f );

		// キューのモーション
		if( !m_body.IsPlay && m_nextMotion != EBattleMotionNo.DUMMY ){
			m_body.PlayMotion( (int)m_nextMotion, m_nextBrend, m_nextLoop );
			m_nextMotion = EBattleMotionNo.DUMMY;
		}
		// Game speed and the attack-speed bonus are applied again every frame, so later changes
		// take effect on the next Update.
		m_body.SetSpeed = speed + addSpeed;
	}

	// HPバー・ターゲットリング・アイテム・ダメージの位置と表示時間
	public void Update2()
	{
		if( m_body == null ){ return; }
		// Uses the overlays without null checks. This relies on SetModel having created them
		// whenever a body is set.
		Vector3 root = m_transRoot.position;
		m_hpBar.Position = m_transHead.position + Vector3.up * 0.5f;
		m_targetRing.Position = root;
		// m_itemType is only guaranteed valid while m_itemFrame is positive, because only
		// SetItemIcon makes the frame count positive.
		if( m_itemFrame > 0 ){
			m_itemFrame--;
			m_item[m_itemType].Position = m_hpBar.Position + Vector3.up * 0.5f;
		}
		if( m_damageFrame > 0 ){
			m_damageFrame--;
		}
	}

	/// <summary>
	/// Bypasses CharaEnableLock and sets the character and weapons independently.
	/// </summary>
	public void SetCharaEnable( bool chara, bool weapon )
	{
		m_charEnable = chara;
		m_weaponEnable = weapon;
	}

	// 表示の反映
	public void Execute()
	{
		if( m_body == null ){ return; }
		m_body.Enable = m_charEnable;
		if( m_weaponL != null ){ m_weaponL.Enable = m_weaponEnable; }
		if( m_weaponR != null ){ m_weaponR.Enable = m_weaponEnable; }
		// Overlays only show while the character itself is visible.
		m_hpBar.Enable = m_charEnable && m_hpBarEnable;
		m_targetRing.Enable = m_charEnable && m_targetRingEnable;
		m_damage.Enable = m_charEnable && m_damageFrame > 0;
		for( int i = 0; i < m_item.Length; i++ ){
			if( m_item[i] != null ){
				// Only the current icon is shown, and only while its frames remain.
				m_item[i].Enable = ( i == m_itemType ) && m_itemFrame > 0;
			}
		}
	}

	//----------------------------------------------------------
	// 削除
	//----------------------------------------------------------
	// 本体と武器のモデルを削除する(アリーナの次の対戦相手の読み込み前)
	public void ModelRelease()
	{
		// The overlays are kept, so the next SetModel reuses them.
		Model.Delete( m_weaponL );
		Model.Delete( m_weaponR );
		Model.Delete( m_body );
		m_weaponL = null;
		m_weaponR = null;
		m_body = null;
		m_nextMotion = EBattleMotionNo.DUMMY;
	}

	public void Delete()
	{
		ModelRelease();
		Model.Delete( m_hpBar );
		Model.Delete( m_targetRing );
		Model.Delete( m_damage );
		for( int i = 0; i < m_item.Length; i++ ){
			Model.Delete( m_item[i] );
			m_item[i] = null;
		}
		m_hpBar = null;
		m_targetRing = null;
		m_damage = null;
		// Once m_calc is cleared, methods that read Unit can no longer be called on this instance.
		m_calc = null;
	}
}
