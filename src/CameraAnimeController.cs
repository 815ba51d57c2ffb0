/*
 * Plays a camera through legacy Animation clips, with the camera reparented under a generated
 * parent object so the parent can be moved, rotated, scaled or animated separately from the
 * camera's own clip. The constructor finds the camera, makes sure it has an Animation, and creates
 * the parent. InitStart registers clips under string ids built from the array index, and
 * SetCameraAnim, AddBlendCameraAnim and SetParentAnim then pick clips by that index. Update must
 * run every frame for blending to progress: it either holds a fixed blend split or decays a
 * temporary blend weight. SetRelease destroys both objects.
 */
using UnityEngine;

public class CameraAnimeController
{
    GameObject m_CameraObject;
    GameObject m_ParentObject;
    AnimationClip[] m_AnimClipList;
    Animation m_Animation;
    /// <summary>
    /// Ids under which clips are registered on m_Animation; the array index is the camera number
    /// that the other methods take.
    /// </summary>
    string[] m_AnimClipId;

    string m_BlendName;
    /// <summary>
    /// Weight of the clip added by AddBlendCameraAnim. Update multiplies it by 0.9 each frame, so a
    /// weight starting at 0.5 falls below 0.001 after about 59 frames.
    /// </summary>
    float m_BlendWeight;
    /// <summary>
    /// Index of the clip last started by SetCameraAnim; SetTime and SetTimeRate act on this clip.
    /// </summary>
    int m_SelectNo;
    /// <summary>
    /// -1 means no kept weight. Any value of 0 or more makes Update hold the blended clip at that
    /// weight every frame.
    /// </summary>
    float m_BlendKeepWeight = -1f;

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public CameraAnimeController(string obj_name)
    {
        m_ParentObject = new GameObject("MainCameraParent");
        // obj_name must name an active object in the scene, because GameObject.Find returns null
        // otherwise and the next line dereferences the result.
        m_CameraObject = GameObject.Find(obj_name);

        if(m_CameraObject.GetComponent<Animation>() == null){
            m_CameraObject.AddComponent<Animation>();
        }
        m_Animation = m_CameraObject.GetComponent<Animation>();
        // Transform curves in a legacy clip drive local values. Once the camera sits under the
        // parent, moving or scaling the parent offsets the whole camera path.
        m_CameraObject.gameObject.transform.parent = m_ParentObject.transform;
    }

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public int SelectNo{
        get{ return m_SelectNo; }
    }

    public GameObject ParentObject{
        get{ return m_ParentObject; }
    }

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public void SetRelease()
    {
        // The camera is unparented and the parent's scale is reset before both are destroyed. The
        // fields are then nulled, so the controller must not be used after this call.
        if(m_CameraObject != null){
            m_CameraObject.transform.parent = null;
        }
        if(m_ParentObject != null){
            m_ParentObject.transform.localScale = Vector3.one;
        }

        Object.Destroy(m_CameraObject);
        Object.Destroy(m_ParentObject);

        m_CameraObject = null;
        m_ParentObject = null;
    }

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
	public void InitStart(string[] anim_name_tbl, string path = null, string clip_add = "" )
    {
		// Clips registered by an earlier InitStart are removed first, so repeated calls do not
		// pile up clips on the component.
		if(m_AnimClipId != null){
			for(int ii = 0; ii < m_AnimClipId.Length; ii++){
				m_Animation.RemoveClip(m_AnimClipId[ii]);
			}
		}

        int max = anim_name_tbl.Length;
        m_AnimClipList = new AnimationClip[max];
		m_AnimClipId = new string[max];
        
        string anim_path;
        // A null path falls back to the default camera animation folder. Any path given must end
        // with its own separator, because names are appended directly.
        if(path == null){
            anim_path = "3D/Animation/anim/cam/";
        }else{
            anim_path = path;
        }
        for(int ii = 0; ii < max; ii++){
            // Null names leave both the clip slot and the id slot null.
            if(anim_name_tbl[ii] == null){
                continue;
            }
            
            m_AnimClipList[ii] = ResourceManager.Instance.Load(anim_path + anim_name_tbl[ii]) as AnimationClip;
            // With clip_add "a", index 2 gets the id "a2".
            m_AnimClipId[ii] = clip_add + ii.ToString();
            m_Animation.AddClip(m_AnimClipList[ii], m_AnimClipId[ii]);
        }
    }

