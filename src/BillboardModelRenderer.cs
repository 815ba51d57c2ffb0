/*
 * Creates and owns one BillboardMesh object per configured material. Initialize finds the Main
 * Camera and, for each material, creates a "Billboard" GameObject with BillboardMesh, MeshFilter
 * and MeshRenderer, then initializes that mesh with its material and the camera. Callers route
 * models to a mesh by texture index with Add, size its buffers with InitMeshListCount, and remove
 * models with Delete, which uses the index stored in AddNo. OnDestroy destroys the created
 * objects.
 */
using UnityEngine;

/// ビルボードモデル描画クラス
public class BillboardModelRenderer : MonoBehaviour {

#region メンバ変数
	
	[SerializeField]
	private GameObject[]	m_basePrefab;	///< プリレンダリングを行うモデルのプレハブ
	[SerializeField]
	private Material[]		m_material;		///< テクスチャ
	private Camera 			m_camera;		///< メインカメラ(設定不要)
	private GameObject[]	m_object;		///< メッシュを描画するオブジェクト
	private Matrix4x4 		m_mtxBillboard;	///< 作成したビルボード用行列
	
	[SerializeField]
	private GameObject		m_preRenderCameraPrefab;	///< プリレンダリングを行うカメラのプレハブ
	
	private BillboardMesh[]		m_meshList;	///< ビルボードメッシュ(テクスチャ毎に生成)
#endregion
	
	/// 描画オブジェクトを取得する
	public GameObject[] GetGameObjects()
	{
		return m_object;
	}
	
	/// テクスチャの数を取得する
	public int GetNum()
	{
		return m_material.Length;
	}
	
	/// テクスチャ名を取得する
	public string GetName(int no)
	{
		if( no >= m_material.Length ){ return string.Empty; }
		// A slot with no material assigned returns an empty string.
		return m_material[no] ? m_material[no].name : string.Empty;
	}


	public bool GetCreateImageEnable( int no )
	{
		if( no >= m_meshList.Length ){ return false; }
		return m_meshList[no].CreateImageEnable;
	}
	
	/// テクスチャ撮影機能のＯＮＯＦＦを行う
	public void SetCreateImageEnable( int id, bool enable )
	{
		// The request is ignored unless both a mesh and a base prefab exist at this index.
		if( id < m_meshList.Length && id < m_basePrefab.Length )
		{
			m_meshList[id].SetCreateImageEnable( m_preRenderCameraPrefab, m_basePrefab[id], enable );
		}
		else
		{
		}
	}

	/// 初期化 Materialにセットされているテクスチャを描きます
	public void Initialize()
	{
		// Runs only once; OnDestroy sets m_object back to null. An empty material array leaves
		// everything uncreated.
		if( m_object != null ){ return; }
		if( m_material.Length <= 0 ){ return; }

		// If the camera is not found, m_camera stays null and each BillboardMesh then skips its
		// mesh rebuild.
		GameObject cameraObject = GameObject.Find("Main Camera");
		if( cameraObject != null )
		{
			m_camera = cameraObject.GetComponent<Camera>();
		}
		
		m_meshList = new BillboardMesh[m_material.Length];
		m_object = new GameObject[m_material.Length];

		for(int i = 0; i < m_material.Length; i++)
		{
			System.Type[] comp = new System.Type[]{typeof(BillboardMesh),
													 typeof(MeshFilter),
													 typeof(MeshRenderer)};

			// Creating the object with all three component types lets BillboardMesh.Initialize
			// find its MeshFilter and MeshRenderer.
			m_object[i] = new GameObject("Billboard", comp);
			m_meshList[i] = m_object[i].GetComponent<BillboardMesh>() as BillboardMesh;
			m_meshList[i].Initialize(m_material[i], m_camera);
			
			m_object[i].layer = 12;//これをしないとGameObject Billboard does not have a Meshと起動時に出る
		}  
	}
	
	/// GameObject削除時に機能する
	void OnDestroy() {
		
		if( m_object != null )
		{
			for( int i = 0; i < m_object.Length; i++ )
			{
				if( m_object[i] != null )
				{
					Destroy( m_object[i] );
					m_object[i] = null;
				}
			}
		}
		m_object = null;	//連続で呼ばれる対策
	}

	// BillBordメッシュの配列数の決定
	public void InitMeshListCount(int texNo)
	{
		// Call after the models for texNo have been added, so the buffers match the model count.
		m_meshList[texNo].InitMeshListCount();
	}

	/// 初期化
	void Awake () 
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// ビルボードモデルを追加
	public void Add(int texNo, BillboardModel model)
	{
		if( texNo < m_meshList.Length )
		{
			// Recording the texture index lets Delete find the same mesh later.
			model.AddNo = texNo;
			m_meshList[texNo].Add(model);
		}
		else
		{
		}
	}
	
	/// ビルボードモデルを削除
	public void Delete(BillboardModel model)
	{
		// Models that were never added keep the AddNo of -1 set by BillboardModel.Initialize and
		// are ignored here.
		if( model.AddNo >= 0 && model.AddNo < m_meshList.Length )
		{
			m_meshList[model.AddNo].Delete(model);
		}
		else
		{
		}
	}
}
