/*
 * Wraps an instantiated prefab as a controllable model. Static Create clones a prefab, adds this
 * component and calls Initialize; after that, most properties act on the whole hierarchy by
 * recursing over child transforms. Clips can be swapped in from another prefab's Animation, and an
 * index of AnimationState entries then drives playback by name or index, while Update recomputes
 * the playing flag each frame. Awake snapshots each renderer's shared materials so that Update can
 * either push modulation and offset colours to shader properties or put the originals back once
 * the colours return to white and black. Bones are found by name to attach other models and
 * effects.
 */
using UnityEngine;

public class Model : MonoBehaviour
{
	// 本体
	private GameObject m_prefab = null;

	// モデル
	private GameObject m_model = null;

	// アニメーション
	private Animation m_animation = null;
	/// <summary>
	/// Clip count captured by InitAnimationInfo; it bounds every index-based motion lookup.
	/// </summary>
	private int m_numMotion;
	/// <summary>
	/// -1 means no current motion; -2 means a motion was started by name and its index is still to
	/// be found lazily by CurrentMotionIndex.
	/// </summary>
	private int m_currentAnimationIndex;
	/// <summary>
	/// States in the Animation's enumeration order, so an index maps to the same state until
	/// InitAnimationInfo rebuilds the array; it is left as it was when the clip count is zero.
	/// </summary>
	private AnimationState[] m_animationState;
	private AnimationState m_currentAnimationState;
	private bool m_enable;
	private bool m_drawBone;
	/// <summary>
	/// Set by PauseMotion; while true, m_motionSpeed holds the speed to restore on resume.
	/// </summary>
	private bool m_pause;
	/// <summary>
	/// Speed to restore after a pause; PlayCurrentMotion, SetSpeed and Start also write it.
	/// </summary>
	private float m_motionSpeed;
	/// <summary>
	/// Recomputed every Update from the current state's wrap mode and time, set by
	/// PlayCurrentMotion and cleared when Enable deactivates the object; the Current* getters
	/// report their empty value while it is false.
	/// </summary>
	private bool m_isPlaying;

	// マテリアル
	private int m_numMaterialOrg;
	/// <summary>
	/// One slot per renderer that has a shared material, in the depth-first order used by
	/// CountMaterial, StoreMaterial and RestoreMaterial.
	/// </summary>
	private Material[] m_materialOrg;
	/// <summary>
	/// Whole shared-material array per renderer, in the same order; RestoreMaterial writes these
	/// back.
	/// </summary>
	private Material[][] m_materialsOrg;

	/// <summary>
	/// Copied onto ModelAttachTracer when attaching, and passed by MotionCallbackHandler to the
	/// battle callbacks.
	/// </summary>
	public string Label{
		get{return m_Label;}
		set{m_Label = value;}
	}
	private string m_Label = string.Empty;
	// 生成
	public static Model Create( GameObject srcPrefab, string label ) {
		// Places the clone at the origin with no rotation and sets the label only when creation
		// succeeded.
		Model model = Create(srcPrefab,Vector3.zero,Quaternion.identity);
		if(model!=null) {
			model.Label = label;
		}
		return model;
	}
	public static Model Create( GameObject srcPrefab) {
		return Create(srcPrefab,Vector3.zero,Quaternion.identity);
	}
	/// <summary>
	/// A null prefab or failed clone yields null. Adding the component to an active object runs its
	/// Awake at once, so the material snapshot is taken before Initialize records the source
	/// prefab.
	/// </summary>
	public static Model Create( GameObject srcPrefab, Vector3 pos, Quaternion rot ){
		if((srcPrefab != null)){
			GameObject model_object = (GameObject)Object.Instantiate( srcPrefab, pos, rot );
			if( model_object != null ){
				Model model = model_object.AddComponent<Model>();
				model.Initialize( srcPrefab );
				return model;
			}
		}
		return null;
	}

	// 破棄
	public static void Delete( Model model ) {
		if( model != null ){
			Destroy( model.gameObject );
		}
	}