	/// <summary>
	/// This overload registers the given clips under their bare indices, for example "0", "1". It
	/// does not fill m_AnimClipList.
	/// </summary>
	public void InitStart(AnimationClip[] clip )
	{
		if(m_AnimClipId != null){
			for(int ii = 0; ii < m_AnimClipId.Length; ii++){
				if(m_AnimClipId[ii] != null)
					m_Animation.RemoveClip(m_AnimClipId[ii]);
			}
		}
		
		int max = clip.Length;
		m_AnimClipId = new string[max];
		
		for(int ii = 0; ii < max; ii++){
			if(clip[ii] == null){
				continue;
			}
			
			m_AnimClipId[ii] = ii.ToString();
			m_Animation.AddClip(clip[ii], m_AnimClipId[ii]);
		}
	}

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public void SetFinish()
    {
        // Resets the parent's scale, detaches it from any parent, and removes an animation added
        // by SetParentAnim.
        m_ParentObject.transform.localScale = Vector3.one;
        m_ParentObject.transform.parent = null;
        RemoveParentAnim();
    }
   
    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public void Update()
    {
        // ブレンド中カメラアニメ
        if(m_BlendKeepWeight >= 0.0f){
            // In keep-weight mode the blended clip holds the kept weight and every other state
            // gets the remainder. For example, keeping 0.3 gives the blended clip 0.3 and the rest
            // 0.7.
            foreach (AnimationState state in m_Animation){
                if(state.name == m_BlendName){
                    state.weight = m_BlendKeepWeight;
                }else{
                    state.weight = (1.0f - m_BlendKeepWeight);
                }
            }
        }else if(0.0f < m_BlendWeight){
            // In decay mode only the blended state is touched. Once its weight drops below 0.001,
            // it is rewound and disabled and the weight is zeroed, which lets AddBlendCameraAnim
            // start another blend.
            m_BlendWeight *= 0.9f;

            foreach (AnimationState state in m_Animation){
                if(state.name == m_BlendName){
                    state.weight = m_BlendWeight;
                    if(m_BlendWeight < 0.001f){
                        state.time = 0.0f;
                        state.enabled = false;
                        m_BlendWeight = 0.0f;
                    }
                }
            }
        }

    }

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public void StopCameraAnim( int camera_no )
    {
        // The state name is the bare number. It matches a registered id only when the clips were
        // added with an empty clip_add prefix.
        m_Animation.Stop(camera_no.ToString());
    }

    public void StopCameraAnim()
    {
        m_Animation.Stop();
    }
    
    public void SetParentAnim(int camera_no)
    {
        // The clip is copied onto the parent only when the parent has no Animation yet. Later
        // calls reuse that component's clips until RemoveParentAnim destroys it.
        Animation p_anime = m_ParentObject.GetComponent<Animation>();
        if(p_anime == null){
            p_anime = m_ParentObject.AddComponent<Animation>();
            p_anime.AddClip( m_Animation.GetClip(m_AnimClipId[camera_no]), m_AnimClipId[camera_no] );
        }
        if(p_anime != null ){
            // The camera's own states are rewound so that the parent's clip starts together with
            // the camera at time zero.
            m_Animation.Rewind();
            p_anime.Play(m_AnimClipId[camera_no]);
            p_anime.wrapMode = WrapMode.ClampForever;
        }
    }

    public void RemoveParentAnim()
    {
        Animation p_anime = m_ParentObject.GetComponent<Animation>();
        if(p_anime != null ){
            Object.Destroy(p_anime);
        }
    }

    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public void SetCameraAnim(int camera_no, GameObject parent = null, float blend = 0.0f, bool reverse = false )
    {
        // A positive blend cross-fades into the clip over that many seconds. Otherwise every state
        // is rewound and the clip plays from its start.
        if( blend > 0.0f ){
            m_Animation.CrossFade(m_AnimClipId[camera_no], blend);
        }else{
            m_Animation.Rewind();
            m_Animation.Play( m_AnimClipId[camera_no] );
        }
        m_Animation.wrapMode = WrapMode.ClampForever;

        // NGUIが親でなくなるせいで座標がおかしくなるので、再代入
        if(parent != null){
            // The parent is zeroed locally under the new parent, so the camera path starts from
            // that object's origin and orientation.
            m_ParentObject.transform.parent = parent.transform;
            m_ParentObject.transform.localPosition = new Vector3(0,0,0);
            m_ParentObject.transform.eulerAngles = new Vector3(0,0,0);
            m_ParentObject.transform.localEulerAngles = new Vector3(0,0,0);
            m_ParentObject.transform.rotation = Quaternion.identity;

        }else{
            m_ParentObject.transform.parent = null;
        }
        
        m_SelectNo = camera_no;
        // Publishes the reverse request through a static flag on CameraCallback.
        CameraCallback.AnimReverseReq = reverse;

        // Zeroing the blend weight ends any decaying blend in Update. m_BlendKeepWeight is left as
        // it was.
        m_BlendWeight = 0.0f;
    }

