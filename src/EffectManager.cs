/*
 * Central singleton that spawns, tracks and removes visual effects, weapon trails, a single lens
 * flare and two billboard field effects. Awake finds or creates the "Effect Root" object, creates
 * the lists, prepares the field effect slots and fills a 512-entry effect table from ParamCommon.
 * Numbered effects are instanced from that table, parented under the root and recorded in
 * m_effectList as EffectObject pairs. Each frame, Update reloads the table when the static request
 * flag is set, counts down each listed effect's deadTime and deletes those that reach zero. The
 * static wrappers forward to private instance methods through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// エフェクト管理クラス
/// エフェクトの管理を行う
internal class EffectManager : SingletonMonoBehaviour<EffectManager>
{
	/// エフェクトプレハブ
	private	EffectData[]	m_effectTable	= null;
	/// <summary>
	/// Trail prefabs indexed by the number passed to CreateTrailEffect; a null slot yields no
	/// trail.
	/// </summary>
	[SerializeField]
	/// 軌跡テーブル
	private	GameObject[]	m_trailTable	= null;
	/// カメラ
	private	GameObject		m_mainCamera	= null;
	/// エフェクト生成先
	private	GameObject		m_effectRoot	= null;

	/// エフェクトリスト
	private	List<EffectObject>	m_effectList	= null;
	/// 軌跡リスト
	private	List<GameObject>	m_trailList		= null;

	/// <summary>
	/// Flare assets selectable by CreateLensFlare; only one flare object, m_lensFlare, exists at a
	/// time.
	/// </summary>
	[SerializeField]
	/// レンズフレアテーブル
	private	Flare[]			m_lensFlareTable	= null;
	/// レンズフレア
	private	GameObject		m_lensFlare			= null;

	/// 場エフェクト
	private	FieldEffect[]			m_fieldEffect			= null;
	/// 場エフェクトのプレハブ相当
	[SerializeField]
	private	Material[]				m_fieldEffectMaterial	= null;

	/// 場エフェクトの種類
	public enum eFieldEffect
	{
		Smoke,
		Twinkle,
		/// <summary>
		/// Num counts the kinds and sizes m_fieldEffect; Create and Delete reject values at or
		/// above it.
		/// </summary>
		Num
	};

	/// 場エフェクト
	private class FieldEffect
	{
		/// <summary>
		/// Mesh component that draws every billboard of one field effect.
		/// </summary>
		public BillboardMesh	billboardMesh;
		/// <summary>
		/// Billboards also added to billboardMesh, kept here until the slot is deleted.
		/// </summary>
		public BillboardModel[]	billboardModel;
	};

	/// エフェクトの設定テーブルを返す
	/// <returns>エフェクトの設定テーブル</returns>
	public static EffectData[] EffectTable{
		get {
			return Instance.m_effectTable;
		}
	}
	
	/// エフェクトの設定テーブルが要求された線を返す。
	/// <returns>エフェクトの設定テーブルが要求された線</returns>
	public static bool InitEffectTableReq{
		// Static, so it can be set without touching Instance; Update consumes it on the next frame
		// by reloading the table and then clearing it.
		set {
			m_initEffectTableReq = value;
		}
		get {
			return m_initEffectTableReq;
		}
	}

	/// エフェクトの設定テーブルが要求された線
	private	static bool m_initEffectTableReq = false;

	/// 位置
	[SerializeField]
	private	Vector3	m_pos	= new Vector3(0.0f, 0.0f, 0.0f);

	/// レンズフレアを返す
	/// <returns>レンズフレア</returns>
	public static GameObject GetLensFlare()
	{
		return Instance.m_lensFlare;
	}

	/// 生成時の初期化処理
	/// エフェクトルートを繋いだり、各リストを初期化します
	void Awake()
	{
		base.Awake();

		// エフェクトの処理はすべて下記のEffectRootの下にぶら下げる。
		m_effectRoot = GameObject.Find("Effect Root");
		if(m_effectRoot == null){
			// 生成済みのゲームオブジェクトを見つけられなかった場合はゲームオブジェクトを生成する
			m_effectRoot = new GameObject("Effect Root");
		}
		// Only the root's own layer is set here; spawned effects get their layers in Create.
		m_effectRoot.layer	= (int)eLayer.LAYER_3D_EFFECT;
		
		m_effectList		= new List<EffectObject>();
		m_trailList			= new List<GameObject>();

		// 場エフェクト初期化
		InitializeFieldEffect();

		// Filled at start-up; later reloads go through InitEffectTableReq.
		InitEffectTable();
	}

	/// エフェクトの設定テーブルを初期化する
	public void InitEffectTable()
	{
		// Existing entries are reused, so a reload overwrites the same EffectData objects rather
		// than replacing them, copying each field from ParamCommon.GetEffect with the same index.
		if (m_effectTable == null) {
			m_effectTable = new EffectData [512];
		}
		for (int i = 0; i < 512; i++) {
			if (m_effectTable [i] == null) {
				m_effectTable [i] = new EffectData ();
			}
			m_effectTable [i].m_effectPrefab	= ParamCommon.GetEffect (i).effectPrefab;	// エフェクト用プレハブ
			m_effectTable [i].m_warpPrefab		= ParamCommon.GetEffect (i).warpPrefab;	// ワープリング用エフェクト用プレハブ
			m_effectTable [i].m_autoDestruct	= ParamCommon.GetEffect (i).autoDestruct;	// 自動で消滅させるか
			m_effectTable [i].m_nodeNo			= ParamCommon.GetEffect (i).nodeNo;
			m_effectTable [i].m_rangeNo			= ParamCommon.GetEffect (i).rangeNo;
			m_effectTable [i].m_offset			= ParamCommon.GetEffect (i).offset;
			m_effectTable [i].m_tracking		= ParamCommon.GetEffect (i).tracking;
			m_effectTable [i].m_trackingRot		= ParamCommon.GetEffect (i).trackingRot;
			m_effectTable [i].m_makeNum			= ParamCommon.GetEffect (i).makeNum;
			m_effectTable [i].m_makeDelay		= ParamCommon.GetEffect (i).makeDelay;
            m_effectTable[i].m_makeZ            = ParamCommon.GetEffect (i).makeZ;
			m_effectTable [i].m_makeY			= ParamCommon.GetEffect (i).makeY;
			m_effectTable [i].m_makeRandom		= ParamCommon.GetEffect (i).makeRandom;
		}
	}

	/// 破棄時に行う処理
	/// エフェクトルートを破棄し、各リストを破棄します
	void OnDestroy()
	{
		// Tracked objects are destroyed through Instance while the lists still exist; the lists
		// are dropped afterwards.
		DeleteAllEffect();
		if(m_effectRoot){
			Destroy(m_effectRoot);
			m_effectRoot		= null;
		}
		m_effectList		= null;
		m_trailList			= null;
	}

	/// 更新処理
	/// パーティクルの更新
	void Update()
	{
		// The flag is cleared only after the reload has run.
		if (m_initEffectTableReq) {
			InitEffectTable();
			m_initEffectTableReq = false;
		}
		if( m_effectList.Count != 0 ){
			for( int i = 0; i < m_effectList.Count; i++ ){
				// The countdown runs only for entries whose main object is set and whose
				// deadTimeFlag is on; an entry holding only a warp object doesn't count down.
				if( m_effectList[ i ].m_effect != null ){
					// アクティブだったら死にまでのタイマー進める
					if( m_effectList[ i ].deadTimeFlag ){
						// Values above 9999, such as the 10000 set by Create, are never
						// decremented, so those effects never expire here.
						if( m_effectList[ i ].deadTime <= 9999 )
						{
							m_effectList[ i ].deadTime--;
						}
					} 
				}
			}
			// Second pass removes expired entries; after each removal i becomes -1 so the scan
			// restarts at index 0 on the shifted list. Example: entries A(0), B(5), C(0): A is
			// removed, the scan restarts and C, now at index 1, is removed next.
			for( int i = 0; i < m_effectList.Count; i++ ){
				// 死にまでのタイマーが終わってたら削除
				if( m_effectList[ i ].deadTime <= 0 ){
					Instance.Delete( m_effectList[ i ] );
					i = -1;
				}
			}
		}
	}
	
	// パーティクルシステム取得
	private ParticleSystem GetParticleSystem( Transform obj )
	{
		// 自身から取得
		ParticleSystem ps = obj.GetComponent<ParticleSystem>();
		
		// 取得できなかっただけの場合
		if ( ps == null ) {
			// 既存のオブジェクトのチャイルド検索
			ps = obj.GetComponentInChildren<ParticleSystem>();
		} 
		
		// 全滅してた場合
		if ( ps == null ) {
			// 再起関数
			for( int i = 0; i < obj.childCount; i++ ) {
				ps = GetParticleSystem(obj.GetChild( i ));
				if ( ps != null ) {
					break;
				}
			}
		}
		
		// システム取得できてたときにエミッタがループだった場合はオートデリートでないのでNULL
		if ( ( ps != null ) && ( ps.loop == true ) ) {
			// A looping emitter never finishes, so it is reported as null; Create treats null as
			// no timed expiry.
			return null;
		} else {
			return ps;
		}
	}

	// -------------------
	/// 出現数
	public static int NumEffect{
		get{
			// Zero before the list exists or after OnDestroy has dropped it.
			return Instance.GetNumEffect();
		}
	}
	/// エフェクトの生成
	/// <param name="prefab">プレハブ</param>
	/// <param name="pos">ポジション</param>
	/// <param name="rot">クォータニオン</param>
	/// <returns>エフェクトコンポーネント</returns>
	public static EffectObject CreateEffect( GameObject prefab, Vector3 pos, Quaternion rot )
	{
		return Instance.Create( prefab, pos, rot );
	}

	/// エフェクトの生成
	/// <param name="effectNo">生成するエフェクトの番号</param>
	/// <param name="pos">ポジション</param>
	/// <param name="rot">クォータニオン</param>
	/// <returns>エフェクトコンポーネント</returns>
	public static EffectObject CreateEffect( int effectNo, Vector3 pos, Quaternion rot )
	{
		return Instance.Create( effectNo, pos, rot );
	}

	/// エフェクトの削除
	/// <param name="effect">エフェクト</param>
	/// <returns></returns>
	public static void DeleteEffect( EffectObject effect )
	{
		Instance.Delete( effect );
	}

	/// エフェクトの削除
	/// <param name="effObj">エフェクトクラス</param>
	/// <param name="obj">エフェクトのゲームオブジェクト</param>
	/// <returns></returns>
	public static void DeleteEffect( EffectObject effObj, GameObject obj )
	{
		Instance.Delete( effObj, obj );
	}

	/// エフェクトの全削除
	/// <returns></returns>
	public static void DeleteAllEffect()
	{
		Instance.DeleteAll(  );
	}

	/// 全エフェクトの死亡タイムの動作フラグをオンオフする
	/// <param name="flag">タイム動作フラグ</param>
	/// <returns></returns>
	public static void DeadTimeFlagEffect( bool flag )
	{
		Instance.DeadTimeFlag( flag );
	}

	// 軌跡---------------------
	/// 軌跡の生成
	public static GameObject CreateTrailEffect( int num, Model model, string boneName )
	{
		return Instance.CreateTrail( num, model, boneName );
	}
	
	/// 軌跡の削除
	public static void DeleteTrailEffect( GameObject trail )
	{
		Instance.DeleteTrail( trail );
	}

	// レンズフレア
	public static void CreateLensFlare( int num )
	{
		Instance.CreateLensFlareSub( num );
	}
	
	public static void DeleteLensFlare()
	{
		Instance.DeleteLensFlareSub();
	}
	
	public static void SetLensFlarePos( int no1, Vector3 position )
	{
		Instance.SetLensFlarePosSub( no1, position );
	}

	// 場エフェクト
	public static void CreateFieldEffect( eFieldEffect effectNo )
	{
		Instance.CreateFieldEffectSub( effectNo );
	}
	
	/// 場エフェクトの削除
	public static void DeleteFieldEffect( eFieldEffect effectNo )
	{
		Instance.DeleteFieldEffectSub( effectNo );
	}

	/// エフェクトの出現数を返す
	/// <returns>エフェクトの出現数</returns>
	private int GetNumEffect()
	{
		return m_effectList != null ? m_effectList.Count : 0;
	}
	/// レイヤーの設定を行う
	/// <param name="obj">対象のゲームオブジェクト</param>
	/// <param name="layer">設定するレイヤー番号</param>
	void SetLayer( GameObject obj, int layer )
	{
		// Recursive, so every descendant gets the layer, not just the root.
		obj.layer	= layer;
		for( int i = 0; i < obj.transform.childCount; i++ ){
			SetLayer( obj.transform.GetChild( i ).gameObject, layer );
		}
	}
	/// エフェクトの生成
	/// <param name="effectNo">生成するエフェクトの番号</param>
	/// <param name="pos">ポジション</param>
	/// <param name="rot">クォータニオン</param>
	/// <returns>エフェクトコンポーネント</returns>
	private EffectObject Create( int effectNo, Vector3 pos, Quaternion rot )
	{
		// An index at or beyond the table length returns null without creating anything.
		if( effectNo >= m_effectTable.Length ){
			return null;
		}
		
		EffectData data		= m_effectTable[ effectNo ];
		
		// One EffectObject holds both the main and the warp-ring instance so they move and are
		// removed together.
		EffectObject obj = new EffectObject();
		
		// メインエフェクト
		if( data.m_effectPrefab != null ){
			// エフェクトの生成
			GameObject eftobj	= (GameObject)GameObject.Instantiate(
				data.m_effectPrefab, pos, rot );
			
			// Cameraと同じレイヤーを設定する
			SetLayer( eftobj, (int)eLayer.LAYER_3D_EFFECT );
			
			// 自動消滅
			if( data.m_autoDestruct ){
				// The destructor component is linked to this EffectObject; when both prefabs are
				// set, both instances share the link.
				EffectAutoDestructor autoDestruct	= eftobj.AddComponent<EffectAutoDestructor>();
				autoDestruct.EffectObject	= obj;
			}
			// エフェクトルートの下にエフェクトを移動
			eftobj.transform.parent	= m_effectRoot.transform;
			 
			// エフェクト管理リストに追加
			obj.m_effect	= eftobj;
		}
		
		// ワープリング用エフェクト
		if( data.m_warpPrefab != null ){
			// エフェクトの生成
			GameObject eftobj	= (GameObject)GameObject.Instantiate(
				data.m_warpPrefab, pos, rot );
			
			// Cameraと同じレイヤーを設定する
			SetLayer( eftobj, (int)eLayer.LAYER_3D_BG );
			
			// 自動消滅
			if( data.m_autoDestruct ){
				// The warp instance was put on LAYER_3D_BG, not the effect layer; it gets the same
				// destructor link as the main instance.
				EffectAutoDestructor autoDestruct	= eftobj.AddComponent<EffectAutoDestructor>();
				autoDestruct.EffectObject	= obj;
			}
			// エフェクトルートの下にエフェクトを移動
			eftobj.transform.parent	= m_effectRoot.transform;
			
			// エフェクト管理リストに追加
			obj.m_warpObject	= eftobj;
		}
		
		// Registered only if at least one instance was made; otherwise null is returned and
		// nothing is tracked.
		if( obj.m_effect != null || obj.m_warpObject != null )
		{
			m_effectList.Add( obj );
			
			// 死に時の初期値、パーティクルシステムが付いていない場合は消えない
			ParticleSystem pSys = GetParticleSystem( obj.transform );
			// GetParticleSystem searches the main instance, or the warp one if there is no main.
			// Null means no particle system or a looping one, so deadTime is raised to 10000,
			// above Update's 9999 limit, and the entry stays until deleted explicitly; otherwise
			// the default lifetime is kept.
			if( pSys == null ) {
				obj.deadTime = 10000;
			}
		}
		else
		{
			// 生成しなかった
			obj = null;
		}
	
		return obj;
	}
	/// エフェクトの生成
	/// <param name="prefab">プレハブ</param>
	/// <param name="pos">ポジション</param>
	/// <param name="rot">クォータニオン</param>
	/// <returns>エフェクトコンポーネント</returns>
	private EffectObject Create( GameObject prefab, Vector3 pos, Quaternion rot )
	{
		// Unlike the numbered overload, this sets the layer on the root object alone, adds an
		// EffectAutoDestructor without linking it to the EffectObject, and skips the particle
		// check, so the default deadTime applies.
		EffectObject obj	= null;

		if( prefab != null ){
			GameObject eftobj	= (GameObject)GameObject.Instantiate( prefab, pos, rot );
			eftobj.layer		= (int)eLayer.LAYER_3D_EFFECT;
			eftobj.AddComponent<EffectAutoDestructor>();
			// エフェクトルートの下にエフェクトを移動
			eftobj.transform.parent	= Instance.m_effectRoot.transform;

			obj					= new EffectObject();
			obj.m_effect		= eftobj;
			obj.m_warpObject	= null;

			Instance.m_effectList.Add( obj );
		}
		return obj;
	}

	/// エフェクトの削除
	/// <param name="effect">エフェクトの設定するゲームオブジェクト</param>
	/// <returns></returns>
	private void Delete( GameObject effect )
	{
		// リストから探す
		for (int i = 0; i < m_effectList.Count; i++) {
			// Only the first entry holding the object is cleared, and it leaves the list once both
			// slots are empty; the object is destroyed whether or not it was found.
			bool found = false;
			EffectObject obj = m_effectList [i];
			if (obj.m_effect == effect) {
				obj.m_effect = null;
				found = true;
			}
			if (obj.m_warpObject == effect) {
				obj.m_warpObject = null;
				found = true;
			}
			if (found) {
				if (obj.IsEmpty) {
					m_effectList.Remove (obj);
					obj = null;
				}
				break;
			}
		}
		
		// エフェクトの削除
		Destroy( effect );
		
	}

	/// エフェクトの削除
	private void Delete( EffectObject effObj )
	{
		// Destroys both instances and drops the entry; a null argument does nothing.
		if ( effObj != null ) {
			effObj.Destroy();
			m_effectList.Remove (effObj);
		}
	}

	/// エフェクトの削除
	/// <param name="effObj">エフェクトクラス</param>
	/// <param name="obj">エフェクトのゲームオブジェクト</param>
	/// <returns></returns>
	private void Delete( EffectObject effObj, GameObject obj )
	{
		// obj is destroyed even when effObj is null or obj matches neither slot; the entry stays
		// listed while its other slot is still in use.
		if( effObj != null ) {
			if( effObj.m_effect == obj ) {
				effObj.m_effect = null;
			}
			if( effObj.m_warpObject == obj ) {
				effObj.m_warpObject = null;
			}
			if( effObj.IsEmpty ) {
				m_effectList.Remove( effObj );
				effObj = null;
			}
		}
		
		// エフェクトの削除
		Destroy( obj );
	}

	/// エフェクトの全削除
	private void DeleteAll(  )
	{
		// Each entry destroys its own instances, then Clear drops them all at once, so nothing is
		// removed during the loop.
		for( int i = 0; i < m_effectList.Count; i++ ){
			EffectObject effObj = m_effectList[ i ];
			effObj.Destroy();
		}
		m_effectList.Clear();
	}

	// 全エフェクトの死亡タイムの動作フラグを設定する
	private void DeadTimeFlag( bool flag )
	{
		// Affects only entries already listed; effects created later start with deadTimeFlag true.
		for( int i = 0; i < m_effectList.Count; i++ ){
			EffectObject effObj = m_effectList[ i ];
			effObj.deadTimeFlag = flag;
		}
	}

	// 軌跡---------------------
	/// 軌跡の生成
	private GameObject CreateTrail( int num, Model model, string boneName )
	{
		// num must be below the trail table length and refer to a non-null prefab; a missing bone
		// also yields null.
		if( num >= m_trailTable.Length ){
			return null;
		}
		if( m_trailTable[ num ] == null ){
			return null;
		}
		Transform	bone	= model.GetBone( boneName );
		if( bone != null ){
			GameObject gameObject	= GameObject.Instantiate( m_trailTable[ num ] ) as GameObject;
			if( gameObject != null ){
				// エフェクトルートの下にエフェクトを移動
				WeaponTrail	trail	= gameObject.GetComponent<WeaponTrail>();
				// The trail follows the bone through m_transform while its own object sits under
				// the effect root; the prefab must carry a WeaponTrail component.
				trail.m_transform					= bone;
				trail.transform.parent	= m_effectRoot.transform;
				
				// Tracked so DeleteTrailEffect can remove it from m_trailList.
				m_trailList.Add( gameObject );
			}
			return gameObject;
		}
		return null;
	}
	
	/// 軌跡の削除
	private void DeleteTrail( GameObject trail )
	{
		if( trail != null ){
			m_trailList.Remove( trail );
			Destroy( trail );
		}
	}
	
	// レンズフレア
	private void CreateLensFlareSub(int num)
	{
		// Any current flare is destroyed first, so at most one exists; an out-of-range index or
		// null slot leaves none.
		DeleteLensFlare();
		if (num < m_lensFlareTable.Length) {
			if (m_lensFlareTable [num] != null) {
				// Lensflareを持つゲームオブジェクトを生成して以下設定
				System.Type[] types = { typeof(LensFlare) };
				// The LensFlare component is added at construction through the type array, then
				// given the chosen flare asset and placed at m_pos.
				m_lensFlare = new GameObject ("LensFlare(" + m_lensFlareTable [num].name + ")", types);
				m_lensFlare.transform.position = m_pos;
				LensFlare lf = m_lensFlare.GetComponent<LensFlare> ();
				lf.flare = m_lensFlareTable [num];
			}
		}
	}
	
	private void DeleteLensFlareSub()
	{
		if (m_lensFlare != null) {
			Destroy(m_lensFlare);
			m_lensFlare = null;
		}
	}
	
	private void SetLensFlarePosSub(int no1, Vector3 position)
	{
		// Moves the single current flare, if one exists.
		if (m_lensFlare)
			m_lensFlare.transform.position = position;
	}
	
	// 場エフェクトの初期化
	private void InitializeFieldEffect()
	{
		if (m_fieldEffect == null) {
			// One slot per kind, each null until CreateFieldEffect fills it.
			m_fieldEffect = new FieldEffect [(int)eFieldEffect.Num];
		}
	}
	
	// 場エフェクトの生成
	private void CreateFieldEffectSub(eFieldEffect effectNo)
	{
		if( effectNo >= eFieldEffect.Num )
			return;
			
		// The billboard mesh gets the Camera on the object named "Main Camera", or null when none
		// is found.
		GameObject	camera	= GameObject.Find( "Main Camera" );
		Camera		childCamera	= null;
		if( camera != null ) {
			childCamera	= camera.GetComponent<Camera>();
		}

		// Billboard count per kind, indexed by eFieldEffect: 500 smoke and 500 twinkle billboards.
		int[]	CreateNum	= { 500, 500 };
	
		// The slot is replaced before the material check, so with an empty material array the slot
		// holds an empty FieldEffect and no object is made.
		FieldEffect	fieldEffect		= m_fieldEffect[ (int)effectNo ]	= new FieldEffect();
		
		System.Type[]	types	= { typeof( BillboardMesh ), typeof( MeshFilter ), typeof( MeshRenderer ) };

		// マテリアルの設定がない場合は作らない
		if( m_fieldEffectMaterial.Length == 0 )
			return;
		
		// m_fieldEffectMaterial needs an entry at the kind's index; its name labels the object.
		GameObject	gameObject	= new GameObject( "FieldEffect(" + m_fieldEffectMaterial[ (int)effectNo ].name + ")", types );
		fieldEffect.billboardMesh	= gameObject.GetComponent<BillboardMesh>();
		fieldEffect.billboardMesh.Initialize( m_fieldEffectMaterial[ (int)effectNo ], childCamera );
		
		gameObject.layer = (int)eLayer.LAYER_3D_EFFECT;
		
		int	num	= CreateNum[ (int)effectNo ];
		
		// Each billboard is initialised, kept in billboardModel and handed to the mesh, which
		// draws them.
		switch( effectNo ) {
		case eFieldEffect.Smoke:
			fieldEffect.billboardModel	= new FieldEffectSmoke[ num ];
			for( int i = 0; i < num; i++ ) {
				FieldEffectSmoke	smoke	= new FieldEffectSmoke();
				smoke.Initialize();
				fieldEffect.billboardModel[ i ]	= smoke;
				fieldEffect.billboardMesh.Add( smoke );
			}
			break;
		case eFieldEffect.Twinkle:
			fieldEffect.billboardModel	= new FieldEffectTwinkle[ num ];
			for( int i = 0; i < num; i++ ) {
				FieldEffectTwinkle	twinkle	= new FieldEffectTwinkle();
				twinkle.Initialize();
				fieldEffect.billboardModel[ i ]	= twinkle;
				fieldEffect.billboardMesh.Add( twinkle );
			}
			break;
		}
	}
	
	/// 場エフェクトの削除
	private void DeleteFieldEffectSub( eFieldEffect effectNo )
	{
		if( effectNo >= eFieldEffect.Num )
			return;
			
		FieldEffect	fieldEffect	= m_fieldEffect[ (int)effectNo ];
		if( fieldEffect == null )
			return;
		
		// The mesh's billboards are cleared with DeleteAll before the slot is emptied; the kind
		// can then be created again.
		if( fieldEffect.billboardMesh != null )
			fieldEffect.billboardMesh.DeleteAll();
		fieldEffect.billboardModel	= null;
		m_fieldEffect[ (int)effectNo ]	= null;
	}
}