	/// <summary>
	/// The source prefab given to Create, not the clone.
	/// </summary>
	public GameObject Prefab{ get{ return m_prefab; } }

	// 座標
	public Vector3 Position {
		get { return m_model.transform.position; }
		set { m_model.transform.position = value; }
	}
	public Vector3 LocalPosition {
		get { return m_model.transform.localPosition; }
		set { m_model.transform.localPosition = value; }
	}

	// 回転
	public Quaternion Rotation {
		get { return m_model.transform.rotation; }
		set { m_model.transform.rotation = value; }
	}
	public Vector3 RotationXYZ {
		get { return m_model.transform.eulerAngles; }
		set { m_model.transform.eulerAngles = value; }
	}
	// 有効／無効
	public bool Enable {
		get { return m_model.activeSelf; }
		set {
			if( m_model.activeSelf != value ){
				m_model.SetActive(value);
				if(!value){
					m_isPlaying = false;
				}
			}
		}
	}

	// 表示／非表示
	public bool Visible {
		get { return m_visible; }
		set {
			if( m_visible != value ){
				SetVisible( m_model, value );
				m_visible = value;
			}
		}
	}
	private bool m_visible = false;
	/// <summary>
	/// Sets MeshRenderer and SkinnedMeshRenderer on obj and recursively on each descendant; other
	/// renderer kinds are left as they are.
	/// </summary>
	private void SetVisible( GameObject obj, bool visible ){
		MeshRenderer mr = obj.GetComponent<MeshRenderer>();
		SkinnedMeshRenderer smr = obj.GetComponent<SkinnedMeshRenderer>();
		if( mr != null ){ mr.enabled = visible; }
		if( smr != null ){ smr.enabled = visible; }
		for( int i = 0; i < obj.transform.childCount; i++ ){
			SetVisible( obj.transform.GetChild(i).gameObject, visible );
		}
	}

	// コリジョンの有効／無効
	public bool ColliderEnable {
		get { return m_colliderEnable; }
		set {
			if( m_colliderEnable != value ){
				SetColliderEnable( m_model, value );
				m_colliderEnable = value;
			}
		}
	}
	private bool m_colliderEnable = false;
	/// <summary>
	/// GetComponent returns one Collider per GameObject, so one collider is toggled on obj and on
	/// each descendant.
	/// </summary>
	private void SetColliderEnable( GameObject obj, bool enable ){
		Collider col = obj.GetComponent<Collider>();
		if( col != null ){ col.enabled = enable; }
		for( int i = 0; i < obj.transform.childCount; i++ ){
			SetColliderEnable( obj.transform.GetChild(i).gameObject, enable );
		}
	}

	// レイヤ
	public int Layer {
		get { return m_model.layer; }
		set { SetLayer( m_model, value ); }
	}
	private void SetLayer( GameObject obj, int layer ){
		obj.layer = layer;
		for( int i = 0; i < obj.transform.childCount; i++ ){
			SetLayer( obj.transform.GetChild(i).gameObject, layer );
		}
	}

	// 親
	public GameObject Parent {
		get { return (transform.parent!=null) ? transform.parent.gameObject : null; }
		set { transform.parent = value.transform; }
	}

	// アニメーション
	public Animation Animation {
		get { return m_animation; }
		set
		{
			// Picks up an Animation the model already carries before deciding whether to reuse,
			// add or destroy one.
			if(m_animation==null){
				m_animation = m_model.GetComponent<Animation>();
			}
			if( value == null ){
				if( m_animation != null ){ Object.Destroy( m_animation ); }
				m_animation = null;
			}else{
				if(m_animation==null){
					m_animation = m_model.AddComponent<Animation>();
				}
				if(m_animation!=null){
					// Clearing first keeps clips from an earlier set from remaining beside the new
					// ones.
					ClearAnimationSet(m_animation);
					CopyAnimationSet( m_animation, value );
				}
			}
			InitAnimationInfo();
		}
	}
	public AnimationState[] animationState{
		get{ return m_animationState;}
	}
	
