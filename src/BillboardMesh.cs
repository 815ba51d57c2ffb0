/*
 * Builds one mesh in which each registered BillboardModel is drawn as a camera-facing quad.
 * Initialize must run first: it sets the material, camera, empty model list and the mesh on the
 * MeshFilter and MeshRenderer. InitMeshListCount must then run once models are added. Each Update
 * calls every model's Update and rebuilds the vertex, UV, color and index arrays from the camera's
 * orientation. SetCreateImageEnable can also spawn a pre-render camera and a model copy, and
 * Update keeps that camera aimed at the copy.
 */
using UnityEngine;
using System.Collections.Generic;

/// ビルボードを動的に作成するクラス
public class BillboardMesh : MonoBehaviour {

#region メンバ変数
	
	public GameObject		m_basePrefab;			///< プリレンダリングする元のModel
	private Material		m_material;				///< テクスチャ
	private Camera			m_camera;				///< 親カメラ
	/// <summary>
	/// Used in Update as the distance between the pre-render camera and the origin, where the
	/// pre-render model sits.
	/// </summary>
	private float			m_dist = 3.0f;			///< カメラからの距離(ターゲットの距離)

	/// <summary>
	/// Camera-space right and up unit axes; UpdateMesh turns them into world-space directions every
	/// frame.
	/// </summary>
	private Vector3			m_dX = new Vector3(1.0f, 0.0f, 0.0f);
	private Vector3			m_dY = new Vector3(0.0f, 1.0f, 0.0f);
	
	private GameObject		m_preRenderCamera;		///< プリレンダリング用カメラ
	private GameObject		m_preModel;				///< プリレンダリングしたモデル
	
	/// <summary>
	/// A model's index in this list fixes its vertex slots (i*4) and index slots (i*6) in the
	/// arrays below.
	/// </summary>
	private List<BillboardModel>	m_modelList;			///< モデルリスト
	private Mesh					m_mesh;					///< 作成したビルボードメッシュ
	/// <summary>
	/// Set only by Initialize; until then UpdateMesh does nothing.
	/// </summary>
	private bool					m_bInitialized;			///< 初期化されたかどうか

	// メッシュリストサイズ
	private Vector3[]		m_posArray;		///< 頂点座標
	private Vector2[]		m_uvArray;
	private Color[]			m_colArray;
	private int[]			m_indexArray;

	//ゼロ化用
	Vector3 posArray_zero = Vector3.zero;
	/// <summary>
	/// Written into the slots of hidden models so that stale data from earlier frames does not
	/// draw.
	/// </summary>
	Vector2 uvArray_zero = Vector2.zero;
	Color colArra_clear = Color.clear;

#endregion

	/// テクスチャ名を取得する
	public string TextureName
	{
		// Needs Initialize to have run first, since it reads the material set there.
		get { return m_material.GetTexture("_MainTex").name; }
	}
	
	/// テクスチャ撮影機能を作動するかどうか
	public bool CreateImageEnable
	{
		// The feature counts as on only while the spawned camera instance exists.
		get { return m_preRenderCamera != null; }
	}
	
