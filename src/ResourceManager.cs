/*
 * Caches assets loaded through UnityTool.Resources_Load by path in two dictionaries, one that
 * UnloadAll empties and a static one that nothing here clears. Unload only marks an entry
 * inactive. UnloadAll then queues the inactive entries, empties the main cache and starts
 * Resources.UnloadUnusedAssets. Update unloads the queued assets once that operation finishes. The
 * constructor sets Instance, so Instance returns the most recently constructed manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceManager : MonoBehaviour {
	/// <summary>
	/// Cache entry; active false means Unload asked for release, and UnloadAll will queue it for an
	/// explicit unload.
	/// </summary>
	private class Info {
		public Object	obj;
		public bool		active;

		public Info( Object a_obj ) {
			obj		= a_obj;
			active	= true;
		}
	}

	private static ResourceManager mInstance = null;
	public static ResourceManager Instance {
		get {
			return mInstance;
		}
	}

	/// <summary>
	/// Entries waiting to be unloaded; UnloadAll fills it, and Update unloads them and deletes the
	/// list after mAop completes.
	/// </summary>
	private List<Info>							mDelList;
	private Dictionary<string, Info>			mResDic;
	private Dictionary<string, Info>			mStaticResDic;
	/// <summary>
	/// Pending Resources.UnloadUnusedAssets operation; it stays non-null from UnloadAll or
	/// UnloadUnusedAssets until Update sees it done.
	/// </summary>
	private AsyncOperation						mAop;

	public ResourceManager()
    {
		mInstance		= this;
		mResDic			= new Dictionary<string, Info>();
		mStaticResDic	= new Dictionary<string, Info>();
	}

	public static void Create(GameObject prefab) {
		// A prefab instance is created only when no object named "ResourceManager" exists, so
		// repeated calls add nothing while such an object is present.
		if( !GameObject.Find("ResourceManager") ) {
			Object.Instantiate( prefab );
		}
	}

	// Use this for initialization
	void Awake () {
		// Keeps the manager across scene loads so the caches and a pending unload survive
		// transitions.
		DontDestroyOnLoad( this );
    }
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Queued assets are unloaded only after the async unload finishes; clearing mAop
		// afterwards makes IsUnloaded return true.
		if( mAop != null ) {
			if( !mAop.isDone ) {
				return;
			}

			if( mDelList != null ) {
				foreach( Info p in mDelList ) {
					UnityTool.Resources_UnloadAsset( p.obj );
				}

				Utility.Delete( ref mDelList );
			}

			mAop = null;
		}
	}

	/// <summary>
	/// A cached non-null asset is reactivated and returned. Otherwise the asset is loaded and
	/// cached only if the result is non-null, so a failed load returns null and leaves any old
	/// entry in place.
	/// </summary>
	private Object load(string a_path, ref Dictionary<string, Info> a_dic) {
		Info info = null;
		if( a_dic.TryGetValue( a_path, out info ) ) {
			if( info.obj != null ) {
				info.active = true;
				return info.obj;
			}
		}
		
		Object obj = UnityTool.Resources_Load( a_path );
		if( obj != null ) {
			a_dic[a_path] = new Info( obj );
		}
		
		return obj;
	}

	public Object StaticLoad( string path ) {
		return load( path, ref mStaticResDic );
	}

	public Object Load( string path ) {
		return load( path, ref mResDic );
	}

	/// <summary>
	/// The asset is unloaded even when untracked; the return value only reports whether a cache
	/// entry holding it was removed.
	/// </summary>
	public bool UnloadAsset( Object obj ) {
		if( obj != null ) {
			string key = null;
			UnityTool.Resources_UnloadAsset( obj );
			foreach( KeyValuePair<string, Info> p in mResDic ) {
				if( p.Value.obj == obj ) {
					key = p.Key;
					break;
				}
			}
			if( key != null ) {
				return mResDic.Remove( key );
			}
		}
		
		return false;
	}

	public void UnloadAsset(string path) {
		foreach( KeyValuePair<string, Info> p in mResDic ) {
			if( p.Key == path ) {
				UnityTool.Resources_UnloadAsset( p.Value.obj );
				// Removing during the foreach is tolerated only because the loop breaks at once.
				mResDic.Remove( path );
				break;
			}
		}
	}
	
	public void Unload(Object obj) {
		string key = null;
		foreach( KeyValuePair<string, Info> p in mResDic ) {
			if( p.Value.obj == obj ) {
				key = p.Key;
				break;
			}
		}
		if( key != null ) {
			Unload( key );
		}
	}

	public void Unload(string path) {
		Info info = null;
		if( mResDic.TryGetValue( path, out info ) ) {
			// UnloadAssetが遅いのでDictionaryから即時には削除しない
			mResDic[path].active = false;
		}
	}
	
	public void UnloadAll() {
		if( mDelList == null ) {
			mDelList = new List<Info>();
		}
		// Only inactive entries are queued for explicit unload; active ones are just dropped from
		// the cache.
		foreach( KeyValuePair<string, Info> p in mResDic ) {
			if( !p.Value.active ) {
				mDelList.Add( p.Value );
			}
		}
		mResDic.Clear();

		UnloadUnusedAssets();
	}
	
	public void UnloadUnusedAssets() {
		// duplicateの危険があるので、一旦リストにためて削除可能型になってから呼ぶ
		mAop = Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// True when no unload was started or the last one has finished.
	/// </summary>
	public bool IsUnloaded() {
		if( mAop == null ) {
			return true;
		}

		return mAop.isDone;
	}

	public int Count {
		get {
			return mResDic.Count;
		}
	}
}