     public void DetachCamera()
     {
             m_ParentObject.transform.parent = null;
     }

    public void AddBlendCameraAnim(int camera_no, float keep_weight = -1f )
    {
        // The call is ignored while a blend is still active. A positive keep_weight also sets
        // m_BlendWeight, so it blocks further calls until SetCameraAnim zeroes it.
        if(0.0f < m_BlendWeight){
            return;
        }

        if(keep_weight >= 0.0f){
            m_BlendKeepWeight = keep_weight;
            m_BlendWeight = m_BlendKeepWeight;
        }else{
            m_BlendKeepWeight = -1f;
            m_BlendWeight = 0.5f;
        }

        // The bare-number name only matches ids that were registered without a clip_add prefix.
        m_BlendName = camera_no.ToString();

        m_Animation.Blend(m_BlendName, m_BlendWeight );

        // The blended state is restarted from its beginning and enabled, so it plays alongside the
        // current clip.
        foreach (AnimationState state in m_Animation){
            if(state.name == m_BlendName){
                state.time = 0.0f;
                state.enabled = true;
            }
        }
    }

    public void SetBlendKeepWeight(float keep_weight)
    {
        // A negative value switches Update back to decay mode, using the current m_BlendWeight.
        m_BlendKeepWeight = keep_weight;
    }

    public void SetParentRoot(Vector3 pos, Vector3 rot )
    {
        m_ParentObject.transform.position = pos;
        m_ParentObject.transform.eulerAngles =  rot;
    }

    public void SetParentRoot_Rot(Vector3 rot )
    {
        m_ParentObject.transform.eulerAngles = rot;
    }

    public void SetParentScale(Vector3 scale)
    {
        m_ParentObject.transform.localScale = scale;
    }

    public Transform GetParentTransform()
    {
        return m_ParentObject.transform;
    }
    //--------------------------------------------------------------------------------------------
    //
    //--------------------------------------------------------------------------------------------
    public bool ChkCameraAnimEnd()
    {
        // The end is reported when any state has reached its length or when nothing is playing.
        // Under ClampForever a clip stays playing past its last frame, so the time test is what
        // catches the end.
        foreach(AnimationState state in m_Animation) {
            if(state.time >= state.length){
                return true;
            }
        }
        if(m_Animation.isPlaying == false){
            return true;
        }
        return false;
    }

    // コネクトシューティングの演出一時停止のために使用
    public void SetTime(float time){
        // This finds the state whose clip name equals the selected id and clamps the time to
        // between 0 and the length. For example, with length 2, a time of 5 becomes 2 and -1
        // becomes 0.
        if(m_SelectNo >= 0 && m_SelectNo < m_AnimClipId.Length){
            foreach(AnimationState state in m_Animation){
                if(state.clip.name == m_AnimClipId[m_SelectNo]){
                    state.time = Mathf.Min(state.length, Mathf.Max(0f, time));
                    break;
                }
            }
        }
    }
    public void SetTimeRate(float rate){
        if(m_SelectNo >= 0 && m_SelectNo < m_AnimClipId.Length){
            foreach(AnimationState state in m_Animation){
                if(state.clip.name == m_AnimClipId[m_SelectNo]){
                    // The rate is a fraction of the clip length. A rate of 0.25 on a 4-second clip
                    // gives 1 second, and rates above 1 clamp to the end.
                    state.time = Mathf.Min(state.length, Mathf.Max(0, state.length * rate));
                    break;
                }
            }
        }
    }
}