	public void SetAnimation (GameObject animationPrefab)
	{
		Animation setanimation = null;
		if( animationPrefab != null ){
			setanimation	= animationPrefab.GetComponent<Animation>();
		}
		Animation = setanimation;
	
	}
	/// <summary>
	/// Same as SetAnimation but also returns the source's state names in enumeration order; with no
	/// prefab or no Animation the list is empty and the model's Animation is removed.
	/// </summary>
	public void SetAnimationWithGetClipList (out string[] list,GameObject animationPrefab)
	{
		Animation setanimation = null;
		if( animationPrefab != null ){
			setanimation	= animationPrefab.GetComponent<Animation>();
		}
		if( setanimation == null ){
			list = new string[0];
			Animation = null;
			return;
		}
		int clipum = setanimation.GetClipCount();
		list = new string[clipum];
		int num = 0;
		foreach(AnimationState state in setanimation){
			list[num] = state.name;
			num++;
		}
		Animation = setanimation;
	}
	/// <summary>
	/// Collects the clips first and removes them in a second pass, since calling RemoveClip inside
	/// the foreach would change the collection being enumerated. The array is sized from
	/// m_animation, which the Animation setter passes in as dst.
	/// </summary>
	private void ClearAnimationSet( Animation dst )
	{
		dst.clip = null;
		AnimationClip[] clips = new AnimationClip[m_animation.GetClipCount()];
		int cnt = 0;
		foreach(AnimationState dstState in dst){
			if( cnt < m_animation.GetClipCount() ){
				clips[cnt] = dstState.clip;
			}
			cnt++;
		}
		for(int i=0;i<cnt && i<clips.Length;i++){
			dst.RemoveClip( clips[i] );
		}
	}
	/// <summary>
	/// Sets the default clip, adds each source state's clip under that state's name and copies the
	/// playback settings.
	/// </summary>
	private void CopyAnimationSet( Animation dst, Animation src )
	{
		int cnt = 0;
		dst.clip = src.clip;
		foreach(AnimationState srcState in src){
			dst.AddClip( srcState.clip, srcState.name );
			cnt++;
		}
		
		dst.playAutomatically = src.playAutomatically;
		dst.animatePhysics    = src.animatePhysics;
		dst.cullingType       = src.cullingType;
	}

	/// <summary>
	/// Clears the current motion and rebuilds m_animationState from the state enumeration; the
	/// break stops at GetClipCount entries. Example: with three clips, indexes 0 to 2 map to the
	/// states in enumeration order.
	/// </summary>
	void InitAnimationInfo()
	{
		m_currentAnimationState = null;
		m_currentAnimationIndex = -1;

		m_numMotion = 0;
		if( m_animation == null ){
			return;
		}
		m_numMotion = m_animation.GetClipCount();
		
		if( m_numMotion > 0 ){
			m_animationState = new AnimationState[m_numMotion];
			int i = 0;
			foreach( AnimationState state in m_animation ){
				m_animationState[i++] = state;
				if(i>=m_numMotion){ break; }
			}
		}
	}
	
	
	/// <summary>
	/// Called by Create right after the component is added. Collider and visible flags start true,
	/// and both colour-change flags start false, so Update writes no colours until a setter changes
	/// one.
	/// </summary>
	private void Initialize( GameObject srcPrefab )
	{
		// 本体
		m_prefab = srcPrefab;
		
		// モデル
		m_model = this.gameObject;

		// アニメーション
		m_numMotion = 0;
		m_animation = (Animation)m_model.GetComponent(typeof(Animation));
		InitAnimationInfo();
		
		// カラー
		m_modulationColorChanged = false;
		m_offsetColorChanged = false;
		
		// コリジョン
		m_colliderEnable = true;
		
		// ビジブル
		m_visible = true;

		m_drawBone = false;
	}
	
