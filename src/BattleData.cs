/*
 * Builds the models a battle needs from asset bundles and resources. For each unit, LoadCharaModel
 * is polled every frame: it works out the body and weapon asset numbers and polls AssetBundleData
 * until the bundles settle. It then creates the models and hands them to the unit's
 * BattleCharModel. The background is loaded the same way, and the castle objects come from
 * resources. Any asset that is missing or not a GameObject is replaced by one shared inactive
 * placeholder, so model creation never gets null.
 */
using UnityEngine;

/// <summary>
/// バトルで使うモデル(キャラ・背景・帝国オブジェ)の読み込み
/// </summary>
public class BattleData
{
	// unitModelList の項目
	private enum eUnitModel
	{
		BODY = 0,		// 本体のアセット番号
		WEAPON_R,		// 右手の武器モデル番号
		WEAPON_L,		// 左手の武器モデル番号
		NUM,
	}

	BattleCalc m_calc = null;
	/// <summary>
	/// For each unit, this stores the body asset number and the right and left weapon model
	/// numbers; -1 means none.
	/// </summary>
	int[,] m_unitModelList;		// [ユニット][eUnitModel]
	/// <summary>
	/// Created lazily, shared by every placeholder use, and destroyed in Delete.
	/// </summary>
	GameObject m_emptyPrefab = null;	// アセットが無いときの空のモデル

	public BattleData( BattleCalc calc )
	{
		m_calc = calc;
		m_unitModelList = new int[calc.unitLength, (int)eUnitModel.NUM];
	}

	public int[,] unitModelList{ get{ return m_unitModelList; } }

	public void Delete()
	{
		if( m_emptyPrefab != null ){
			Object.Destroy( m_emptyPrefab );
		}
		m_emptyPrefab = null;
		m_unitModelList = null;
		m_calc = null;
	}

	//----------------------------------------------------------
	// キャラ
	//----------------------------------------------------------
	/// <summary>
	/// ユニットの本体と武器のモデルを読み込む. 毎フレーム呼ぶ(読み込み済みならすぐ SUCCESS)
	/// </summary>
	public eLoadStat LoadCharaModel( int ct )
	{
		BattleCharModel char_model = m_calc.GetUnitInfo( ct ).charModel;
		// Once the body exists, later calls return SUCCESS without touching the bundles again.
		if( char_model.Body != null ){
			return eLoadStat.SUCCESS;
		}

		// 人間は兵士モデル(武器の種類とキャラ)と武器、モンスターはキャラ番号の敵モデル
		PlayerDataInfo player = m_calc.GetPlayerData( ct );
		ParamWeapon weapon = ParamCommon.GetWeaponFromWeaponId( player.weaponId );
		ParamChara chara = ParamCommon.GetCharaFromCharaId( player.charId );
		// A kind beyond S_CHARA_DATA becomes -1, which also stops a motion being looked up for it.
		int kind = ( (int)player.kind < BattleDefine.S_CHARA_DATA.Length ) ? (int)player.kind : -1;
		// A unit is treated as human only if its chara kind is below ENEMY_START and its weapon id
		// resolved. Anything else loads as an enemy body with no weapons.
		bool human = player.charaKind < ECharaKind.ENEMY_START && weapon != null;
		AssetBundleDef.eKind body_kind = human ? ComResources.GetSoldierAssetBundleKind() : AssetBundleDef.eKind.MOD_ENEMY;
		if( human ){
			m_unitModelList[ct, (int)eUnitModel.BODY] = ParamCommon.GetCharaBodyOffset( kind, ( chara != null ) ? chara.GetParam( ParamChara.CHARA_UNIQUE_ID ) : 0 );
			m_unitModelList[ct, (int)eUnitModel.WEAPON_R] = weapon.GetParam( ParamWeapon.MODEL_MAIN_NO );
			m_unitModelList[ct, (int)eUnitModel.WEAPON_L] = weapon.GetParam( ParamWeapon.MODEL_SUB_NO );
		}else{
			m_unitModelList[ct, (int)eUnitModel.BODY] = ( chara != null ) ? chara.GetParam( ParamChara.CHARA_NO ) : -1;
			m_unitModelList[ct, (int)eUnitModel.WEAPON_R] = -1;
			m_unitModelList[ct, (int)eUnitModel.WEAPON_L] = -1;
		}

		// 本体と武器のアセットバンドル
		int ret = AssetBundleData.ContReadReq( body_kind, m_unitModelList[ct, (int)eUnitModel.BODY] );
		for( int i = (int)eUnitModel.WEAPON_R; i < (int)eUnitModel.NUM; i++ ){
			// Weapons are only requested once the body is no longer reading or failed, so bundles
			// load one after another across frames. ret ends up holding the status of the last
			// request made.
			if( m_unitModelList[ct, i] >= 0 && ret != (int)AssetBundleLile.eError.READ && ret != (int)AssetBundleLile.eError.FAILE ){
				ret = AssetBundleData.ContReadWeaponModelReq( m_unitModelList[ct, i] );
			}
		}
		// "Not in list" does not stop the load. The model is built, and GetPrefab substitutes the
		// placeholder.
		if( ret == (int)AssetBundleLile.eError.READ ){
			return eLoadStat.WAIT;
		}
		if( ret == (int)AssetBundleLile.eError.FAILE ){
			return eLoadStat.FAILED;
		}

		Model body = CreateModel( AssetBundleData.InitData( body_kind, m_unitModelList[ct, (int)eUnitModel.BODY] ), "body" );
		string motion = null;
		if( human && kind >= 0 ){
			motion = BattleDefine.S_CHARA_DATA[kind].motionFile;
		}else if( !human && (int)player.charaKind < BattleDefine.S_MONSTER_DATA.Length ){
			motion = BattleDefine.S_MONSTER_DATA[(int)player.charaKind].motionFile;
		}
		if( motion != null ){
			// MOD_ANIME id 1 is used in low-texture mode and id 0 otherwise. The motion file picks
			// the asset inside that bundle.
			body.SetAnimation( GetPrefab( AssetBundleData.InitData( motion, AssetBundleDef.eKind.MOD_ANIME, ComUpdate.Instance.LowTextureFg ? 1 : 0 ) ) );
		}
		Model weapon_r = null;
		Model weapon_l = null;
		if( m_unitModelList[ct, (int)eUnitModel.WEAPON_R] >= 0 ){
			weapon_r = CreateModel( AssetBundleData.InitWeaponModelData( m_unitModelList[ct, (int)eUnitModel.WEAPON_R] ), "weapon_r" );
		}
		if( m_unitModelList[ct, (int)eUnitModel.WEAPON_L] >= 0 ){
			weapon_l = CreateModel( AssetBundleData.InitWeaponModelData( m_unitModelList[ct, (int)eUnitModel.WEAPON_L] ), "weapon_l" );
		}
		char_model.SetModel( body, weapon_l, weapon_r );
		return eLoadStat.SUCCESS;
	}