	/// テクスチャ撮影機能のＯＮＯＦＦを行う
	public void SetCreateImageEnable( GameObject preRenderCameraPrefab, GameObject modelPrefab, bool enable )
	{
		// If the camera prefab, the model prefab or the material is missing, the call takes the
		// disable branch and destroys any instances that already exist.
		if( preRenderCameraPrefab == null )
		{
			// カメラが無いので作動されない
			enable = false;
		}
		
		if( modelPrefab == null )
		{
			// モデルが無いので作動されない
			enable = false;
		}
		
		if( m_material == null )
		{
			// テクスチャが無いので作動されない
			enable = false;
		}
		
		if( enable )
		{
			// モデル
			if( m_preModel == null )
			{
				// The pre-render model is made from the modelPrefab argument.
				m_preModel = Instantiate( modelPrefab, Vector3.zero, Quaternion.identity ) as GameObject;

				// Puts the copy and all of its children on layer 11 by way of SetLayer's
				// recursion.
				SetLayer( m_preModel, 11 );
			}
			
			// カメラ
			if( m_preRenderCamera == null )
			{
				// Each instance is created only once; calling again with enable true reuses the
				// existing ones.
				m_preRenderCamera = Instantiate( preRenderCameraPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
				m_preRenderCamera.SetActive(enable);
			}

		}
		else
		{
			// モデル
			if( m_preModel != null )
			{
				// Instances are nulled after Destroy so that CreateImageEnable reports false
				// straight away.
				Destroy( m_preModel );
				m_preModel = null;
			}
			
			// カメラ
			if( m_preRenderCamera != null )
			{
				Destroy( m_preRenderCamera );
				m_preRenderCamera = null;
			}
			
		}
		
	}
	
	/// 初期化
	public void Initialize(Material material, Camera mainCamera)
	{
		// Calling Initialize again replaces the model list with an empty one and builds a new
		// mesh, so models added earlier are dropped.
		m_camera = mainCamera;
		m_material = material;
		m_modelList = new List<BillboardModel>();
		m_preRenderCamera = null;

		m_mesh = new Mesh();
		m_mesh.name = "BillboardMesh("+material.name+")";
		
		MeshFilter filter = GetComponent<MeshFilter>() as MeshFilter;
		filter.mesh = m_mesh;

		MeshRenderer render = GetComponent<MeshRenderer>() as MeshRenderer;
		render.material = m_material;
	
		m_bInitialized = true;
	}
	
	// メッシュリストの作成
	public void InitMeshListCount()
	{
		// サイズの設定
		m_posArray = new Vector3[m_modelList.Count * 4];
		// Arrays are sized from the current model count: 4 vertices and 6 indices per model, so 3
		// models give 12 vertices and 18 indices. Call this again after the list grows, because
		// UpdateMesh writes slots for every model in the list.
		m_uvArray = new Vector2[m_modelList.Count * 4];
		m_colArray = new Color[m_modelList.Count * 4];
		m_indexArray = new int[m_modelList.Count * 6];

	}

	/// レイヤー物
	private void SetLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		// Depth-first over the whole hierarchy, so nested children get the layer too.
		for( int i = 0; i < obj.transform.childCount; ++i )
		{
			SetLayer(obj.transform.GetChild(i).gameObject, layer);
		}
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
		// プリレンダ用モデル
		if( CreateImageEnable )
		{
			// The position is reset to zero first so that cameraToWorldMatrix holds only the
			// rotation. Camera-space +z points away from the view direction, so (0,0,m_dist) puts
			// the camera m_dist units back from the origin, looking at it.
			m_preRenderCamera.transform.position = Vector3.zero;
			m_preRenderCamera.transform.rotation = m_camera.transform.rotation;
			m_preRenderCamera.transform.position = m_preRenderCamera.GetComponent<Camera>().cameraToWorldMatrix.MultiplyPoint3x4(new Vector3(0.0f, 0.0f, m_dist));
			
		}
		
		// ビルボードモデルリスト
		if( m_modelList != null )
		{ 
			// Models update before the mesh is rebuilt, so position or UV changes made this frame
			// appear in this frame's mesh.
			for(int i = 0; i < m_modelList.Count; i++) 
			{
				m_modelList[i].Update();
			}

			// With no camera, the mesh is not rebuilt and keeps its last contents.
			if( m_camera != null ) 
			{
				UpdateMesh();
			} 
		}
	}
	
	/// モデルを追加
	public void Add(BillboardModel model)
	{
		// The vertex arrays are not resized here; InitMeshListCount must follow.
		m_modelList.Add(model);
	}
	
	/// モデルを削除
	public void Delete(BillboardModel model)
	{
		m_modelList.Remove(model);
	}

	/// 全モデルを削除
	public void DeleteAll()
	{
		m_modelList.Clear();
	}
	

