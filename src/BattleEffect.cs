/*
 * Drives battle visual effects each frame. Motion callbacks queue play and stop requests into
 * static lists, and Update turns them into EffectManager objects placed at character bones, at
 * opponents or at temple hit points. Update runs tracking first, then skill logos, then creation
 * of queued effects, then staggered delayed copies; only when a BattleCalc is present does it go
 * on to sand smoke, tentacle, sally, temple-damage and queued-sound handling. Spawned objects go
 * into a tracking list that keeps them on a bone, a save list that lets stop requests find them by
 * effect number and unit id, and per-unit logo lists that scale logos in and out and mirror them
 * as 2D status icons. The static lists are shared by every instance, so Initialize has to recreate
 * them after Delete nulls them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// バトルでのエフェクト再生クラス.
/// </summary>
public class BattleEffect {
	// キャラ位置
	private string[] m_nodeList = {
		"root",		// rootモーション
		"Waist",	// キャラの中心位置
		"Lweapon", 	// 左武器
		"Rweapon", 	// 右武器
		"Lhand",	// 左手
		"Rhand",	// 右手
		"Head",		// 頭部
		"Chest2",	// 胸部
		"Lfoot",	// 左足
		"Rfoot",	// 右足
	};
	
	// アニメーション情報
	public class EffectSyncList {
		/// <summary>
		/// Effect table index to spawn. The value -1 makes CreateFunc_Normal expand the unit's
		/// received skill data into fresh requests instead of spawning directly.
		/// </summary>
		public int eff;	// エフェクト
		/// <summary>
		/// Skill effect type copied from the receive data. The OTHER range keys its logo on it, and
		/// it stays -1 for requests queued by CallbackEffectPlay.
		/// </summary>
		public int logo = -1;	// ロゴ
		/// <summary>
		/// Unit id, matched against BattleUnitInfo.id to find the unit a request belongs to; in
		/// stop requests it pairs with eff to pick a saved effect.
		/// </summary>
		public long id = -1;		// ID
		public List<int> target = new List<int>(); 	// ターゲット

		public EffectSyncList(){}
	}
	/// <summary>
	/// Pending play requests, filled by CallbackEffectPlay and by skill expansion, then processed
	/// and cleared once per Update by CreateFunc. The list is static, so motion callbacks can add
	/// to it without an instance.
	/// </summary>
	private static List<EffectSyncList> m_effectSyncList = new List<EffectSyncList>();

	// エフェクト追跡情報
	public class EffectTrackingList {
		public int eff;	// エフェクト
		public long id = -1;		// ID
		public List<int> target = new List<int>(); 	// ターゲット
		/// <summary>
		/// Live effect whose Position and Rotation TrackingFunc rewrites every frame until IsEmpty
		/// reports it gone.
		/// </summary>
		public EffectObject obj;
		
		public EffectTrackingList(){}
	}
	/// <summary>
	/// Effects that follow their unit every frame; TrackingFunc removes an entry once its object is
	/// empty.
	/// </summary>
	private static List<EffectTrackingList> m_effectTracking = new List<EffectTrackingList>();

	// エフェクト遅延情報
	public class EffectDelayList {
		public int eff;	// エフェクト
		public long id = -1;		// ID
		/// <summary>
		/// Index of this copy among MakeNum copies; it scales both the spawn delay and the Y/Z
		/// spread.
		/// </summary>
		public int num;
		/// <summary>
		/// Frames since the copy was queued. CreateDelayFunc increments it before checking, so num
		/// 0 spawns on the first pass.
		/// </summary>
		public int time;
		/// <summary>
		/// Set once the copy has been handled, whether or not anything was spawned, so the cleanup
		/// loop drops it.
		/// </summary>
		public bool deadFlag;

		public EffectDelayList(){}
	}
	/// <summary>
	/// Staggered copies queued by CreateFunc_Normal for effects whose MakeNum is 2 or more.
	/// </summary>
	private static List<EffectDelayList> m_effectDelay = new List<EffectDelayList>();

	// エフェクト保持情報
	public class EffectSaveList {
		public int eff;	// エフェクト
		public long id = -1;		// ID
		/// <summary>
		/// Spawned object; it can be null for SKILL-range requests, whose object goes only to
		/// tracking.
		/// </summary>
		public EffectObject obj;
		
		public EffectSaveList(){}
	}
	/// <summary>
	/// Spawned effects remembered by eff and unit id so stop requests can find them.
	/// ClearEffectSaveList prunes null or empty entries.
	/// </summary>
	private static List<EffectSaveList> m_effectSaveList = new List<EffectSaveList>();

	// エフェクトロゴ情報
	public class EffectLogoList {
		public EffectObject obj;
		/// <summary>
		/// Once set, CreateLogoFunc only shrinks the logo toward zero scale and then deletes it;
		/// nothing clears the flag again.
		/// </summary>
		public bool deadFlag;
		public int deadCount;
		/// <summary>
		/// Skill effect type the logo stands for. It is also the key for the status icons and for
		/// the duplicate check in the OTHER range.
		/// </summary>
		public int skillNo = -1;

		public EffectLogoList(){}
	}
	/// <summary>
	/// Target scale while a logo is shown; SplineLinear moves the current scale toward it by factor
	/// 0.3 per frame.
	/// </summary>
	private UnityEngine.Vector3 m_logo_scale_on = new UnityEngine.Vector3 (1, 1, 1);
	/// <summary>
	/// Target scale for an ending logo; the logo is deleted once its scale magnitude falls below
	/// 0.3.
	/// </summary>
	private UnityEngine.Vector3 m_logo_scale_off = new UnityEngine.Vector3 (0, 0, 0);
	/// <summary>
	/// Parking position for logos, used when the unit is not out or the must-panel is turned off.
	/// </summary>
	private UnityEngine.Vector3 m_logo_pos = new UnityEngine.Vector3 (0, -10, 0);

	/// <summary>
	/// Pending stop requests from CallbackEffectStop. Each eff packs an effect number in its first
	/// three decimal digits and a stop mode in its fourth. ClearEffectSaveList empties this list at
	/// its end, so an unmatched request lasts only one frame.
	/// </summary>
	private static List<EffectSyncList> m_effectDeleteList = new List<EffectSyncList>();

	/// <summary>
	/// Effects started through EffectStart. The handle given to callers is an index into this list,
	/// so ended entries are set to null rather than removed.
	/// </summary>
	private List<EffectObject> m_effectLiat = new List<EffectObject>();
	
	/// <summary>
	/// ターゲットタイプ
	/// </summary>
	private enum eTargetType
	{
		/// <summary>
		/// The values 0 to 3 are compared with EffectTable RangeNo; CreateDelayFunc uses the
		/// literals 0, 1 and 2 for the first three.
		/// </summary>
		THIS,		// 自身
		ENEMY,		// 単体敵
		SKILL,		// 複数グループ
		OTHER		// ロゴのみ
	}
	private BattleBgModel m_bgModel;
	private BattleCalc m_calc;

	// 神殿エフェクト
	private EffectObject m_impEffectObjA;
	private EffectObject m_impEffectObjB;
	/// <summary>
	/// Per-side progress of the temple damage sequence: 0 means nothing shown, 1 the first effect
	/// playing, 2 the first effect gone and 3 the second effect spawned. Nothing in this class
	/// resets it.
	/// </summary>
	private int m_impEffectObjAStep;
	private int m_impEffectObjBStep;

	private EffectObject Debug_obj;

	public const int EFFECT_ID_CRYSTONE = 0;			// スキル発動	
	public const int EFFECT_ID_IMPERIAL_A = 1;			// 神殿被弾a
	public const int EFFECT_ID_IMPERIAL_B = 2;			// 神殿被弾b
	public const int EFFECT_ID_SUNAKEMURI = 5;			// 砂煙
	public const int EFFECT_ID_SYOKU = 4;				// 触手
	public const int EFFECT_ID_INVINCIBLE = 298;		// 無敵
	public const int EFFECT_ID_RECOVERY = 291;			// 回復
	public const int EFFECT_ID_HIT_LOASTONE = 163;		// ロスト石(ロスト消滅エフェクト)
	public const int EFFECT_ID_JUMP = 10;				// ジャンプ

	public BattleEffect(BattleCalc calc)
	{
		// 親クラス設定
		m_calc = calc;
		// The background model comes from the calc, so this constructor enables every calc-guarded
		// step of Update.
		m_bgModel = m_calc.BgModel;
	}

	/// <summary>
	/// With this constructor m_calc stays null, so Update skips every step it guards with a null
	/// check on m_calc.
	/// </summary>
	public BattleEffect(BattleBgModel bg_model) {
		// 親クラス設定
		m_bgModel = bg_model;
	}

	~BattleEffect()
	{

	}

	public void Delete()
	{
		// The static lists are released as well, and every instance shares them; Initialize has to
		// run again before any Update or callback uses them.
		m_calc = null;
		m_bgModel = null;

		// Each entry's target list is cleared and dropped before its slot is nulled and the list
		// itself emptied.
		for (int i=0; i<m_effectSyncList.Count;i++) {
			m_effectSyncList[i].target.Clear();
			m_effectSyncList[i].target = null;
			
			m_effectSyncList[i] = null;
		}
		m_effectSyncList.Clear();
		m_effectSyncList = null;
		
		for (int i=0; i<m_effectTracking.Count;i++) {
			m_effectTracking[i].obj = null;
			m_effectTracking[i].target.Clear();
			m_effectTracking[i].target = null;
			
			m_effectTracking[i] = null;
		}
		m_effectTracking.Clear();
		m_effectTracking = null;
		
		for (int i=0; i<m_effectDelay.Count;i++) {
			m_effectDelay[i] = null;
		}
		m_effectDelay.Clear();
		m_effectDelay = null;
		
		for (int i=0; i<m_effectSaveList.Count;i++) {
			m_effectSaveList[i].obj = null;
			
			m_effectSaveList[i] = null;
		}
		m_effectSaveList.Clear();
		m_effectSaveList = null;
		
		for (int i=0; i<m_effectDeleteList.Count;i++) {
			m_effectDeleteList[i].target.Clear();
			m_effectDeleteList[i].target = null;
			
			m_effectDeleteList[i] = null;
		}
		m_effectDeleteList.Clear();
		m_effectDeleteList = null;
	}

	/// <summary>
	/// 初期化します。
	/// </summary>
	public void Initialize()
	{
		// Fresh lists replace whatever Delete left, including null; the Clear calls that follow
		// act on empty lists.
		m_effectSyncList = new List<EffectSyncList>();
		m_effectTracking = new List<EffectTrackingList>();
		m_effectDelay = new List<EffectDelayList>();
		m_effectSaveList = new List<EffectSaveList>();
		m_effectDeleteList = new List<EffectSyncList>();
		
		m_effectSyncList.Clear ();
		m_effectTracking.Clear ();
		m_effectDelay.Clear ();
		m_effectSaveList.Clear ();
		m_effectDeleteList.Clear ();
	}
	
	/// <summary>
	/// 更新します。
	/// </summary>
	public void Update()
	{
		// Tracking runs before creation, so an effect added to the tracking list this frame is
		// first repositioned on the next Update.
		TrackingFunc ();
		if (m_calc != null) CreateLogoFunc ();
		// CreateFunc consumes and clears the play queue and may add staggered entries.
		// CreateDelayFunc runs next, so a copy with num 0 spawns in the same Update.
		CreateFunc ();
		CreateDelayFunc ();

		// The remaining steps read unit and temple state from m_calc and are skipped without it.
		if (m_calc != null) {
			CreateSmokeFunc();
			
			CreateSyokuFunc ();
			CreateSallyFunc();
			
			CreateImperialFunc();
			
			SkillEffectSeFunc();
		}
	}
	
	/// <summary>
	/// 砂煙.
	/// </summary>
	private void CreateSmokeFunc()
	{
		// Each unit under knockback leaves sand smoke at widening intervals. knockBackCount starts
		// at 0, so the first puff appears at once, and each puff raises the required travel by 3.
		for(int i=0;i<m_calc.unitLength;i++){
			BattleUnitInfo unit = m_calc.GetUnitInfo(i);
			
			if(unit == null) continue;
			if(unit.id == -1) continue;
			
			if(unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK) == true) {
				// Both positions are scaled by 0.0056 and then by 10, so the test is |x -
				// knockBackOld| * 0.056 >= knockBackCount. With knockBackCount 3, the unit must
				// move about 54 units in x since the last puff.
				float x = ((float) unit.x)*0.0056f;
				float knockBackOld = ((float) unit.knockBackOld)*0.0056f;
				
				if (System.Math.Abs(x*10.0f - knockBackOld*10.0f) >= unit.knockBackCount) {
					EffectManager.CreateEffect(EFFECT_ID_SUNAKEMURI, unit.charModel.trans_root.position,unit.charModel.Body.Rotation);
					// Raising the threshold and storing the current x starts the next interval
					// from this point.
					unit.knockBackCount += 3;
					unit.knockBackOld = unit.x;
				}
			} else{
				// Outside knockback the counter resets, so the next knockback produces smoke
				// immediately again.
				unit.knockBackCount = 0;
			}
		}
	}

	/// <summary>
	/// 触手.
	/// </summary>
	private void CreateSyokuFunc()
	{
		for(int i=0;i<m_calc.unitLength;i++){
			BattleUnitInfo unit = m_calc.GetUnitInfo(i);
			
			// Units that are not out are skipped, and any tentacle they already have is left
			// untouched.
			if (unit.goFlag == false) continue;
			if (m_calc.GetPlayerData(i).corpsFlag > 0) {
				//出しが短いキャラ用の駒番
				int id = 1;
				// Without a character id the S_MONSTER_DATA row defaults to 1; otherwise
				// GetParam(2) of the character entry selects the row.
				if(m_calc.GetPlayerData(i).charId >= 0){
					id = ParamCommon.GetCharaFromCharaId(m_calc.GetPlayerData(i).charId).GetParam( 2 );
				}
				if(unit.charModel.Body == null) continue;
				UnityEngine.Quaternion qua = unit.charModel.Body.Rotation;
				UnityEngine.Vector3 vec = unit.charModel.trans_waist.position;
				// The tentacle follows the waist in x and z, but its height is pinned: -100 when
				// contBossFlag is set, 0 otherwise.
				if (m_calc.contBossFlag) {
					vec.y = -100.0f;
				} else {
					vec.y = 0.0f;
				}
				// A new tentacle is spawned only when none exists or the previous one has ended;
				// syokuEffect picks the effect from corpsFlag.
				if (unit.effectObj == null || unit.effectObj.IsEmpty) {
					//触手生成
					unit.effectObj = EffectManager.CreateEffect(BattleDefine.S_MONSTER_DATA[id].syokuEffect.GetSyokuEffect(m_calc.GetPlayerData(i).corpsFlag), vec, qua);
				}else{
					//触手位置更新
					unit.effectObj.Position = vec;
					unit.effectObj.Rotation = qua;
				}
			}
		}
	}

	/// <summary>
	/// 出撃.
	/// </summary>
	private void CreateSallyFunc()
	{
		// Sally effects are handled only while the battle is in its UPDATE state.
		if (m_calc.GameState != BattleCalc.EStateType.UPDATE) return;

		for(int i=0;i<m_calc.unitLength;i++){
			
			BattleUnitInfo unit = m_calc.GetUnitInfo(i);
			//出しが短いキャラ用の駒番
			int id = 1;
			if(m_calc.GetPlayerData(i).charId >= 0){
				id = ParamCommon.GetCharaFromCharaId(m_calc.GetPlayerData(i).charId).GetParam( 2 );
			}
			if (unit != null && unit.charModel != null && unit.charModel.Body != null) {
				UnityEngine.Quaternion qua = unit.charModel.Body.Rotation;
				UnityEngine.Vector3 vec = unit.charModel.trans_root.position;
				
				// When contBossFlag is set, only boss units get a sally effect; the lookup uses
				// unit.id, not the loop index.
				if (m_calc.contBossFlag) {
					if(m_calc.GetPlayerData(unit.id).bossFlag == false) {
						continue;
					}
				}

				//出撃
				if (unit.goFlag == true && unit.oldGoFlag == false) {
					// goFlag true with oldGoFlag false marks the frame a unit goes out. The effect
					// is spawned then, unless a previous one is still present.
					if(unit.effectObj2 == null || unit.effectObj2.IsEmpty){
						unit.effectObj2 = EffectManager.CreateEffect(BattleDefine.S_MONSTER_DATA[id].sallyEffct, vec, qua);
					}
				}

				//移動中
				if(unit.effectObj2 != null && unit.effectObj2.IsAlive){
					// While the effect is alive, it rides along with the unit's root position and
					// body rotation.
					unit.effectObj2.Position = vec;
					unit.effectObj2.Rotation = qua;
				} else {
					// Dropping the ended object lets the next go-out spawn a new one.
					unit.effectObj2 = null;
				}
			}
		}
	}

	private void CreateImperialFunc() {
		// Temple damage effects are skipped entirely in low-texture mode.
		if(ComUpdate.Instance.LowTextureFg) return;

		// Side 0's temple starts its sequence when its HP falls below half: 49 of 100 gives 49.0
		// and passes, while 50 of 100 does not.
		if( ((float)m_calc.GetImperialHp (0)) / ((float)m_calc.GetImperialMaxHp (0))*100.0f < 50.0f ) {
			// The three checks run in order within one call. Step 0 therefore moves to 1
			// immediately, and on the frame the first effect empties, steps 1, 2 and 3 happen
			// together, swapping effect 118 for 119.
			if (m_impEffectObjAStep == 0) {
				UnityEngine.Transform t = m_calc.BgModel.trans_torch_sideA;
				m_impEffectObjA = EffectManager.CreateEffect(118, t.position, t.rotation);
				m_impEffectObjAStep = 1;

			}
			if (m_impEffectObjAStep == 1 && m_impEffectObjA.IsEmpty) {
				EffectManager.DeleteEffect (m_impEffectObjA);
				m_impEffectObjAStep = 2;

			}
			if (m_impEffectObjAStep == 2) {
				UnityEngine.Transform t = m_calc.BgModel.trans_torch_sideA;
				m_impEffectObjA = EffectManager.CreateEffect(119, t.position, t.rotation);
				m_impEffectObjAStep = 3;
			}
		}

		// Side 1 repeats the same sequence on the B torch, but never in a raid.
		if( !m_calc.raidFlag
		    && ((float)m_calc.GetImperialHp (1)) / ((float)m_calc.GetImperialMaxHp (1))*100.0f < 50.0f ) {
			if (m_impEffectObjBStep == 0) {
				UnityEngine.Transform t = m_calc.BgModel.trans_torch_sideB;
				m_impEffectObjB = EffectManager.CreateEffect(118, t.position, t.rotation);
				m_impEffectObjBStep = 1;

			}
			if (m_impEffectObjBStep == 1 && m_impEffectObjB.IsEmpty) {
				EffectManager.DeleteEffect (m_impEffectObjB);
				m_impEffectObjBStep = 2;

			}
			if (m_impEffectObjBStep == 2) {
				UnityEngine.Transform t = m_calc.BgModel.trans_torch_sideB;
				m_impEffectObjB = EffectManager.CreateEffect(119, t.position, t.rotation);
				m_impEffectObjBStep = 3;
			}
		}
	}

	/// <summary>
	/// スキルエフェクトSE管理.
	/// </summary>
	private void SkillEffectSeFunc()
	{
		// se_f is a frame countdown. Each call lowers it by one and plays the sound once it
		// reaches 0, so se_f 3 plays on the third call and se_f 0 on the first.
		for(int i=0;i<m_skillEffSeList.Count;i++){
			if(m_skillEffSeList[i].se_f > 0){
				m_skillEffSeList[i].se_f--;
			}
			if(m_skillEffSeList[i].se_f <= 0){
				if (Sound.Instance != null)
					Sound.Instance.PlaySe(m_skillEffSeList[i].obj, m_skillEffSeList[i].se_no);
			}
		}

		// Played entries are removed. Resetting i to -1 restarts the scan at 0 after each removal,
		// so no shifted entry is skipped.
		for(int i=0;i<m_skillEffSeList.Count;i++){
			if(m_skillEffSeList[i].se_f <= 0){
				m_skillEffSeList.RemoveAt(i);
				i=-1;
			}
		}
	}
	/// <summary>
	/// SE鳴らしリスト登録.
	/// </summary>
	/// <param name="effNo">Eff no.</param>
	/// <param name="obj">Object.</param>
	private void EffectSeAdd(int effNo, UnityEngine.GameObject obj)
	{
		// The shared S_SKILL_EFFECT_DATA entry itself receives the object the sound plays from,
		// and that same entry joins the queue.
		BattleDefine.S_SKILL_EFFECT_DATA[effNo].obj = obj;
		m_skillEffSeList.Add(BattleDefine.S_SKILL_EFFECT_DATA[effNo]);
	}
	/// <summary>
	/// Sounds waiting for their se_f countdown; unlike the effect queues, this list belongs to the
	/// instance.
	/// </summary>
	private List<BattleDefine.SkillEffectData> m_skillEffSeList = new List<BattleDefine.SkillEffectData>();

	/// <summary>
	/// すべてのエフェクトを破棄します。
	/// </summary>
	public void Destroy()
	{
		// バトル用
		EffectManager.DeleteAllEffect();

		// Only the play queue and the tracking list are emptied; the delay, save and delete lists
		// keep their entries.
		m_effectSyncList.Clear();
		m_effectTracking.Clear();
	}

	/// <summary>
	/// エフェクトを停止します。
	/// </summary>
	public void Stop()
	{
		// バトル用
		for (int i = 0; i < m_effectTracking.Count; i++) {
			// Stopped effects stay in the tracking list until TrackingFunc finds them empty.
			if (!m_effectTracking[i].obj.IsEmpty) {
				m_effectTracking[i].obj.Stop();
			}
		}
	}
	
	/// <summary>
	/// 追跡をします。
	/// </summary>
	private void TrackingFunc()
	{
		// バトル用
		for (int a = 0; a < m_effectTracking.Count; a++) {
			// Each tracked effect is matched to the first unit with the same id; an effect with no
			// matching unit is left where it is this frame.
			for(int unit = 0; unit < m_calc.unitLength; unit++){
				BattleUnitInfo unitInfo = m_calc.GetUnitInfo(unit);
				
				if(unitInfo == null) continue;
				if(unitInfo.id == -1) continue;
				
				if (m_effectTracking[a].id == unitInfo.id) {
					// An ended effect breaks out of the unit search; the cleanup loop below then
					// drops it.
					if (m_effectTracking[a].obj.IsEmpty) break;
					
					switch ( EffectManager.EffectTable[m_effectTracking[a].eff].RangeNo ) {
					default:
						break;
					// THIS and SKILL follow the owner's own bone. The call uses the default ENEMY
					// target, which reads the same bone as THIS.
					case (int)eTargetType.THIS:	// 自身
						SetTrackingEffectPosition(unitInfo, a);
						break;
					// ENEMY follows the opposing temple's hit point while the unit attacks the
					// temple, otherwise the bone of the opponent given by vsId.
					case (int)eTargetType.ENEMY:	// 相手
						// ラストアタックか？
						if(unitInfo.imperial == true) {
							SetTrackingEffectPosition(unitInfo, a, true, eTargetType.ENEMY);
						} else {
							if (unitInfo.vsId != -1) {
								BattleUnitInfo vsUnitInfo = m_calc.GetUnitInfo(unitInfo.vsId);
								SetTrackingEffectPosition(vsUnitInfo, a, false, eTargetType.ENEMY);
							}
						}
						break;
					case (int)eTargetType.SKILL:	// 現在スキル
						SetTrackingEffectPosition(unitInfo, a);
						break;
					}
					// 無敵時
					if (m_effectTracking[a].eff == EFFECT_ID_INVINCIBLE) {
						// The invincible effect is deleted as soon as the unit no longer holds the
						// MATCHLESS efficacy; the cleanup loop removes its entry once it reports
						// empty.
						if (unitInfo.skillManeger.SearchReceiveDataEff(eSkillEfficacy.MATCHLESS) == true) {
							
						} else {
							EffectManager.DeleteEffect (m_effectTracking[a].obj);
						}
					}

					// Only the first matching unit is handled for each tracked effect.
					break;
				}
			}
		}

		// バトル用
		for(int i=0;i<m_effectTracking.Count;i++){
			// Restarting at index 0 after every removal keeps the scan correct as entries shift.
			if(m_effectTracking[i].obj.IsEmpty) {
				m_effectTracking.RemoveAt(i);
				i=-1;
			}
		}
	}

	/// <summary>
	/// トラッキング用エフェクトの位置を設定.
	/// </summary>
	/// <param name="unit">Unit.</param>
	/// <param name="syncNo">Sync no.</param>
	/// <param name="impFlag">Imp flag.</param>
	/// <param name="target">Target.</param>
	private void SetTrackingEffectPosition( BattleUnitInfo unit, int syncNo, bool impFlag=false, eTargetType target = eTargetType.ENEMY ) {
		
		// When unit is null or no bone is found, v stays the zero vector and q the all-zero
		// quaternion, and both are still written to the effect at the end.
		UnityEngine.Transform t = null;
		
		// 回転
		UnityEngine.Quaternion q = new UnityEngine.Quaternion(0,0,0,0);
		
		// 位置
		UnityEngine.Vector3 v;
		v = new UnityEngine.Vector3();
		
		if (unit != null) {
			// 神殿
			if( impFlag == false ) {
				// 影響受けるキャラ
				switch (target) {
				case eTargetType.THIS:	// 自身
					// 位置
					t = unit.charModel.GetBone( m_nodeList[EffectManager.EffectTable[m_effectTracking[syncNo].eff].NodeNo]);
					break;
				case eTargetType.ENEMY:	// 相手
					// 位置
					t = unit.charModel.GetBone( m_nodeList[EffectManager.EffectTable[m_effectTracking[syncNo].eff].NodeNo]);
					break;
				}
			} else {
				// The temple target is always the opposite side's temple: a SIDE_A unit uses
				// SIDE_B's hit bone, and every other side uses SIDE_A's.
				if(unit.side == eTeamSide.SIDE_A) {
					t = m_bgModel.GetImperialBone( eTeamSide.SIDE_B, "hit");
				} else {
					t = m_bgModel.GetImperialBone( eTeamSide.SIDE_A, "hit");
				}
			}
		}
		

		if (t != null) {
			// マトリクス行列
			UnityEngine.Matrix4x4 a = UnityEngine.Matrix4x4.identity;
			UnityEngine.Matrix4x4 b = UnityEngine.Matrix4x4.identity;
			UnityEngine.Quaternion c = UnityEngine.Quaternion.identity;

			//回転作成
			UnityEngine.GameObject obj = null;
			// The offset points along the camera's yaw turned by 180 degrees, with pitch and roll
			// zeroed, so it pulls the effect horizontally toward the camera.
			obj = UnityEngine.GameObject.Find("Main Camera");
			if(obj != null){
				UnityEngine.Vector3 eu = obj.transform.rotation.eulerAngles;
				eu.x = 0;					// ↓下からあおる
				eu.y += 180;				// ↓カメラ方向

				eu.z = 0;
				c.eulerAngles = eu;
				
				UnityEngine.Vector3 trans = new UnityEngine.Vector3(0, 0, EffectManager.EffectTable[m_effectTracking[syncNo].eff].Offset);
				b.SetTRS(new UnityEngine.Vector3(0, 0, 0), c, new UnityEngine.Vector3(1, 1, 1));
				a.SetTRS(trans, UnityEngine.Quaternion.identity , new UnityEngine.Vector3(1, 1, 1));
				// b * a rotates the (0, 0, Offset) translation by that yaw, and m03, m13 and m23
				// read back the rotated offset. With camera yaw 0 and Offset 1, the result is (0,
				// 0, -1).
				b = b * a;

				UnityEngine.Vector3 vec;
				vec.x = b.m03;
				vec.y = b.m13;
				vec.z = b.m23;
				//
				v = t.position +vec;
				
				// エフェクトにより回転方向が違う
				if (EffectManager.EffectTable[m_effectTracking[syncNo].eff].TrackingRot == true)
				{
					// デフォルトは親の回転数を計算
					q.eulerAngles += t.rotation.eulerAngles;
				} else {
					// Without TrackingRot, a SIDE_A unit faces yaw 0 and any other side faces yaw
					// 180.
					if (unit == null) {
						q.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
					} else {
						if ( unit.side == eTeamSide.SIDE_A ) {
							q.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
						} else {
							q.eulerAngles = new UnityEngine.Vector3(0, 180, 0);
						}
					}
				}
			} else {
				// With no camera found, the effect sits exactly on the bone; without TrackingRot
				// it takes the body's rotation, whichever side the unit is on.
				v = t.position;
				if (EffectManager.EffectTable[m_effectTracking[syncNo].eff].TrackingRot == true)
				{
					q.eulerAngles += t.rotation.eulerAngles;
				} else {
					if (unit == null) {
						q.eulerAngles = new UnityEngine.Vector3(0, 0, 0);
					} else {
						if ( unit.side == eTeamSide.SIDE_A ) {
							q.eulerAngles = unit.charModel.Body.Rotation.eulerAngles;
						} else {
							q.eulerAngles = unit.charModel.Body.Rotation.eulerAngles;
						}
					}
				}
			}
		}
		
		m_effectTracking[syncNo].obj.Position = v;
		m_effectTracking[syncNo].obj.Rotation = q;
	}

	/// <summary>
	/// スキルロゴを生成.
	/// </summary>
	private void CreateLogoFunc()
	{
		// 全ユニット共通の情報
		for(int uint_no=0;uint_no<m_calc.unitLength;uint_no++){
			// For each unit, the logo list is checked against the unit's received skill data to
			// decide which logos keep showing.
			BattleUnitInfo unit = m_calc.GetUnitInfo(uint_no);
			
			List<EffectLogoList> l = m_calc.GetUnitInfo(uint_no).effLogo;
			//スキルエフェクト管理リスト
			List<BattleSkillManager.SkillReceiveData> d = unit.skillManeger.GetReceiveData();

			int id = 1;
			if(unit.charId >= 0){
				id = ParamCommon.GetCharaFromCharaId(unit.charId).GetParam( 2 );
			}

			for(int a=0;a<l.Count;a++){
				//エフェクト終了フラグ
				bool f = false;
				
				// f stays false only when the loop breaks on a non-soldier entry of the same skill
				// type that is not endless. Every other outcome leaves f true, endless matches
				// included, so only such a match keeps the logo alive.
				for(int n=0;n<d.Count;n++){
					//同じロゴが存在する
					if(d[n].m_EffType == l[a].skillNo && d[n].m_Soldier == false){
						//存在する場合、持続型かどうか
						if(d[n].m_EndlessFg2){
							f = true;
						} else {
							f = false;
							break;
						}
					} else {
						f = true;
					}
				}
				//リストにスキルエフェクトが登録されていない場合
				if(d.Count == 0){
					// With no received data the loop never runs, so the end flag is set here
					// instead.
					f = true;
				}
				// The child's local y starts at the monster's plate offset and drops by 0.2 per
				// list index, so the logo at index 2 sits 0.4 below the first.
				UnityEngine.Vector3 v = new UnityEngine.Vector3();
				
				// 全体の座標位置
				v.y = BattleDefine.S_MONSTER_DATA[id].plateOffset;
				
				// 上にずらす
				v.y = v.y - (a/5.0f);
				
				UnityEngine.Vector3 log = UnityEngine.Vector3.zero;
				UnityEngine.Vector3 ver = UnityEngine.Vector3.zero;
				UnityEngine.Quaternion rot = UnityEngine.Quaternion.identity;
				log = UnityEngine.GameObject.Find("Main Camera").transform.position - unit.charModel.trans_waist.position;
				rot = UnityEngine.Quaternion.LookRotation(log);
				
				UnityEngine.Matrix4x4 an;
				UnityEngine.Matrix4x4 tr;
				UnityEngine.Matrix4x4 mtx;
				
				MathUtil.Matrix44_Identity(out an);
				MathUtil.Matrix44_Identity(out tr);
				MathUtil.Matrix44_Identity(out mtx);
				
				//回転方向
				MathUtil.Matrix44_RotationY(out an, rot.eulerAngles.y);
				
				//移動
				MathUtil.Matrix44_Translation(out tr, unit.charModel.trans_waist.position.x, unit.charModel.trans_waist.position.y, unit.charModel.trans_waist.position.z);
				
				// ver is the translation read back from the product of the waist translation and
				// the yaw toward the camera; it becomes the logo root's position.
				mtx = MathUtil.Matrix44_Multiply(tr, an);
				
				ver = MathUtil.TranslationFromMatrix(mtx);
				
				UnityEngine.Transform trans = l[a].obj.transform.GetChild(0);
				trans.gameObject.layer = 12;
				
					l[a].obj.Position = ver;
					trans.localPosition = v;

					// Visible logos grow toward full scale by factor 0.3 per frame while their x
					// scale is at most 1.
					if(l[a].deadFlag == false){
						if (l[a].obj.Scale.x <= 1) {
							l[a].obj.Scale = MathUtil.SplineLinear(l[a].obj.Scale, m_logo_scale_on, 0.3f);
						}
					}

					// An ending logo is handed to the shrink pass below; a live logo re-adds its
					// 2D status icon every frame.
					if(f == true){
						l[a].deadFlag = true;
					} else {
						AddStateIcon(unit, l[a].skillNo);
					}

					// キャラが生存していない
					if (unit.goFlag == false ) l[a].obj.Position = m_logo_pos;
					// These checks run last, so hiding at m_logo_pos overrides the waist position
					// set above.
					if (m_calc.btlMain.Disp2D.GetSetMustPanelOff() == true ) l[a].obj.Position = m_logo_pos;
			}
		}

		// 全ユニット、ロゴ削除
		for(int uint_no=0;uint_no<m_calc.unitLength;uint_no++){
			BattleUnitInfo unit = m_calc.GetUnitInfo(uint_no);
			List<EffectLogoList> l = m_calc.GetUnitInfo(uint_no).effLogo;
			for(int a=0;a<l.Count;a++){
				//エフェクト終了フラグ
				if(l[a].deadFlag){

					// Ended logos shrink toward zero by factor 0.2 per frame. Once the scale's
					// length is below 0.3, the icon is removed, the effect deleted and the entry
					// dropped, and the scan restarts at 0.
					if (l[a].obj.Scale.x >= 0) {
						l[a].obj.Scale = MathUtil.SplineLinear(l[a].obj.Scale, m_logo_scale_off, 0.2f);
					}

					// 削除
					if(l[a].obj.Scale.magnitude < 0.3f ){
						RemoveStateIcon(unit, l[a].skillNo);
						EffectManager.DeleteEffect(l[a].obj);
						l.RemoveAt(a);
						a=-1;

					}
				}
			}
		}
	}
	
	/// <summary>
	/// 生成をします。
	/// </summary>
	private void CreateFunc()
	{
		// Normal creation runs first; then the play queue is emptied and the save list is pruned
		// and matched against stop requests, all within one Update.
		CreateFunc_Normal();

		m_effectSyncList.Clear();

		ClearEffectSaveList();
	}

	/// <summary>
	/// 通常エフェクト生成
	/// </summary>
	private void CreateFunc_Normal()
	{
		// バトル用
		for (int a = 0; a < m_effectSyncList.Count; a++) {
			// Each queued request goes to the first unit whose id matches; requests with no
			// matching unit are discarded when the queue is cleared.
			for(int unit = 0; unit < m_calc.unitLength; unit++){
				BattleUnitInfo unitInfo = m_calc.GetUnitInfo(unit);

				if(unitInfo == null) continue;
				if(unitInfo.id == -1) continue;

				if (m_effectSyncList[a].id == unitInfo.id) {
					// バトル用
					EffectObject effectObj = null;

					// eff -1 expands the unit's received skill data: each non-soldier entry adds
					// up to two requests, one for effA_no and one for effB_no, each only once
					// thanks to the m_SkillEff and m_SkillEffIcon flags. The outer loop re-reads
					// Count, so these appended requests are handled later in this same call.
					if (m_effectSyncList[a].eff == -1) {
						System.Collections.Generic.List<BattleSkillManager.SkillReceiveData> data
							= unitInfo.skillManeger.GetReceiveData ();

						// エフェクトの数だけ作る
						for(int num=0;num<data.Count;num++){

							if(data[num].m_Soldier == true) continue;

							if (BattleDefine.S_SKILL_EFFECT_DATA[data[num].m_EffType].effA_no != -1 && data[num].m_SkillEff == false) {
								data[num].m_SkillEff = true;
								data[num].m_EffectOnce = false;
								EffectSyncList addWork = new EffectSyncList();
								
								addWork.eff	= BattleDefine.S_SKILL_EFFECT_DATA[data[num].m_EffType].effA_no;
								addWork.logo = data[num].m_EffType;
								addWork.id	= unitInfo.id;
								
								// SE
								if (data[num].m_SkillSe == false) {
									// Each receive entry queues its sound at most once for the A
									// effect and once for the B effect.
									data[num].m_SkillSe = true;
									EffectSeAdd (data[num].m_EffType, unitInfo.charModel.Body.gameObject);
								}
									
								m_effectSyncList.Add(addWork);
							}
							if (BattleDefine.S_SKILL_EFFECT_DATA[data[num].m_EffType].effB_no != -1 && data[num].m_SkillEffIcon == false) {
								data[num].m_SkillEffIcon = true;
								EffectSyncList addWork = new EffectSyncList();
								
								addWork.eff	= BattleDefine.S_SKILL_EFFECT_DATA[data[num].m_EffType].effB_no;
								addWork.logo = data[num].m_EffType;
								addWork.id	= unitInfo.id;
								
								// SE
								if (data[num].m_SkillSeIcon == false) {
									data[num].m_SkillSeIcon = true;
									EffectSeAdd (data[num].m_EffType, unitInfo.charModel.Body.gameObject);
								}
								
								m_effectSyncList.Add(addWork);
							}
						}
						// スキル効果エフェクトの生成は他エフェクトの影響受けない処理
						break;
					}
					// Effects with MakeNum of 2 or more are not spawned here; instead, MakeNum
					// delay entries with num 0 to MakeNum-1 are queued. With MakeNum 3 and
					// MakeDelay 5, the copies appear at time 1, 5 and 10.
					if (EffectManager.EffectTable [m_effectSyncList [a].eff].MakeNum >= 2) {
						for (int num = 0; num < EffectManager.EffectTable [m_effectSyncList [a].eff].MakeNum; num++) {
							EffectDelayList work = new EffectDelayList ();
						
							work.eff = m_effectSyncList [a].eff;
							work.id = m_effectSyncList [a].id;
							work.num = num;
							m_effectDelay.Add (work);
						}
						// 遅延エフェクトの生成は、もちろん他エフェクトの影響受けない処理
						break;
					}
					switch ( EffectManager.EffectTable[m_effectSyncList[a].eff].RangeNo ) {
					default:
						break;
					case (int)eTargetType.THIS:	// 自身
						// クリアエフェクト用
						if (m_effectSyncList[a].eff == 89 && unitInfo.criticalFlag == true) {
							// The queued request itself is rewritten, so the later tracking and
							// save steps record 350 as the effect.
							m_effectSyncList[a].eff = 350;
						}

						// 位置
						effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, false, eTargetType.THIS);
						break;
					case (int)eTargetType.ENEMY:	// 相手
						// ラストアタックか？
						if(unitInfo.rangeAtkTarget.Count > 0) {
							// Range-attack targets are handled in turn: -1 slots are skipped, and
							// 100 is handled as the opposing temple. effectObj is overwritten for
							// each target, so only the last spawned object goes on to tracking and
							// saving.
							for (int r=0; r < unitInfo.rangeAtkTarget.Count; r++) {
								if (unitInfo.rangeAtkTarget[r] == -1) continue;

								// 神殿
								if (unitInfo.rangeAtkTarget[r] == 100) {
									// 友軍か？
									if( unitInfo.side == eTeamSide.SIDE_A ) {
										// For temple targets, a SIDE_A unit skips
										// EFFECT_ID_IMPERIAL_B and a SIDE_B unit skips
										// EFFECT_ID_IMPERIAL_A; unit targets skip both temple
										// effects.
										if (m_effectSyncList[a].eff == EFFECT_ID_IMPERIAL_B) {
											continue;
										}
										// 位置
										effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, true, eTargetType.THIS);

										// BattleMotion.CallbackActionTiming is called only for
										// SIDE_A hits on the temple.
										BattleMotion.CallbackActionTiming("0", "-1", "-1" );

									} else {
										if (m_effectSyncList[a].eff == EFFECT_ID_IMPERIAL_A) {
											continue;
										}
										// 位置
										effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, true, eTargetType.THIS);
									}
								}
								else {
									if (m_effectSyncList[a].eff == EFFECT_ID_IMPERIAL_A || m_effectSyncList[a].eff == EFFECT_ID_IMPERIAL_B) {
										continue;
									}

									BattleUnitInfo vsUnitInfo = m_calc.GetUnitInfo(unitInfo.rangeAtkTarget[r]);

									// 位置
									effectObj = SetCreateEffectPosition(vsUnitInfo, a, unitInfo.side);
								}	
							}
						}
						// ラストアタックか？
						else if(unitInfo.imperial == true) {
							// 友軍か？
							if( unitInfo.side == eTeamSide.SIDE_A ) {
								// The literals 2 and 1 equal EFFECT_ID_IMPERIAL_B and
								// EFFECT_ID_IMPERIAL_A; breaking here leaves effectObj null.
								if (m_effectSyncList[a].eff == 2) {
									break;
								}
								// 位置
								effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, true, eTargetType.THIS);

								BattleMotion.CallbackActionTiming("0", "-1", "-1" );

							} else {
								if (m_effectSyncList[a].eff == 1) {
									break;
								}
								// 位置
								effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, true, eTargetType.THIS);
							}
						} else {
							// Otherwise the effect lands on the opponent's bone, facing 180
							// degrees around from that opponent's body.
							if (unitInfo.vsId != -1) {

								if (m_effectSyncList[a].eff == EFFECT_ID_IMPERIAL_A || m_effectSyncList[a].eff == EFFECT_ID_IMPERIAL_B) {
									break;
								}

								BattleUnitInfo vsUnitInfo = m_calc.GetUnitInfo(unitInfo.vsId);

								// 位置
								effectObj = SetCreateEffectPosition(vsUnitInfo, a, unitInfo.side);
							}	
						}
						break;
						
					case (int)eTargetType.SKILL:	// 現在スキル
						// 位置
						effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, false, eTargetType.THIS);
						
						// 具体的に誰のエフェクトか保存しておく必要あり
						AddTracking( effectObj, a, unitInfo.id ); 
						// SKILL effects are tracked under the owning unit's id. Clearing effectObj
						// stops the shared tracking step below from adding them twice, and the
						// save list gets a null entry that ClearEffectSaveList prunes.
						effectObj = null;
						break;

					case (int)eTargetType.OTHER:	// ロゴのみ
						// A logo is spawned only if the unit has none with the same skill number;
						// it starts at zero scale so CreateLogoFunc can grow it in.
						bool dontCreateFlag = false;
						for(int num=0;num<unitInfo.effLogo.Count;num++){
							if (unitInfo.effLogo[num].skillNo == m_effectSyncList[a].logo) {
								dontCreateFlag = true;
							}
						}
						if (dontCreateFlag == false) {
							// 位置
							effectObj = SetCreateEffectPosition(unitInfo, a, unitInfo.side, false, eTargetType.THIS);
							
							if (effectObj != null) {
								effectObj.Scale = new UnityEngine.Vector3(0, 0, 0);
								EffectLogoList logoWork = new EffectLogoList();
								
								// ロゴリストに登録
								logoWork.obj = effectObj;
								logoWork.skillNo = m_effectSyncList [a].logo;
								unitInfo.effLogo.Add (logoWork);
							}
						}
						break;
					}

					if (m_effectSyncList [a].eff == 60) {
					// Debug_obj keeps the first live object spawned for effect 60 until that
					// object ends.
					if (Debug_obj == null || Debug_obj.IsEmpty) {
						Debug_obj = effectObj;
					}
					}

					// エフェクト追跡情報追加
					AddTracking( effectObj, a); 

					// エフェクト保持リストに登録
					AddEffectSaveList (effectObj, a);
					// Only the first matching unit handles each request.
					break;
				}
			}
		}
	}

	/// <summary>
	/// スキルロゴの発生.
	/// </summary>
	/// <param name="logoNo">Logo no.</param>
	private void AddStateIcon(BattleUnitInfo unit, int logoNo){
		// Maps a skill effect type to the 2D status icon shown while its logo is live; unlisted
		// types add nothing.
		switch (logoNo) {
		case 9:
		case 10:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ATK_UP);
			break;
		case 79:
		case 80:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ATK_DW);
			break;
		case 11:
		case 12:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_DEF_UP);
			break;
		case 81:
		case 82:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_DEF_DW);
			break;
		case 22:	// noramal sleep
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_PARA);
			break;
		case 24:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_SPD_DW);
			break;
		case 26:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_POI);
			break;
		case 49:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_SHIELD);
			break;
		case 64:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_FURY);
			break;
		case 68:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_MIGHTY);
			break;
		case 69:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ZOM);
			break;
		case 14:	// baind
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ASPD_UP);
			break;
		case 113: 	// fatigue
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ASPD_DW);
			break;
		case 15:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_SPD_UP);
			break;
		case 19:
		case 20:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_HEAL_UP);
			break;
		case 62:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_MINI);
			break;
		case 60:
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_DEATH);
			break;
		case 78:	// dead burn acc
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_COST_DW);
			break;
		case 84:	// posion
			m_calc.btlMain.Disp2D.AddStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_POI);
			break;
		default:

			break;
		}
	}
	private void RemoveStateIcon(BattleUnitInfo unit, int logoNo){
		// Mirrors AddStateIcon, except that 88 and 89 also remove the attack-up and defence-up
		// icons.
		switch (logoNo) {
		case 9:
		case 10:
		case 88:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ATK_UP);
			break;
		case 79:
		case 80:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ATK_DW);
			break;
		case 11:
		case 12:
		case 89:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_DEF_UP);
			break;
		case 81:
		case 82:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_DEF_DW);
			break;
		case 22:	// normal sleep
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_PARA);
			break;
		case 24:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_SPD_DW);
			break;
		case 26:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_POI);
			break;
		case 49:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_SHIELD);
			break;
		case 64:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_FURY);
			break;
		case 68:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_MIGHTY);
			break;
		case 69:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ZOM);
			break;
		case 14:	// baind
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ASPD_UP);
			break;
		case 113: 	// fatigue
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_ASPD_DW);
			break;
		case 15:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_SPD_UP);
			break;
		case 19:
		case 20:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_HEAL_UP);
			break;
		case 62:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_MINI);
			break;
		case 60:
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_DEATH);
			break;
		case 78:	// dead burn acc
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_COST_DW);
			break;
		case 84:		// posion
			m_calc.btlMain.Disp2D.RemoveStateIcon(unit.id, BattleDispState.eCharaStatusIcon.ICO_BTL_ST_POI);
			break;
		default:
			
			break;
		}
	}

	/// <summary>
	/// Adds the tracking.追跡を追加します
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="i">The index.</param>
	/// <param name="id">Identifier.</param>
	private void AddTracking(EffectObject obj, int i, long id = -1)
	{
		// Nothing is tracked for a null object or when the table entry has Tracking off. id -1
		// means the unit id is taken from the queued request.
		if (obj != null && EffectManager.EffectTable[m_effectSyncList[i].eff].Tracking == true) {
			if (id == -1) {
				EffectTrackingList work = new EffectTrackingList ();
			
				work.eff = m_effectSyncList [i].eff;
				work.id = m_effectSyncList [i].id;
				work.obj = obj;
				m_effectTracking.Add (work);
			} else {
				EffectTrackingList work = new EffectTrackingList ();
			
				work.eff = m_effectSyncList [i].eff;
				work.id = id;
				work.obj = obj;
				m_effectTracking.Add (work);
			}
		}
	}

	/// <summary>
	/// エフェクト保持リストに登録.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="i">The index.</param>
	private void AddEffectSaveList(EffectObject obj, int i)
	{
		// Null objects are stored too; ClearEffectSaveList removes them on its first pass.
		EffectSaveList work = new EffectSaveList ();

		work.eff = m_effectSyncList [i].eff;
		work.id = m_effectSyncList [i].id;
		work.obj = obj;
		m_effectSaveList.Add (work);
	}
	/// <summary>
	/// エフェクト保持リストをクリアする.
	/// </summary>
	private void ClearEffectSaveList()
	{
		// 存在しないエフェクトは破棄
		for(int i=0;i<m_effectSaveList.Count;i++)
		{	
			// Entries whose object is gone are removed, restarting the scan at 0 after each
			// removal.
			if (m_effectSaveList [i].obj == null || m_effectSaveList [i].obj.IsEmpty == true) {
				m_effectSaveList.RemoveAt(i);
				i=-1;
			}
		}
		
		// 削除リストに登録されているエフェクトを削除する
		for(int a=0;a<m_effectDeleteList.Count;a++){
			for(int i=0;i<m_effectSaveList.Count;i++){
				// The stop code is formatted to four digits: 1231 gives effect 123 with mode 1,
				// and 451 becomes "0451", giving effect 45 with mode 1.
				string target     = m_effectDeleteList[a].eff.ToString("d4");
				int numberTarget  = int.Parse (target.Substring(0,3));
				int lifeSpotTarget= int.Parse (target.Substring(3,1));
				if (numberTarget == m_effectSaveList[i].eff && m_effectDeleteList[a].id == m_effectSaveList[i].id) {
					// 即座に削除
					if(lifeSpotTarget == 0){
						// Mode 0 deletes the effect at once. Any other mode turns off looping and
						// emission on the first particle system found under the object's parent,
						// so the effect fades out by itself.
						EffectManager.DeleteEffect(m_effectSaveList[i].obj);
					}
					// エフェクトの終了位置を設定(時間で消えるのを待つ)
					else {
						if (m_effectSaveList[i].obj.Parent != null) {
							UnityEngine.ParticleSystem particle = SearchParticleSystem( m_effectSaveList[i].obj.Parent);
							particle.loop = false;
							particle.enableEmission = false;
						}
					}

					// A matched request is removed and the outer scan restarts, so each request
					// stops at most one saved effect: the first with a matching number and unit
					// id.
					m_effectDeleteList.RemoveAt(a);
					a=-1;
					break;
				}
			}
		}
		
		// 殺しとく
		m_effectDeleteList.Clear();
	}

	/// <summary>
	/// 親トランスフォームよりパーティクルシステムコンポーネントを検索します。
	/// </summary>
	/// <returns>The particle system.</returns>
	/// <param name="parent">Parent.</param>
	private static UnityEngine.ParticleSystem SearchParticleSystem( UnityEngine.Transform parent ) {
		// Searches the transform itself, then its children through GetComponentInChildren, then
		// recurses into each child. UnityEngine.Object's bool conversion treats a missing
		// component as false, and null is returned when nothing is found.
		UnityEngine.ParticleSystem ret = parent.GetComponent<UnityEngine.ParticleSystem>() as UnityEngine.ParticleSystem;
		
		// 見つからなかったので，子を検索する
		if( ret == false ) {
			ret = parent.GetComponentInChildren<UnityEngine.ParticleSystem>() as UnityEngine.ParticleSystem;
		}
		
		// 見つからなかったので，子の "子" を検索する
		if( ret == false )
		{
			for( int i = 0; i < parent.childCount; i++ )
			{
				ret = SearchParticleSystem( parent.GetChild( i ) );
				if( ret )
				break;
			}
		}
		
		// 見つからなかった or 見つかった
		return ret;
	}
	
	/// <summary>
	/// エフェクト生成位置の設定
	/// </summary>
	/// <param name="unit">Unit.</param>
	/// <param name="syncNo">Sync no.</param>
	/// <param name="side">Side.</param>
	/// <param name="impFlag">Imp flag.</param>
	/// <param name="target">Target.</param>
	private EffectObject SetCreateEffectPosition( BattleUnitInfo unit, int syncNo, eTeamSide side, bool impFlag=false, eTargetType target = eTargetType.ENEMY ) {
		UnityEngine.Transform t = null;
		
		// 回転
		UnityEngine.Quaternion q = new UnityEngine.Quaternion(0,0,0,0);
		
		// 位置
		UnityEngine.Vector3 v;
		v = new UnityEngine.Vector3();
		
		EffectObject eObj = null;
		
		// Returns null without spawning when the unit, its model or its body is missing, when no
		// bone is found, or for a SIDE_A temple hit in a raid.
		if (unit != null && unit.charModel != null  && unit.charModel.Body != null) {
			// 正面のトランスフォーム計算
			if( target == eTargetType.THIS ) {
				// THIS faces the body's direction; other targets face 180 degrees around from it.
				q.eulerAngles = unit.charModel.Body.Rotation.eulerAngles;
			} else {
				q.eulerAngles = new UnityEngine.Vector3(0, 180, 0) + unit.charModel.Body.Rotation.eulerAngles;
			}

			// 神殿
			if( impFlag == false ) {
				// 影響受けるキャラ(セットエフェクト時)
				switch (target) {
				case eTargetType.THIS:	// 自身
					// 位置
					t = unit.charModel.GetBone( m_nodeList[EffectManager.EffectTable[m_effectSyncList[syncNo].eff].NodeNo]);
					break;
				case eTargetType.ENEMY:	// 相手
					// 位置
					t = unit.charModel.GetBone( m_nodeList[EffectManager.EffectTable[m_effectSyncList[syncNo].eff].NodeNo]);
					break;
				}
			} else {
				if(unit.side == eTeamSide.SIDE_A) {
					if (m_calc.raidFlag == false) {
						t = m_bgModel.GetImperialBone( eTeamSide.SIDE_B, "hit");
					}
				} else {
					t = m_bgModel.GetImperialBone( eTeamSide.SIDE_A, "hit");
				}
			}

		}
		if (t != null) {
			// バトル用
			
			//回転作成
			UnityEngine.GameObject obj = null;
			obj = UnityEngine.GameObject.Find("Main Camera");
			if(obj != null){

				UnityEngine.Quaternion c = UnityEngine.Quaternion.identity;
				UnityEngine.Vector3 eu = obj.transform.rotation.eulerAngles;
				eu.x = 0;				// ↓下からあおる
				eu.y += 180;			// ↓カメラ方向

				eu.z = 0;
				c.eulerAngles = eu;
				
				UnityEngine.Vector3 trans = new UnityEngine.Vector3(0, 0, EffectManager.EffectTable[m_effectSyncList[syncNo].eff].Offset);
				
				//ターゲットの個別回転行列
				UnityEngine.Matrix4x4 a;
				UnityEngine.Matrix4x4 b;
				
				MathUtil.Matrix44_Identity(out a);
				MathUtil.Matrix44_Identity(out b);
				
				//回転行列を作る
				MathUtil.Matrix44_RotationY(out a, c.eulerAngles.y);
				
				// A rotation about Y by the camera yaw plus 180 is combined with the (0, 0,
				// Offset) translation; the translation part of the product is added to the bone
				// position.
				MathUtil.Matrix44_Translation(out b, trans.x, trans.y, trans.z);
				
				//回転の軌跡を計算
				UnityEngine.Matrix4x4 m = MathUtil.Matrix44_Multiply(a, b);
				
				//平行移動を取り出し
				UnityEngine.Vector3 vec = MathUtil.TranslationFromMatrix(m);
				//
				v = t.position +vec;
				
				eObj = EffectManager.CreateEffect(m_effectSyncList[syncNo].eff, v, q);
			} else {
				v = t.position;
				eObj = EffectManager.CreateEffect(m_effectSyncList[syncNo].eff, v, q);
			}

		}
		
		return eObj;
	}

	/// <summary>
	/// 遅延エフェクト生成.
	/// </summary>
	private void CreateDelayFunc() {
		// 位置
		UnityEngine.Transform t;

		// 回転
		UnityEngine.Quaternion q = new UnityEngine.Quaternion(0,0,0,0);
		
		// 位置
		UnityEngine.Vector3 v;
		v = new UnityEngine.Vector3();

		// 時間
		for (int i = 0; i < m_effectDelay.Count; i++)
		{
			// Every pending copy ages by one frame per Update before the spawn check.
			m_effectDelay[i].time += 1;
		}

		// 生成
		for(int effectNo=0;effectNo<m_effectDelay.Count;effectNo++){
			for(int unit = 0; unit < m_calc.unitLength; unit++){
				BattleUnitInfo unitInfo = m_calc.GetUnitInfo(unit);

				if(unitInfo == null) continue;
				if(unitInfo.id == -1) continue;
				if (m_effectDelay[effectNo].deadFlag == true) continue;

				// A copy spawns when time reaches MakeDelay times num and a unit with its id
				// exists; copies whose unit id is never found stay queued.
				if (m_effectDelay[effectNo].id == unitInfo.id && m_effectDelay[effectNo].time >= (EffectManager.EffectTable [m_effectDelay [effectNo].eff].MakeDelay*m_effectDelay[effectNo].num) ) {

					if (unitInfo.side == eTeamSide.SIDE_A) {
						q.eulerAngles = unitInfo.charModel.Body.Rotation.eulerAngles;
					} else {
						q.eulerAngles = unitInfo.charModel.Body.Rotation.eulerAngles;
					}

					// The copy is marked handled before the range switch, so a break that skips
					// spawning still drops it.
					m_effectDelay[effectNo].deadFlag = true;
				
					switch ( EffectManager.EffectTable[m_effectDelay[effectNo].eff].RangeNo) {
					default:
						break;
					case 0:
						// 影響受けるキャラ
						t = unitInfo.charModel.GetBone( m_nodeList[EffectManager.EffectTable[m_effectDelay[effectNo].eff].NodeNo]);
						
						// 位置
						v = t.position;
						// Here Offset shifts world x directly, unlike the camera-based offset of
						// the other placement paths.
						v.x += EffectManager.EffectTable[m_effectDelay[effectNo].eff].Offset;
						
						// 乱数を設定しているかどうか
						if(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeRandom){
							// With MakeRandom, each axis adds a random integer from
							// MathUtil.RandNextInt, called with MakeY or MakeZ times num in
							// hundredths, scaled back by 0.01; MakeY 0.5 with num 2 passes 100.
							// Without it, the copy moves by exactly MakeY*num and MakeZ*num, which
							// is 1.0 in that example.
							int pNumY = (int)(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeY * (float)m_effectDelay[effectNo].num * 100.0f);
							int pNumZ = (int)(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeZ * (float)m_effectDelay[effectNo].num * 100.0f);
							
							v.y += ((float)MathUtil.RandNextInt(pNumY)) * 0.01f;
							v.z += ((float)MathUtil.RandNextInt(pNumZ)) * 0.01f;
						} else {
							v.y += EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeY * (float)m_effectDelay[effectNo].num;
							v.z += EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeZ * (float)m_effectDelay[effectNo].num;
						}
						
						EffectManager.CreateEffect(m_effectDelay[effectNo].eff, v, q);
						break;
					// Range 1 places copies on the opposing temple during a temple attack and
					// otherwise on the opponent's bone, with the same side filters as
					// CreateFunc_Normal; range 2 spawns nothing.
					case 1:
						// ラストアタックか？
						if(unitInfo.imperial == true) {
							// 友軍か？
							if( unitInfo.side == eTeamSide.SIDE_A ) {
								if (m_effectDelay[effectNo].eff == EFFECT_ID_IMPERIAL_B) {
									break;
								}
								// 位置
								t = m_bgModel.GetImperialBone( eTeamSide.SIDE_B, "hit");
							} else {
								if (m_effectDelay[effectNo].eff == EFFECT_ID_IMPERIAL_A) {
									break;
								}
								// 位置
								t = m_bgModel.GetImperialBone( eTeamSide.SIDE_A, "hit");
							}

							// 位置
							v = t.position;
							v.x += EffectManager.EffectTable[m_effectDelay[effectNo].eff].Offset;

							// 乱数を設定しているかどうか
							if(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeRandom){
								int pNumY = (int)(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeY * (float)m_effectDelay[effectNo].num * 100.0f);
								int pNumZ = (int)(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeZ * (float)m_effectDelay[effectNo].num * 100.0f);
								
								v.y += ((float)MathUtil.RandNextInt(pNumY)) * 0.01f;
								v.z += ((float)MathUtil.RandNextInt(pNumZ)) * 0.01f;
							} else {
								v.y += EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeY * (float)m_effectDelay[effectNo].num;
								v.z += EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeZ * (float)m_effectDelay[effectNo].num;
							}

							EffectManager.CreateEffect(m_effectDelay[effectNo].eff, v, q);
						} else {
						
							if (unitInfo.vsId != -1) {
								if (m_effectDelay[effectNo].eff == EFFECT_ID_IMPERIAL_A || m_effectDelay[effectNo].eff == EFFECT_ID_IMPERIAL_B) {
									break;
								}

								// ターゲットユニットの取得
								BattleUnitInfo vsUnitInfo = m_calc.GetUnitInfo(unitInfo.vsId);
								
								// 影響受けるキャラ
								t = vsUnitInfo.charModel.GetBone( m_nodeList[EffectManager.EffectTable[m_effectDelay[effectNo].eff].NodeNo] );
								
								// 位置
								v = t.position;
								v.x += EffectManager.EffectTable[m_effectDelay[effectNo].eff].Offset;
								
								// 乱数を設定しているかどうか
								if(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeRandom){
									int pNumY = (int)(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeY * (float)m_effectDelay[effectNo].num * 100.0f);
									int pNumZ = (int)(EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeZ * (float)m_effectDelay[effectNo].num * 100.0f);
									
									v.y += ((float)MathUtil.RandNextInt(pNumY)) * 0.01f;
									v.z += ((float)MathUtil.RandNextInt(pNumZ)) * 0.01f;
								} else {
									v.y += EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeY * (float)m_effectDelay[effectNo].num;
									v.z += EffectManager.EffectTable[m_effectDelay[effectNo].eff].MakeZ * (float)m_effectDelay[effectNo].num;
								}
								
								EffectManager.CreateEffect(m_effectDelay[effectNo].eff, v, q);
							}
						}
						
						break;
					case 2:
						break;
					}

				}
			}
		}

		// 存在しないエフェクトは破棄
		for(int i = 0; i < m_effectDelay.Count; i++)
		{	
			// Handled copies are removed, restarting the scan at 0 after each removal.
			if (m_effectDelay [i].deadFlag == true) {
				m_effectDelay.RemoveAt(i);
				i=-1;
			}
		}
	}
	
	/// <summary>
	/// BGなどで利用するエフェクトリクエスト
	/// </summary>
	/// <returns>The start.</returns>
	/// <param name="effectNo">Effect no.</param>
	/// <param name="trans">Trans.</param>
	public int EffectStart(int effectNo, UnityEngine.Transform trans) {
		m_effectLiat.Add( EffectManager.CreateEffect( effectNo, trans.position, trans.rotation ) );
		// The returned handle is the list index. EffectEnd clears an entry without shifting
		// later handles.
		return m_effectLiat.Count - 1;
	}
	public int EffectStart_AttachCamera(int effectNo, UnityEngine.Transform trans) {
		m_effectLiat.Add( EffectManager.CreateEffect( effectNo, trans.position, trans.rotation ) );

		UnityEngine.GameObject obj = null;
		obj = UnityEngine.GameObject.Find("Main Camera");
		if(obj != null){
			// Parenting to the main camera makes the effect move with the camera; with no camera
			// found, it stays where it started.
			m_effectLiat[m_effectLiat.Count - 1].Parent = obj.transform;
		}
		return m_effectLiat.Count - 1;
	}
	public void EffectUpdata(int no, UnityEngine.Transform trans) {
		// A handle of -1 or an ended handle is ignored; any other value must be an index returned
		// by EffectStart.
		if ( no == -1 ) return;
		if ( m_effectLiat[no] == null ) return;
		
		m_effectLiat[no].Position = trans.position;
		m_effectLiat[no].Rotation = trans.rotation;
	}
	public void EffectEnd(int no) {
		if ( no == -1 ) return;
		if ( m_effectLiat[no] == null ) return;
		
		// The effect is ended and its slot is set to null, so other handles keep their index.
		EffectManager.DeleteEffect(m_effectLiat[no]);
		m_effectLiat[no] = null;
	}
	
	/// <summary>
	/// CallbackReceiverのモーションからのエフェクト再生、停止用のコールバック関数群
	/// </summary>
	/// <param name="str">String.</param>
	/// <param name="label">エフェクトのエントリ番号</param>
	public static void CallbackEffectPlay (string str, string label)
	{
		// Motion callbacks pass the effect number and unit id as text, and int.Parse and
		// long.Parse throw on non-numeric input. The request waits in the static queue until the
		// next CreateFunc.
		int a     = int.Parse (str);
		long b    = long.Parse (label);

		EffectSyncList work = new EffectSyncList ();

		work.eff = a;
		work.id  = b;
		m_effectSyncList.Add (work);
	}
	public static void CallbackEffectStop (string str, string label)
	{
		// "-1" and strings shorter than five characters queue nothing.
		if (str == "-1") {
		} else {
			if(str.Length < 5){
			} else {
				// Characters 0 to 2 and character 4 form a four-digit code, skipping index 3:
				// "123_1" yields "1231", which ClearEffectSaveList splits into effect 123 and mode
				// 1.
				string target     = str.Substring(0,3)+str.Substring(4,1);
				int numberTarget = -1;
				if( int.TryParse(target, out numberTarget)) {
				} else {
					numberTarget = -1;
				}
				
				long labelnum = -1;
				if( long.TryParse(label, out labelnum)) {
				} else {
					labelnum = -1;
				}
				
				// Codes or labels that fail to parse become -1 and are dropped; only non-negative
				// pairs reach the delete list.
				if(numberTarget >= 0 && labelnum >= 0){
					EffectSyncList work = new EffectSyncList ();
					
					work.eff = numberTarget;
					work.id  = labelnum;
					m_effectDeleteList.Add(work);
				}
			}
		}
	}
}