	/// <summary>
	/// m_model is set here because Awake runs before Initialize. Counting first sizes the arrays,
	/// then StoreMaterial fills them in the same depth-first order that RestoreMaterial later
	/// walks.
	/// </summary>
	void Awake ()
	{
		if(m_model == null){
			m_model = this.gameObject;
		}
		// マテリアル（モデルにセットされているマテリアル数を求める）
		m_numMaterialOrg = CountMaterial( this.gameObject );
		// マテリアルの保存
		if( m_numMaterialOrg > 0 ){
			m_materialOrg = new Material[m_numMaterialOrg];
			m_materialsOrg = new Material[m_numMaterialOrg][];
			StoreMaterial( this.gameObject, 0 );
		}

	}
	/// <summary>
	/// Unless a colour was already set, resets both colours to the neutral white and black. If the
	/// Animation is already playing, its default clip becomes the current motion and its speed is
	/// kept for PauseMotion.
	/// </summary>
	void Start()
	{
		if( !m_modulationColorChanged ){ m_modulationColor = Color.white; }
		if( !m_offsetColorChanged ){ m_offsetColor     = Color.black; }
		if( m_model.GetComponent<Animation>() != null && m_model.GetComponent<Animation>().isPlaying)
		{
			if(m_currentAnimationState == null){
				m_currentAnimationState = m_animation[ m_model.GetComponent<Animation>().clip.name ];
			}
			m_motionSpeed = m_currentAnimationState.speed;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// モデルのマテリアルに色情報を再送信
		if( m_materialOrg != null ){
			// Colour work runs only on frames after a setter changed a colour. Exactly opaque
			// white modulation with black offset RGB restores the original shared materials; any
			// other pair is written to the shaders. Example: modulation (1,1,1,1) with offset
			// (0,0,0) restores, while (1,0.5,0.5,1) sets _Color.
			if( m_modulationColorChanged || m_offsetColorChanged ){
				// マテリアルの復元
				if( m_materialOrg != null &&
					m_modulationColor.r == 1.0f && m_modulationColor.g == 1.0f && m_modulationColor.b == 1.0f && m_modulationColor.a == 1.0f &&
					m_offsetColor.r == 0.0f && m_offsetColor.g == 0.0f && m_offsetColor.b == 0.0f ){
					RestoreMaterial( this.gameObject, 0 );
				}else{
				// 色情報をセット
				SetShaderColor( this.gameObject, m_modulationColor, m_offsetColor );
				}
				// Cleared only after SetShaderColor, which reads both flags to choose the
				// properties to write.
				m_modulationColorChanged = false;
				m_offsetColorChanged     = false;
			}
		}
		// ボーンの描画
		if( m_drawBone ){
			DrawBone();
		}
		// A looping motion always counts as playing; a clamped one stops counting once its time
		// reaches its length, e.g. a 2 s clip at time 2.0 gives false. With no current motion the
		// flag is false.
		if(m_currentAnimationState!=null){
			if( m_animation[m_currentAnimationState.name].wrapMode == WrapMode.Loop ){
				m_isPlaying = true;
			}else if(m_currentAnimationState.time >= m_currentAnimationState.length){
				m_isPlaying = false;
			}else{
				m_isPlaying = true;
			}
		}else{
			m_isPlaying = false;
		}
	}

	// モーション
	public int GetNumMotion( ){ return m_numMotion; }
	/// <summary>
	/// Null or 0 for an index at or past the motion count; indexes follow m_animationState.
	/// </summary>
	public string GetMotionName( int motionIdx ){ return ( motionIdx < m_numMotion ) ? m_animationState[motionIdx].name : null; }
	public float GetMotionLength( int motionIdx ){ return ( motionIdx < m_numMotion ) ? m_animationState[motionIdx].length : 0; }

	/// <summary>
	/// Returns -1 while nothing is playing. If the Animation has stopped on its own, the current
	/// motion is dropped here as a side effect, as in the other Current* getters.
	/// </summary>
	public float CurrentTime {
		get {
			if( !m_isPlaying ){
				return -1;
			}
			if( !m_animation.isPlaying ){
				m_currentAnimationIndex = -1;
				m_currentAnimationState = null;
			}
			return ( m_currentAnimationState != null ) ? m_currentAnimationState.time : -1;
		}
		set {
			if( m_currentAnimationState != null ){
				m_currentAnimationState.time = value;
			}
		}
	}

	public float CurrentMotionTime {
		get {
			if( !m_isPlaying ){
				return -1;
			}
			if( !m_animation.isPlaying ){
				m_currentAnimationIndex = -1;
				m_currentAnimationState = null;
			}
			if( m_currentAnimationState == null ){
				return -1;
			}
			// Time within the current loop: for length 2 and time 5.5, loopNum is 2 and the result
			// is 1.5.
			int loopNum = (int)(m_currentAnimationState.time / m_currentAnimationState.length);
			return m_currentAnimationState.time - m_currentAnimationState.length * loopNum;

		}
	}
	public float CurrentMotionLength {
		get{
			if( !m_isPlaying ){
				return -1;
			}
			if( !m_animation.isPlaying ){
				m_currentAnimationIndex = -1;
				m_currentAnimationState = null;
			}
			return ( m_currentAnimationState != null ) ? m_currentAnimationState.length : -1;
		}
	}
	public string CurrentMotionName {
		get{
			if( !m_isPlaying ){
				return null;
			}
			if( !m_animation.isPlaying ){
				m_currentAnimationIndex = -1;
				m_currentAnimationState = null;
			}
			return ( m_currentAnimationState != null ) ? m_currentAnimationState.name : null;
		}
	}
	/// <summary>
	/// Resolves the -2 left by PlayMotion(string) by searching m_animationState for the current
	/// state; if no entry matches, -2 is returned.
	/// </summary>
	public int CurrentMotionIndex {
		get{
			if( !m_isPlaying ){
				return -1;
			}
			if( !m_animation.isPlaying ){
				m_currentAnimationIndex = -1;
				m_currentAnimationState = null;
			}else if( m_currentAnimationIndex == -2 ) {
				for( int i = 0; i < m_numMotion; i++ ){
					if( m_currentAnimationState == m_animationState[i] ){
						m_currentAnimationIndex = i;
						break;
					}
				}
			}
			return m_currentAnimationIndex;
		}
	}

	/// <summary>
	/// Requires m_currentAnimationState to be set. A brend at or below zero starts the motion at
	/// once, otherwise it cross-fades over brend seconds; both paths rewind to time zero.
	/// ClampForever keeps the state enabled past its end so Update's time check can report the
	/// finish, and speed 1 also ends any pause.
	/// </summary>
	private void PlayCurrentMotion( float brend=0.2f, bool loop=false )
	{
		if( brend <= 0.0f ){
			if(m_animation.Play(m_currentAnimationState.name)){
				m_animation.Rewind(m_currentAnimationState.name);
			}else{
				
			}
		}else{
			m_animation.CrossFade(m_currentAnimationState.name, brend);
			m_animation.Rewind(m_currentAnimationState.name);
		}
		if( loop ){
			m_animation[m_currentAnimationState.name].wrapMode = WrapMode.Loop;
		}else{
			m_animation[m_currentAnimationState.name].wrapMode = WrapMode.ClampForever;
		}
		m_currentAnimationState.speed = 1.0f;
		m_motionSpeed = m_currentAnimationState.speed;
		m_pause = false;
		m_isPlaying = true;
	}
	/// <summary>
	/// Unless a_must is true, a request for the motion that is already current and looping is
	/// ignored, so it is not restarted on every call. An unknown name leaves the current state null
	/// and plays nothing.
	/// </summary>
	public void PlayMotion( string motionName, float brend=0.2f, bool loop=false, bool a_must=false)
	{
		if(!a_must){
			if( (m_currentAnimationState == m_animation[motionName]) && (m_currentAnimationState != null) && (m_animation[m_currentAnimationState.name].wrapMode == WrapMode.Loop) ){
				return;
			}
		}
		
		m_currentAnimationIndex = -2;
		m_currentAnimationState = m_animation[ motionName ];
		
		if(m_currentAnimationState == null){
			return;
		}
		
		PlayCurrentMotion( brend, loop );
		
	}
	/// <summary>
	/// An index outside 0 to m_numMotion-1 resets the current index but keeps the current state.
	/// Repeating the current looping index is ignored, with no override.
	/// </summary>
	public void PlayMotion( int motionIndex, float brend=0.2f, bool loop=false){
		if(( motionIndex >= m_numMotion) || (motionIndex < 0) ){
			m_currentAnimationIndex = -1;
			return;
		}
		if( (m_currentAnimationIndex == motionIndex) && (m_animation[m_currentAnimationState.name].wrapMode == WrapMode.Loop) )
			return;
		m_currentAnimationIndex = motionIndex;
		m_currentAnimationState = m_animationState[motionIndex];
		
		if(m_currentAnimationState == null){
			return;
		}
		
		PlayCurrentMotion( brend, loop );
	}

	// キューでモーション再生
	public void PlayQueMotion( string motionName, float brend=0.2f)
	{
		m_animation.CrossFadeQueued( m_animation[ motionName ].name, brend );
	}
	public void PlayQueMotion( int motionIndex, float brend=0.2f )
	{
		if( motionIndex >= m_numMotion ) return;
		m_animation.CrossFadeQueued( m_animationState[ motionIndex ].name, brend );
	}
	
	// モーション停止
	public void StopMotion()
	{
		m_currentAnimationIndex = -1;
		m_currentAnimationState = null;
		m_animation.Stop();
	}
	// モーション中断
	public void PauseMotion( bool pause )
	{
		if( m_currentAnimationState == null ){
			m_pause = false;
			return;
		}
		if(pause){
			if(!m_pause){
				m_motionSpeed = m_currentAnimationState.speed;
			}
			m_currentAnimationState.speed = 0.0f;
		}else{
			m_currentAnimationState.speed = m_motionSpeed;
		}
		m_pause = pause;
	}
	/// <summary>
	/// モーションループ
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is loop; otherwise, <c>false</c>.
	/// </value>
	public bool IsLoop
	{
		get{
			if( m_currentAnimationState == null ){
				return false;
			}
			return m_animation[m_currentAnimationState.name].wrapMode == WrapMode.Loop;
		}
		set{
			if( m_currentAnimationState == null ){
				return;
			}
			m_animation[m_currentAnimationState.name].wrapMode = value ? WrapMode.Loop : WrapMode.ClampForever; 
		}
	}

	/// <summary>
	/// Reflects the flag that Update recomputes each frame.
	/// </summary>
	public bool IsPlay
	{
		get{ return m_isPlaying; }
	}
	public bool IsPause
	{
		get{ return m_pause; }
	}
	
	
	/// <summary>
	/// 再生速度
	/// </summary>
	public float SetSpeed
	{
		set{
			if( m_currentAnimationState == null ){
				return;
			}
			m_currentAnimationState.speed = m_motionSpeed = value;
		}
	}
	//--アニメーション名を取得--
	public string GetAnimationName{
		get{ return m_currentAnimationState.name;}
	}
	
	
	


	// カラー
	public Color ModulationColor {
		get { return m_modulationColor; }
		// Only a change in some channel marks the colour dirty for Update.
		set {
			if( m_modulationColor.r != value.r || m_modulationColor.g != value.g ||m_modulationColor.b != value.b || m_modulationColor.a != value.a ){
				m_modulationColorChanged = true;
			m_modulationColor = value;
			}
		}
	}
	public Color OffsetColor {
		get { return m_offsetColor; }
		set {
			// Alpha is ignored in the comparison and forced to 0 on store, so only RGB counts,
			// matching Update's restore test.
			if( m_offsetColor.r != value.r || m_offsetColor.g != value.g || m_offsetColor.b != value.b ){
				m_offsetColorChanged = true;
				m_offsetColor = value;
				m_offsetColor.a = 0.0f;
			}
		}
	}

	// 本体
	private Color m_modulationColor = Color.white;
	private Color m_offsetColor     = Color.black;
	private bool m_modulationColorChanged;
	private bool m_offsetColorChanged;

	/// <summary>
	/// Writes _Color and _OffsetColor on obj and its descendants, only for the colours flagged as
	/// changed. Reading material or materials gives per-renderer instances, unlike the shared
	/// materials that Awake stored.
	/// </summary>
	private void SetShaderColor( GameObject obj, Color modCol, Color ofsCol )
	{
		if( obj == null ){ return; }
		Renderer r1 = obj.GetComponent<Renderer>();
		MeshRenderer r2 = obj.GetComponent<MeshRenderer>();
		if( r1 != null && r1.material != null ){
			if( m_modulationColorChanged ){r1.material.SetColor( "_Color", modCol );}
			if( m_offsetColorChanged ) {r1.material.SetColor( "_OffsetColor", ofsCol );}
		}
		if( r2 != null && r2.materials[0] != null ){
			if( m_modulationColorChanged ){
				for(int i = 0; i < r2.materials.Length; i++){
					r2.materials[i].SetColor( "_Color", modCol );
				}
			}
			if( m_offsetColorChanged ){
				for(int i = 0; i < r2.materials.Length; i++){
					r2.materials[i].SetColor( "_OffsetColor", ofsCol );
				}
			}
		}
		for( int i = 0; i < obj.transform.childCount; i++ ){
			SetShaderColor( obj.transform.GetChild(i).gameObject, modCol, ofsCol );
		}
	}
	
	/// <summary>
	/// One count per renderer with a shared material, not per slot: a root with two slots and a
	/// child with one gives 2.
	/// </summary>
	private int CountMaterial( GameObject obj )
	{
		int cnt = 0;
		
		Renderer r1 = obj.GetComponent<Renderer>();
		if( r1 != null && r1.sharedMaterial != null ){
			cnt++;
		}
		
		for( int i = 0; i < obj.transform.childCount; i++ ){
			cnt += CountMaterial( obj.transform.GetChild(i).gameObject );
		}
		return cnt;
	}
	
	/// <summary>
	/// Returns the next free slot so the recursion fills both arrays in depth-first order.
	/// </summary>
	private int StoreMaterial( GameObject obj, int index )
	{
		Renderer r1 = obj.GetComponent<Renderer>();
		if( r1 != null && r1.sharedMaterial != null ){
			m_materialsOrg[index] = r1.sharedMaterials;
			m_materialOrg[index++] = r1.sharedMaterial;
		}
		
		for( int i = 0; i < obj.transform.childCount; i++ ){
			index = StoreMaterial( obj.transform.GetChild(i).gameObject, index );
		}
		return index;
	}
	
	/// <summary>
	/// Walks the same depth-first order as StoreMaterial and reassigns the stored shared-material
	/// arrays.
	/// </summary>
	int RestoreMaterial( GameObject obj, int index )
	{
		Renderer r1 = obj.GetComponent<Renderer>();
		if( r1 != null && r1.material != null ){
			r1.sharedMaterials = m_materialsOrg[index++];
		}
		
		for( int i = 0; i < obj.transform.childCount; i++ ){
			index = RestoreMaterial( obj.transform.GetChild(i).gameObject, index );
		}
		return index;
	}
	
	// ボーン取得
	public Transform GetBone( string boneName ){
		return FindBone( m_model.transform, boneName );
	}
	/// <summary>
	/// Tries Find, which also accepts a slash path relative to parent, then FindChild, then
	/// searches each child depth-first in order and returns the first match or null.
	/// </summary>
	private Transform FindBone( Transform parent, string name ){
		Transform partsTransform = parent.Find( name );
		if( !partsTransform ){
			partsTransform = parent.FindChild( name );
		}
		if( !partsTransform ){
			for( int i = 0; i < parent.childCount; i++ ){
				partsTransform = FindBone( parent.GetChild( i ), name );
				if( partsTransform ){
					break;
				}
			}
		}
		return partsTransform;
	}
	
	// モデルのアタッチ
	public void AttachModel( Model model, string boneName ){
		Transform parts = FindBone( m_model.transform, boneName );
		if( parts ){
			ModelAttachTracer tracer = model.m_model.GetComponent<ModelAttachTracer>();
			if( tracer == null ){
				tracer = model.m_model.AddComponent<ModelAttachTracer>();
			}
			if( tracer ){
				
				tracer.AttachBone = parts;
				tracer.Label      = model.m_Label;
			}
		}else{
			
		}
	}
	
	/// <summary>
	/// Reparents the other model under the bone and reuses its former world position as its local
	/// offset, so a model at world (0,1,0) ends up at local (0,1,0) from the bone; a tracer is
	/// added as in AttachModel.
	/// </summary>
	public void CombineModel( Model model, string boneName ){
		Transform parentbone = FindBone( m_model.transform, boneName );
		if( parentbone ){
			Vector3 modelpos = model.transform.position;
			model.transform.parent = parentbone;	
			model.transform.localPosition = modelpos;
			ModelAttachTracer tracer = model.m_model.GetComponent<ModelAttachTracer>();
			if( tracer == null ){
				tracer = model.m_model.AddComponent<ModelAttachTracer>();
			}
			if( tracer ){
				
				tracer.AttachBone = parentbone;
				tracer.Label      = model.m_Label;
			}
		}else{
			
		}
	}	
	/// <summary>
	/// Needs a bone of that name in both hierarchies; if either is missing nothing happens.
	/// </summary>
	public void CombineModel2( Model model, string boneName ){
		Transform parentbone = FindBone( m_model.transform, boneName );
		Transform modelbone = FindBone( model.transform, boneName );
		if( (parentbone != null) && (modelbone != null) ){
			Vector3 modelpos = model.transform.position;
			// Moves the model's own bone under the parent bone's parent, then destroys the parent
			// bone's GameObject.
			modelbone.parent = parentbone.parent;	
			Object.Destroy(parentbone.gameObject);
			model.transform.localPosition = modelpos;
			
		}else{
			
		}
	}
	// モデルのデタッチ
	public void DetachModel( Model model )
	{
		model.Detach();
	}
	/// <summary>
	/// Removes any tracer and unparents the root in both branches, undoing AttachModel and
	/// CombineModel alike.
	/// </summary>
	public void Detach()
	{
		ModelAttachTracer tracer = m_model.GetComponent<ModelAttachTracer>();
		if( tracer != null ){
			Object.Destroy( tracer );
			m_model.transform.parent = null;
		}else{
			m_model.transform.parent = null;
		}
	}
	
	// エフェクトのアタッチ
	public void AttachEffect( EffectObject effect, string boneName ){
		Transform parts = FindBone( m_model.transform, boneName );
		if( parts ){
			Vector3 pos = effect.Position;
			effect.Parent        = parts;
			effect.LocalPosition = pos;
		}else{
			
		}
	}
	
	// ボーンの描画
	public bool ViewBone {
		get { return m_drawBone; }
		set { m_drawBone = value; }
	}
	void DrawBone(){
		if( m_model == null ){
			return;
		}
		DrawBone( m_model.transform );
	}
	/// <summary>
	/// Visits every transform depth-first from the given root.
	/// </summary>
	void DrawBone( Transform trans ){
		if( trans == null ){
			return;
		}
			if( trans.parent != null ){
			}
		for( int i = 0; i < trans.childCount; i++ ){
			DrawBone( trans.GetChild( i ) );
		}
	}
}