	/// メッシュの更新
	private void UpdateMesh()
	{
		if( !m_bInitialized )
		{
			return;
		}
		
		// An empty list clears the mesh, so nothing is drawn.
		if( m_modelList.Count == 0 )
		{
			m_mesh.Clear();
			return;
		}
		
		Matrix4x4 mtx = new Matrix4x4();
		mtx = m_camera.cameraToWorldMatrix;
		//カメラの位置だけを無効
		mtx.SetColumn(3, Vector4.zero);
		
		Vector3 dX =  mtx.MultiplyPoint3x4(m_dX);
		Vector3 dY =  mtx.MultiplyPoint3x4(m_dY);

		for(int i = 0; i < m_modelList.Count; i++)
		{
			
			BillboardModel model = m_modelList[i];
			
			Vector3 pos = model.Position;
			
			int vi = i*4;
			
			if(model.Visible)
			{
				// Half extents along the camera axes. For example, Size (2,1) places the corners 1
				// unit to each side and 0.5 up and down from Position.
				Vector3 rX = model.Size.x * dX *0.5f;
				Vector3 rY = model.Size.y * dY *0.5f;
				
				Vector2 uv0 = model.UV0;
				Vector2 uv1 = model.UV1;
				
				// V is flipped, so UV0/UV1 y counts from the top of the texture. For example, y 0
				// and 0.5 become v 1 and 0.5.
				uv0.y = 1.0f - uv0.y;
				uv1.y = 1.0f - uv1.y;

				// Corner order is top-left, top-right, bottom-left, bottom-right, and every corner
				// takes the model's color.
				m_posArray[vi] = pos - rX + rY;
				m_uvArray[vi].x = uv0.x;
				m_uvArray[vi].y = uv0.y;
				
				m_colArray[vi++] = model.ModurationColor;
				
				m_posArray[vi] = pos + rX + rY;
				m_uvArray[vi].x = uv1.x;
				m_uvArray[vi].y = uv0.y;
				
				m_colArray[vi++] = model.ModurationColor;
				
				m_posArray[vi] = pos - rX - rY;
				m_uvArray[vi].x = uv0.x;
				m_uvArray[vi].y = uv1.y;
				
				m_colArray[vi++] = model.ModurationColor;
				
				m_posArray[vi] = pos + rX - rY;
				m_uvArray[vi].x = uv1.x;
				m_uvArray[vi].y = uv1.y;
				
				m_colArray[vi] = model.ModurationColor;
			}
			else
			{
				// Hidden models keep their four slots but collapse to the origin with clear color,
				// so the index layout for later models stays the same.
				m_posArray[vi] = posArray_zero;
				m_uvArray[vi]  = uvArray_zero;
				
				m_colArray[vi++] = colArra_clear;
				
				m_posArray[vi] = posArray_zero;
				m_uvArray[vi]  = uvArray_zero;
				
				m_colArray[vi++] = colArra_clear;
				
				m_posArray[vi] = posArray_zero;
				m_uvArray[vi]  = uvArray_zero;
				
				m_colArray[vi++] = colArra_clear;
				
				m_posArray[vi] = posArray_zero;
				m_uvArray[vi]  = uvArray_zero;
				
				m_colArray[vi++] = colArra_clear;
			}
			
			// vi was advanced while writing the vertices, so it is reset to the model's first
			// vertex before the indices are written.
			vi = i*4;
			
			int ti = i*6;
			
			// Two triangles, (0,1,2) and (2,1,3), relative to the quad. For example, model 2 uses
			// vertices 8–11 and indices 12–17.
			m_indexArray[ti++] = vi;
			m_indexArray[ti++] = vi+1;
			m_indexArray[ti++] = vi+2;
			
			m_indexArray[ti++] = vi+2;
			m_indexArray[ti++] = vi+1;
			m_indexArray[ti]   = vi+3;
		}
		
		
		// The mesh is cleared before the vertices are reassigned, so old triangles cannot refer to
		// a different vertex count. Triangles are set last, after the data they index.
		m_mesh.Clear();
		m_mesh.vertices = m_posArray;
		m_mesh.uv = m_uvArray;
		m_mesh.colors = m_colArray;
		m_mesh.triangles = m_indexArray;
	}
}