	// アセットが無いときは空のモデルにする(モーションの無い Animation だけを持つ)
	private GameObject GetPrefab( Object prefab )
	{
		// The as cast yields null both for a missing asset and for a non-GameObject asset.
		GameObject obj = prefab as GameObject;
		if( obj == null ){
			if( m_emptyPrefab == null ){
				m_emptyPrefab = new GameObject( "empty_model" );
				// The placeholder carries an Animation with no clips and stays inactive, so it can
				// stand in as an animation source.
				m_emptyPrefab.AddComponent<Animation>();
				m_emptyPrefab.SetActive( false );
			}
			obj = m_emptyPrefab;
		}
		return obj;
	}

	private Model CreateModel( Object prefab, string label )
	{
		Model model = Model.Create( GetPrefab( prefab ), label );
		model.Enable = true;
		model.Layer = (int)eLayer.LAYER_3D_MAIN;
		return model;
	}

	//----------------------------------------------------------
	// 背景
	//----------------------------------------------------------
	/// <summary>
	/// フィールド番号の背景モデルを読み込む. 読み込めたらtrue
	/// </summary>
	public bool LoadBgModel()
	{
		AssetBundleDef.eKind kind = ComUpdate.Instance.LowTextureFg ? AssetBundleDef.eKind.MOD_BG_LOW : AssetBundleDef.eKind.MOD_BG;
		// Only "still reading" waits. A failed or missing background continues with the
		// placeholder.
		if( AssetBundleData.ContReadReq( kind, ComBattle.FieldNo ) == (int)AssetBundleLile.eError.READ ){
			return false;
		}
		m_calc.BgModel.InitializeBgModel( GetPrefab( AssetBundleData.InitData( kind, ComBattle.FieldNo ) ) );
		return true;
	}

	/// <summary>
	/// 帝国オブジェ(城)のモデルを読み込む
	/// </summary>
	public bool LoadOtherModel( bool evileyeFg )
	{
		string[] files = { BattleDefine.MODEL_FILE_IMPERIAL_T, BattleDefine.MODEL_FILE_IMPERIAL_C, BattleDefine.MODEL_FILE_IMPERIAL_P, BattleDefine.MODEL_FILE_IMPERIAL_E };
		string[] break_files = { BattleDefine.MODEL_FILE_IMPERIAL_B_T, BattleDefine.MODEL_FILE_IMPERIAL_B_C, BattleDefine.MODEL_FILE_IMPERIAL_B_P, BattleDefine.MODEL_FILE_IMPERIAL_B_E };
		GameObject[] list = new GameObject[files.Length];
		GameObject[] break_list = new GameObject[files.Length];
		// Index i pairs each intact castle with its broken version, so the two file arrays must
		// stay in the same order.
		for( int i = 0; i < files.Length; i++ ){
			list[i] = LoadResource( files[i] );
			break_list[i] = LoadResource( break_files[i] );
		}

		// 敵に海賊団がいれば海賊の城
		bool pirates = false;
		for( int i = 0; i < m_calc.btlPlayerInfo.Count; i++ ){
			PlayerDataInfo player = m_calc.btlPlayerInfo[i];
			// One side-B pirate unit is enough to switch to the pirate castle.
			if( player.side == eTeamSide.SIDE_B && player.charaKind == ECharaKind.PIRATES ){
				pirates = true;
			}
		}
		m_calc.BgModel.InitializeOtherModel( list, break_list, evileyeFg, pirates );
		// This method finishes in one call and always reports success.
		return true;
	}

	private GameObject LoadResource( string path )
	{
		return GetPrefab( ResLoad.ResourcesLoad( path ) );
	}
}
