/*
 * Keeps one textured quad for 2D drawing: a Unity Mesh built as a unit square, an XeMaterial plus
 * an optional list of extra materials, and a Matrix23 that stretches the unit square to the
 * sprite's size, shifts it by its center and applies the caller's transform. Callers first fill
 * state through SetData, SetColor, SetUVPos and similar setters, which record whether UV position,
 * UV size or base color changed. One of the Update overloads then transforms the corner points,
 * pushes changed UVs and colors into the mesh and sends the offset color to the active material.
 * Drawing picks a shader pass on the main material, or on the extra material chosen by the pack
 * number, and draws the mesh at once with the screen-to-world matrix times the sprite matrix.
 * Delete releases the mesh and material; the finalizer destroys the material only if Delete never
 * ran.
 */
using UnityEngine;
using System.Collections.Generic;

public class XeSprite {
	//--------------------------------------------------------------------
	// 定数
	//--------------------------------------------------------------------
	public enum EnShaderID{
		enShaderID_Normal = 0,				// 通常
		enShaderID_SpriteAnime,				// テクスチャスクロール
		enShaderID_ChromaPack,				// ChromaKeyパック
	}
	/// <summary>
	/// Pass indices stored by SetPass into m_Pass and handed to the material's SetPass when
	/// drawing; 0 is also the default of m_Pass.
	/// </summary>
	public const int SHADER_PASS_ID_NORMAL = 0;
	public const int SHADER_PASS_ID_ADD = 1;
	public const int SHADER_PASS_ID_MUL = 2;
	/// <summary>
	/// Size used until SetData, SetDataTest2, SetRectHitData or SetSize replaces it.
	/// </summary>
	private const short POLYGON_DEFAULT_WIDTH = 64;					// ポリゴンのデフォルトサイズ（幅）
	private const short POLYGON_DEFAULT_HEIGHT = 64;				// ポリゴンのデフォルトサイズ（縦幅）
	private const float DEFAULT_CENTER_X = 0.0f;					// CenterのデフォルトX座標
	private const float DEFAULT_CENTER_Y = 0.0f;					// CenterのデフォルトY座標

	//--------------------------------------
	// UV構造体
	//--------------------------------------
	private struct stUV {
		/// <summary>
		/// Normalized texture rectangle: size is width and height as fractions of the texture, and
		/// pos is an offset whose y runs opposite to mesh v (UpdateMesh writes v = 1 - y);
		/// (0,0,1,1) covers the whole texture.
		/// </summary>
		public Vector2 pos;
		public Vector2 size;

		public stUV(float hPosU, float hPosV, float hSizeU, float hSizeV) {
			pos.x = hPosU;
			pos.y = hPosV;
			size.x = hSizeU;
			size.y = hSizeV;
		}
	}

	//--------------------------------------------------------------------
	// メンバ変数
	//--------------------------------------------------------------------
	private XeMaterial.ShaderType SHADER_NAME;
	private int m_Pass = 0;				// 描画パス（デフォルトはノーマル）
	
	private Vector2 m_Size;						// 表示サイズ（デフォルト．画像サイズ）
	private Vector2 m_Center;					// Centerの座標値（デフォルトは画像の中心）
	
	/// <summary>
	/// Corner positions given to the mesh; they stay the unit square, because scale and placement
	/// come from m_Mtx at draw time.
	/// </summary>
	private Vector3[] m_OrgVtx;					// 資源保存の原点ポリゴンの頂点
	private Color m_BaseColor;					// 頂点の表示色
	private Color m_OffsetColor;				// 頂点のオフセット色
	
	private Mesh m_Mesh;						// メッシュ
	private XeMaterial m_Mtrl;					// マテリアル
	/// <summary>
	/// Extra materials addressed by m_OtherPackNo; the shown code fills this list only through
	/// AddMaterial.
	/// </summary>
	private List<XeMaterial> m_OtherMtrl;		// 摘出目リアル配列

	/// <summary>
	/// Full sprite transform, the caller's matrix combined with m_SizeCenterMtx; drawing, IsHit and
	/// GetPos all read it.
	/// </summary>
	private Matrix23 m_Mtx;					// 行列
	/// <summary>
	/// Only _00, _02, _11 and _12 are written in the shown code: scale by size and translate by
	/// -size*center. Size 64 with center 0.5 gives _00 = 64 and _02 = -32, so unit x 0..1 becomes
	/// -32..32.
	/// </summary>
	private Matrix23 m_SizeCenterMtx;		// Size,Center行列
	
	private stUV m_UV = new stUV(0.0f, 0.0f, 1.0f, 1.0f);	// テクスチャ座標情報
	private int m_ImageId = 0;					// 画像ID

	/// <summary>
	/// Negative means the main m_Mtrl is used; zero or more selects an m_OtherMtrl entry for both
	/// the pass and the offset color.
	/// </summary>
	private int m_OtherPackNo = -1;						// もう一つのパックへの参照用

	/// <summary>
	/// Each flag is recomputed by a setter comparing old and new values and is read by UpdateMesh;
	/// UpdateMesh does not clear them, so they stay as set until a later setter or the public
	/// properties change them.
	/// </summary>
	private bool m_IsChangedBaseColor = false;			// カラーが変更されたか
	private bool m_IsChangedUVPos = false;				// UV座標が変更されたか
	private bool m_IsChangedUVSize = false;				// UVサイズが変更されたか

	private bool m_IsInitOtherMtrl = false;
	private bool m_IsRectHit = false;					// RectHitが当たったか

	private bool m_IsFlipX = false;						// 左右反転するかどうか
	private bool m_IsFlipY = false;						// 上下反転するかどうか

	/// <summary>
	/// Unit-square corners in the same order as the mesh vertices; UpdateVertex transforms them
	/// into m_OutputVtx.
	/// </summary>
	private Vector2[] m_BaseVtx;							// 頂点データ
	private Vector2[] m_OutputVtx;						// 出力後データ
	
	private bool m_IsDelete = false;					// 消去チェック

	/// <summary>
	/// Set by SetupPackTexture; when true, SetUVPos and SetUVSize divide x by two thirds of the
	/// texture width instead of the full width.
	/// </summary>
	private bool m_ChromaPack = false; //アクション演出で使う白のみのパック用
	private EnShaderID m_ShaderID;
	
	//--------------------------------------------------------------------
	// 初期化
	//--------------------------------------------------------------------
	public XeSprite() : this(EnShaderID.enShaderID_Normal){ //デフォルトでノーマルをセットする
	}
	/// <summary>
	/// m_BaseColor is set before CreateMesh runs at the end, because the mesh's vertex colors are
	/// copied from it.
	/// </summary>
	public XeSprite(EnShaderID shader_id){
		m_ShaderID = shader_id;

		// With center (0,0) the quad hangs from its (0,0) corner until SetCenter or SetData
		// supplies a center.
		m_Size = new Vector2(POLYGON_DEFAULT_WIDTH, POLYGON_DEFAULT_HEIGHT);
		m_Center = new Vector2(DEFAULT_CENTER_X, DEFAULT_CENTER_Y);
		
		m_BaseColor = Color.white;
		
		m_Mesh = new Mesh();

		m_Mtx = new Matrix23(0.0f);
		m_SizeCenterMtx = new Matrix23(0.0f);
		
		m_UV = new stUV(0.0f, 0.0f, 1.0f, 1.0f);
		
		m_ImageId = 0;

		m_OtherPackNo = -1;
		
		m_IsChangedBaseColor = false;
		m_IsChangedUVPos = false;
		m_IsChangedUVSize = false;

		m_IsInitOtherMtrl = false;

		m_IsRectHit = false;

		// メッシュの作成
		if (shader_id == EnShaderID.enShaderID_Normal) {
			// An id outside the three handled values reaches the assert, and this chain then
			// assigns nothing to SHADER_NAME before the material is built.
			SHADER_NAME = XeMaterial.ShaderType.SpriteShader3Cg;
		} else if (shader_id == EnShaderID.enShaderID_SpriteAnime) {
			SHADER_NAME = XeMaterial.ShaderType.SpriteAnimeShader3;
		} else if (shader_id == EnShaderID.enShaderID_ChromaPack) {
			SHADER_NAME = XeMaterial.ShaderType.ChromaPack;
		} else {
			Utility.Assert(false, "No exist SpriteShader");
		}
		// AddMaterial later reuses SHADER_NAME, so extra materials share the shader chosen here.
		m_Mtrl = new XeMaterial(SHADER_NAME, false);
		m_OtherMtrl = new List<XeMaterial>();
		m_OtherMtrl.Clear();
		
		// Order (0,0),(1,0),(0,1),(1,1) matches CreateRect, so output vertex i corresponds to mesh
		// vertex i.
		m_BaseVtx = new Vector2[4];
		m_BaseVtx[0].Set(0.0f, 0.0f);
		m_BaseVtx[1].Set(1.0f, 0.0f);
		m_BaseVtx[2].Set(0.0f, 1.0f);
		m_BaseVtx[3].Set(1.0f, 1.0f);
		
		m_OutputVtx = new Vector2[4];
		m_OutputVtx[0] = m_BaseVtx[0];
		m_OutputVtx[1] = m_BaseVtx[1];
		m_OutputVtx[2] = m_BaseVtx[2];
		m_OutputVtx[3] = m_BaseVtx[3];

		// Runs last because it needs m_Mesh and m_BaseColor already set.
		CreateMesh();
	}

	~XeSprite(){
		// Delete sets m_Mtrl to null, so this branch only runs for sprites that were never
		// deleted.
		if(m_Mtrl != null)
			m_Mtrl.DestroyFromDestructor(); //ここに来たらもの凄く重症なので、直接呼んであげる

		m_Mtrl = null;
		m_OtherMtrl.Clear();
	}

	/// <summary>
	/// Unit-square corners passed by ref to IsHit; the shown code never writes them.
	/// </summary>
	static Vector2 s_min_vector2 = new Vector2(0,0);
	static Vector2 s_max_vector2 = new Vector2(1,1);

	/// <summary>
	/// Afterwards m_Mesh and m_Mtrl are null, so later Update, Draw or texture calls that use them
	/// throw NullReferenceException; ReleaseTexture alone checks for this.
	/// </summary>
	public void Delete() {
		m_IsDelete = true;

		Object.Destroy (m_Mesh);
		m_Mtrl.Destroy ();
		m_Mesh = null;
		m_Mtrl = null;
	}

	//--------------------------------------------------------------------
	// 判定関連
	//--------------------------------------------------------------------
	public bool IsHit(float x, float y) {
		//画面の範囲内にあるかチェック
		
		bool hit = false;
		
		Vector2 min;
		Vector2 max;
		
		// The unit corners (0,0) and (1,1) go through m_Mtx and are scaled by AdjustScale; the
		// inclusive box they span is tested. Example: scale 64, translation (100,50), AdjustScale
		// 1 gives x 100..164 and y 50..114, so (164,60) hits.
		m_Mtx.ConvertVectorByMatrix(out min,ref s_min_vector2);
		m_Mtx.ConvertVectorByMatrix(out max,ref s_max_vector2);
		min.x *= SystemManager.AdjustScale;
		min.y *= SystemManager.AdjustScale;
		max.x *= SystemManager.AdjustScale;
		max.y *= SystemManager.AdjustScale;
		
		if(min.x<=x && max.x>=x && min.y<=y && max.y>=y) {
			hit = true;
		}
		
		return hit;
	}

	//--------------------------------------------------------------------
	// テクスチャ設定関連
	//--------------------------------------------------------------------
	public void ReleaseTexture() {
		if (m_Mtrl == null) return;
		m_Mtrl.UnSetMainTexture();
	}

	//実際にテクスチャをパック毎に送る
	public void SetupPackTexture( TextureChain texture ) {
		// Detaches the texture from the current material before that material may be replaced
		// below.
		ReleaseTexture();

		if (texture == null) {
			return;
		}

		m_ChromaPack = false; //仮おき

		// Names ending in CP or CP_pack get a fresh ChromaPack material in place of m_Mtrl and
		// switch the shader id; other names keep the current material, with m_ChromaPack left
		// false from the line above.
		if(texture.name.EndsWith("CP") || texture.name.EndsWith("CP_pack")){ //ChromaKeyパック専用の処理

			m_ShaderID = EnShaderID.enShaderID_ChromaPack;     //クロマキーパック専用のシェーダーを差す
			m_Mtrl = new XeMaterial(XeMaterial.ShaderType.ChromaPack, false);
			m_ChromaPack = true;
			
		}
		
		m_Mtrl.SetMainTexture(texture);
		
		// Repeat wrap, then offset and scale taken from m_UV as it stands at this call.
		m_Mtrl.SetMaterialParam_MainTextureWrapMode(TextureWrapMode.Repeat);
		m_Mtrl.SetMaterialParam_MainTextureOffset( ref m_UV.pos );
		m_Mtrl.SetMaterialParam_MainTextureScale( ref m_UV.size );
	}
	
	public void SetTexture( TextureChain texture ) {
		// Unlike SetupPackTexture: no release first, no name check and no wrap, offset or scale
		// settings.
		m_Mtrl.SetMainTexture(texture);
	}

	public Texture2D GetTexture_2D () {
		return m_Mtrl.GetTexture_2D();
	}

	public void SetOtherPackTextureFilter (int hPackNo, FilterMode hMode) {
		// hPackNo must be an existing index into m_OtherMtrl, or the List indexer throws
		// ArgumentOutOfRangeException.
		m_OtherMtrl[hPackNo].SetMaterialParam_MainTextureFilterMode(hMode);
	}

	public void SetBasePackTextureFilter (FilterMode hFilterMode) {
		m_Mtrl.SetMaterialParam_MainTextureFilterMode(hFilterMode);
	}

	//--------------------------------------------------------------------
	// Mesh作成
	//--------------------------------------------------------------------
	
	//矩形作成関数
	private void CreateRect( Vector3[] vtx, Vector2[] uv, int[] triangles) { //C++の引数名に合わせた方が分かりやすいと思うので
		//Vector3の方は配列の数が必要分あると仮定しています。（配列の要素のnewは外で行っていて下さい)
		vtx[0].x = 0.0f;
		// Writes only x and y of the first four vertices (z keeps its value), gives uv a v that is
		// flipped relative to y, and builds triangles (0,1,2) and (1,3,2) sharing edge 1-2; arrays
		// need at least 4, 4 and 6 elements.
		vtx[0].y = 0.0f;
		
		vtx[1].x = 1.0f;
		vtx[1].y = 0.0f;
		
		vtx[2].x = 0.0f;
		vtx[2].y = 1.0f;
		
		vtx[3].x = 1.0f;
		vtx[3].y = 1.0f;
		
		uv[0].x = 0.0f;
		uv[0].y = 1.0f;

		uv[1].x = 1.0f;
		uv[1].y = 1.0f;

		uv[2].x = 0.0f;
		uv[2].y = 0.0f;
		
		uv[3].x = 1.0f;
		uv[3].y = 0.0f;
		
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		
		triangles[3] = 1;
		triangles[4] = 3;
		triangles[5] = 2;
	}
	
	//Meshの作成
	private void CreateMesh() {
		// 頂点は移動するので、新規に確保する
		
		m_OrgVtx   = new Vector3[4];

		// m_OrgVtx is allocated anew on each call; the four colors are copies of the current
		// m_BaseColor.
		int[] triangles = new int[6];
		Vector2[] uv = new Vector2[4];
		Color[] color     = {
			new Color(m_BaseColor.r, m_BaseColor.g, m_BaseColor.b, m_BaseColor.a),
			new Color(m_BaseColor.r, m_BaseColor.g, m_BaseColor.b, m_BaseColor.a),
			new Color(m_BaseColor.r, m_BaseColor.g, m_BaseColor.b, m_BaseColor.a),
			new Color(m_BaseColor.r, m_BaseColor.g, m_BaseColor.b, m_BaseColor.a)
		};
		
		CreateRect(m_OrgVtx, uv, triangles);
		
		// Clears old data first, and vertices are assigned before triangles so indices 0..3 refer
		// to existing vertices.
		m_Mesh.Clear();
		m_Mesh.vertices = m_OrgVtx;
		m_Mesh.triangles = triangles;
		m_Mesh.uv = uv;
		m_Mesh.colors = color;
		
		m_Mesh.RecalculateNormals();
		m_Mesh.Optimize();

	}
	
	//--------------------------------------------------------------------
	// 更新処理
	//--------------------------------------------------------------------
	// 一通り更新する
	public void Update() {
		// Uses m_Mtx exactly as already stored by SetData, SetDataTest2, SetMatrix or similar; no
		// size or center is applied here.
		UpdateVertex(ref m_Mtx);
		UpdateMesh();
		UpdateMaterial();
	}
	
	public void Update( ref Matrix23 hMtx ) {
		// Rebuilds the size-center matrix from current m_Size and m_Center, then m_Mtx = hMtx
		// times that matrix; UpdateVertex must follow this because it reads m_Mtx.
		m_SizeCenterMtx._00 = m_Size.x;
		m_SizeCenterMtx._02 = m_Size.x * -m_Center.x;
		m_SizeCenterMtx._11 = m_Size.y;
		m_SizeCenterMtx._12 = m_Size.y * -m_Center.y;
		Matrix23.Multiply(out m_Mtx, ref hMtx, ref m_SizeCenterMtx );
		
		UpdateVertex(ref m_Mtx);
		UpdateMesh();
		UpdateMaterial();
	}

	/// <summary>
	/// Call after any size or center change and before UpdateTS, which reads m_SizeCenterMtx
	/// without rebuilding it.
	/// </summary>
	public void UpdateSizeCenterMatrix () {
		m_SizeCenterMtx._00 = m_Size.x;
		m_SizeCenterMtx._02 = m_Size.x * -m_Center.x;
		m_SizeCenterMtx._11 = m_Size.y;
		m_SizeCenterMtx._12 = m_Size.y * -m_Center.y;
	}

	public void UpdateTS ( Matrix23 hMtx ) {
		// The product hMtx times m_SizeCenterMtx written out using only hMtx._00, _11, _02 and
		// _12. Example: hMtx scale 2, translation (10,20), size 64, center 0.5 gives _00 = 128 and
		// _02 = 2*(-32)+10 = -54.
		m_Mtx._00 = (hMtx._00 * m_SizeCenterMtx._00);
		m_Mtx._01 = (hMtx._00 * m_SizeCenterMtx._01);
		m_Mtx._02 = (hMtx._00 * m_SizeCenterMtx._02 + hMtx._02);
		m_Mtx._10 = (hMtx._11 * m_SizeCenterMtx._10);
		m_Mtx._11 = (hMtx._11 * m_SizeCenterMtx._11);
		m_Mtx._12 = (hMtx._11 * m_SizeCenterMtx._12 + hMtx._12);

		UpdateVertex(ref m_Mtx);
		UpdateMesh();
		UpdateMaterial();
	}

	//--------------------------------------------------------------------
	// 設定関連
	//--------------------------------------------------------------------
	//行列からTSを作成しているバージョン
	public void SetDataTest2(int hImageId, short[] hImageSize, float[] hUVPos, float[] hUVSize, float[] hCenter,
	                   byte[] hBaseColor, byte[] hOfsColor, Matrix23 hMtx) {
		// Stores UV, size and normalized colors and sets the change flags, but leaves m_Center and
		// m_SizeCenterMtx untouched.
		m_ImageId = hImageId;

		Vector2 uv_pos = m_UV.pos;
		Vector2 uv_size = m_UV.size;

		m_UV.pos.x = hUVPos[0];
		m_UV.pos.y = hUVPos[1];
		m_UV.size.x = hUVSize[0];
		m_UV.size.y = hUVSize[1];
		// Size is the image's pixel size times the UV fraction: 128x256 with UV size (0.5,0.25)
		// gives 64x64.
		m_Size.x = hImageSize[0] * m_UV.size.x;
		m_Size.y = hImageSize[1] * m_UV.size.y;
		
		Color base_color   = m_BaseColor;
		// Byte to 0..1: 255 becomes 1.0 and 128 becomes about 0.502.
		m_BaseColor.r = hBaseColor[0] / 255.0f;
		m_BaseColor.g = hBaseColor[1] / 255.0f;
		m_BaseColor.b = hBaseColor[2] / 255.0f;
		m_BaseColor.a = hBaseColor[3] / 255.0f;
		
		m_OffsetColor.r = hOfsColor[0] / 255.0f;
		m_OffsetColor.g = hOfsColor[1] / 255.0f;
		m_OffsetColor.b = hOfsColor[2] / 255.0f;
		m_OffsetColor.a = hOfsColor[3] / 255.0f;
		
		// Compares against the values saved before overwriting, so repeating the same input leaves
		// the flag false and UpdateMesh skips the UV rewrite.
		m_IsChangedUVPos = (uv_pos.x != m_UV.pos.x || uv_pos.y != m_UV.pos.y) ? true : false;
		m_IsChangedUVSize = (uv_size.x != m_UV.size.x || uv_size.y != m_UV.size.y) ? true : false;
		m_IsChangedBaseColor =
			((base_color.r != m_BaseColor.r ||
			  base_color.g != m_BaseColor.g ||
			  base_color.b != m_BaseColor.b ||
			  base_color.a != m_BaseColor.a)) ? true : false;;
		
		// m_Mtx takes hMtx as given, with no size/center product applied here.
		m_Mtx.Copy(ref hMtx);
	}
	//行列からTSを作成しているバージョン
	public void SetDataTest2(int hImageId, short[] hImageSize, float[] hUVPos, float[] hUVSize, float[] hCenter,
	                   Matrix23 hMtx) {
		// Overload without colors: base color, offset color and the color flag keep their previous
		// state.
		m_ImageId = hImageId;
		
		Vector2 uv_pos = m_UV.pos;
		Vector2 uv_size = m_UV.size;
		
		m_UV.pos.x = hUVPos[0];
		m_UV.pos.y = hUVPos[1];
		m_UV.size.x = hUVSize[0];
		m_UV.size.y = hUVSize[1];
		m_Size.x = hImageSize[0] * m_UV.size.x;
		m_Size.y = hImageSize[1] * m_UV.size.y;

		m_IsChangedUVPos = (uv_pos.x != m_UV.pos.x || uv_pos.y != m_UV.pos.y) ? true : false;
		m_IsChangedUVSize = (uv_size.x != m_UV.size.x || uv_size.y != m_UV.size.y) ? true : false;
		
		m_Mtx.Copy(ref hMtx);
	}
	
	//test だとXeSpriteの中でDrawしてしまう何か適当な奴
	public static void DrawFastTest( Matrix4x4 hScreen2WorldMat, Mesh hMesh,  Material hMtrl, int sPass) {
		// Static; activates the pass on a plain Unity Material and draws immediately, touching no
		// sprite state.
		hMtrl.SetPass(sPass);
		
		Graphics.DrawMeshNow(hMesh, hScreen2WorldMat);
	}
	
	//描画直前に送られていないためResourceAccessがCPUパック
	public void DrawMaterial() {
		// Sets only the pass; DrawMesh must follow. If m_OtherPackNo is non-negative but the list
		// is empty, no pass is set, and the index must be below Count.
		if (m_OtherPackNo < 0) {
			m_Mtrl.SetPass(m_Pass, true);
		} else if (m_OtherMtrl.Count > 0) {
			m_OtherMtrl[m_OtherPackNo].SetPass(m_Pass, true);
		}
	}
	
	public void DrawMesh( Matrix4x4 hScreen2WorldMat) {
		// The mesh is the unit quad, so size and position come entirely from m_Mtx, multiplied
		// after the screen-to-world matrix.
		Graphics.DrawMeshNow(m_Mesh, hScreen2WorldMat * m_Mtx.ToUnityMatrix());
	}
	
	//ResourceAccessがCPUパックのとき
	public void Draw(Matrix4x4 hScreen2WorldMat){
		// DrawMaterial and DrawMesh combined in one call.
		if (m_OtherPackNo < 0) {
			m_Mtrl.SetPass(m_Pass, true);
		} else if (m_OtherMtrl.Count > 0) {
			m_OtherMtrl[m_OtherPackNo].SetPass(m_Pass, true);
		}
		Graphics.DrawMeshNow(m_Mesh, hScreen2WorldMat * m_Mtx.ToUnityMatrix());
	}


	//---------------------------------------------------------
	// 引数（行列）の変換
	//---------------------------------------------------------
	public void UpdateVertex( ref Matrix23 a_ref_hMtx ) {
		// 出力データの更新
		if (m_BaseVtx != null) {
			// A CPU-side copy of the transformed corners for GetOutputVertex; the mesh's own
			// vertices are not changed.
			Matrix23.Multiply (out m_OutputVtx [0], ref m_BaseVtx [0], ref a_ref_hMtx);
			Matrix23.Multiply (out m_OutputVtx [1], ref m_BaseVtx [1], ref a_ref_hMtx);
			Matrix23.Multiply (out m_OutputVtx [2], ref m_BaseVtx [2], ref a_ref_hMtx);
			Matrix23.Multiply (out m_OutputVtx [3], ref m_BaseVtx [3], ref a_ref_hMtx);
		}
	}
	
	//---------------------------------------------------------
	// 各値の書き換え
	//---------------------------------------------------------
	private void UpdateMesh() {
		// Rewrites all four UVs when either flag is set, with v = 1 - y as in CreateRect. Example
		// pos (0.25,0.25), size (0.5,0.5): vertex 0 gets (0.25,0.75) and vertex 3 gets
		// (0.75,0.25).
		if (m_IsChangedUVPos || m_IsChangedUVSize) {
			// Mesh.uv returns a copy, so the edited array must be assigned back below.
			Vector2[] uv = m_Mesh.uv;

			uv[0].x = m_UV.pos.x;
			uv[0].y = 1.0f - ( m_UV.pos.y);
			uv[1].x = m_UV.pos.x + m_UV.size.x;
			uv[1].y = 1.0f - ( m_UV.pos.y );
			uv[2].x = m_UV.pos.x;
			uv[2].y = 1.0f - ( m_UV.pos.y + m_UV.size.y);
			uv[3].x = m_UV.pos.x + m_UV.size.x;
			uv[3].y = 1.0f - ( m_UV.pos.y + m_UV.size.y);
			
			
			m_Mesh.uv = uv;
		}
		
		if (m_IsChangedBaseColor) {
			Color[] color = m_Mesh.colors;
			color[0] = m_BaseColor;
			color[1] = m_BaseColor;
			color[2] = m_BaseColor;
			color[3] = m_BaseColor;
			m_Mesh.colors = color;
		}
	}

	private void UpdateMaterial() {
		// The offset color goes to the material, not the vertices, and it goes to the same
		// material that Draw selects.
		if (m_OtherPackNo < 0) {
			m_Mtrl.SetMaterialParam_OffsetColor ( ref m_OffsetColor );
		} else if (m_OtherMtrl.Count > 0) {
			m_OtherMtrl[m_OtherPackNo].SetMaterialParam_OffsetColor ( ref m_OffsetColor );
		}
	}
	
	
	// フルデータ
	//Matrix23で保存してあるもの
	//上のバージョンはメッシュのマテリアルに直接セットするバージョン。（行列から作成）
	public void SetData(int hImageId, short[] hImageSize, float[] hUVPos, float[] hUVSize, float[] hCenter, 
	                    byte[] hBaseColor, byte[] hOfsColor, Matrix23 hMtx) {
		// Like SetDataTest2, but also stores the center and composes m_Mtx = hMtx times the
		// size-center matrix here, so the parameterless Update can follow directly.
		m_ImageId = hImageId;
		
		Vector2 uv_pos = m_UV.pos;
		Vector2 uv_size = m_UV.size;
		
		m_UV.pos.x = hUVPos[0];
		m_UV.pos.y = hUVPos[1];
		m_UV.size.x = hUVSize[0];
		m_UV.size.y = hUVSize[1];
		m_Size.x = hImageSize[0] * m_UV.size.x;
		m_Size.y = hImageSize[1] * m_UV.size.y;
		
		// Not clamped here, unlike SetCenter.
		m_Center.x = hCenter[0];
		m_Center.y = hCenter[1];
		
		Color base_color = m_BaseColor;
		m_BaseColor.r = hBaseColor[0];
		m_BaseColor.g = hBaseColor[1];
		m_BaseColor.b = hBaseColor[2];
		m_BaseColor.a = hBaseColor[3];
		// Color's division operator divides all four channels, giving the same result as dividing
		// each one separately.
		m_BaseColor /= 255.0f;
		
		m_OffsetColor.r = hOfsColor[0];
		m_OffsetColor.g = hOfsColor[1];
		m_OffsetColor.b = hOfsColor[2];
		m_OffsetColor.a = hOfsColor[3];
		m_OffsetColor /= 255.0f;

		m_IsChangedUVPos = (uv_pos.x != m_UV.pos.x || uv_pos.y != m_UV.pos.y) ? true : false;
		m_IsChangedUVSize = (uv_size.x != m_UV.size.x || uv_size.y != m_UV.size.y) ? true : false;
		m_IsChangedBaseColor =
			((base_color.r != m_BaseColor.r ||
			  base_color.g != m_BaseColor.g ||
			  base_color.b != m_BaseColor.b ||
			  base_color.a != m_BaseColor.a)) ? true : false;;
		
		m_SizeCenterMtx._00 = m_Size.x;
		m_SizeCenterMtx._02 = m_Size.x * -m_Center.x;
		m_SizeCenterMtx._11 = m_Size.y;
		m_SizeCenterMtx._12 = m_Size.y * -m_Center.y;

		Matrix23.Multiply(out m_Mtx, ref hMtx, ref m_SizeCenterMtx );
	}

	// カラー情報なし
	public void SetData(int hImageId, short[] hImageSize, float[] hUVPos, float[] hUVSize, float[] hCenter, 
	                    Matrix23 hMtx) {
		// Overload without colors: base color, offset color and the color flag keep their previous
		// state.
		m_ImageId = hImageId;
		
		Vector2 uv_pos = m_UV.pos;
		Vector2 uv_size = m_UV.size;

		m_UV.pos.x = hUVPos[0];
		m_UV.pos.y = hUVPos[1];
		m_UV.size.x = hUVSize[0];
		m_UV.size.y = hUVSize[1];
		m_Size.x = hImageSize[0] * m_UV.size.x;
		m_Size.y = hImageSize[1] * m_UV.size.y;

		m_Center.x = hCenter[0];
		m_Center.y = hCenter[1];

		m_IsChangedUVPos = (uv_pos.x != m_UV.pos.x || uv_pos.y != m_UV.pos.y) ? true : false;
		m_IsChangedUVSize = (uv_size.x != m_UV.size.x || uv_size.y != m_UV.size.y) ? true : false;
		
		m_SizeCenterMtx._00 = m_Size.x;
		m_SizeCenterMtx._02 = m_Size.x * -m_Center.x;
		m_SizeCenterMtx._11 = m_Size.y;
		m_SizeCenterMtx._12 = m_Size.y * -m_Center.y;
		Matrix23.Multiply(out m_Mtx, ref hMtx, ref m_SizeCenterMtx );
	}

	// 矩形当たり判定
	public void SetRectHitData(int hImageId, short[] hImageSize, float[] hUVSize, Matrix23 hMtx) {
		// Keeps the earlier UV position, center and colors, and builds m_Mtx for IsHit.
		m_ImageId = hImageId;

		//uv_posはセットする必要がないのでセットしない
		m_UV.size.x = hUVSize[0];
		m_UV.size.y = hUVSize[1];
		m_Size.x = hImageSize[0] * m_UV.size.x;
		m_Size.y = hImageSize[1] * m_UV.size.y;
		
		m_SizeCenterMtx._00 = m_Size.x;
		m_SizeCenterMtx._02 = m_Size.x * -m_Center.x;
		m_SizeCenterMtx._11 = m_Size.y;
		m_SizeCenterMtx._12 = m_Size.y * -m_Center.y;
		
		Matrix23.Multiply( out m_Mtx, ref hMtx, ref m_SizeCenterMtx );
		
		m_IsRectHit = true;
	}
	
	//行列がutil_Matrix4x4の偶数形のとき
	public void SetRectHitDataTest(int hImageId, short[] hImageSize, float[] hUVSize, Matrix23 hMtx) {
		// Same as SetRectHitData, but copies hMtx into m_Mtx unchanged.
		m_ImageId = hImageId;

		//uv_posはセットする必要がないのでセットしない
		m_UV.size.x = hUVSize[0];
		m_UV.size.y = hUVSize[1];
		m_Size.x = hImageSize[0] * m_UV.size.x;
		m_Size.y = hImageSize[1] * m_UV.size.y;
		
		m_IsRectHit = true;

		m_Mtx.Copy(ref hMtx);
	}
	
	// カラー情報のみ
	public void SetColor(byte[] hBaseColor, byte[] hOfsColor) {
		// Only the change flag is set here; the mesh colors change at the next Update, while the
		// offset color is always replaced.
		Color base_color = m_BaseColor;
		m_BaseColor.r = hBaseColor[0];
		m_BaseColor.g = hBaseColor[1];
		m_BaseColor.b = hBaseColor[2];
		m_BaseColor.a = hBaseColor[3];
		m_BaseColor /= 255.0f;
		
		m_OffsetColor.r = hOfsColor[0];
		m_OffsetColor.g = hOfsColor[1];
		m_OffsetColor.b = hOfsColor[2];
		m_OffsetColor.a = hOfsColor[3];
		m_OffsetColor /= 255.0f;
		
		m_IsChangedBaseColor =
			((base_color.r != m_BaseColor.r ||
			  base_color.g != m_BaseColor.g ||
			  base_color.b != m_BaseColor.b ||
			  base_color.a != m_BaseColor.a)) ? true : false;;
	}
	
	public void SetMainTextureWrapMode ( TextureWrapMode hWrapMode ) {
		// Affects only the main material, never the extra ones.
		m_Mtrl.SetMaterialParam_MainTextureWrapMode(hWrapMode);
	}
	
	public void SetSize(float hSizeX, float hSizeY) {
		// Nothing is rebuilt here; the new size takes effect at the next Update(ref), SetData,
		// SetRectHitData or UpdateSizeCenterMatrix.
		m_Size.x = hSizeX;
		m_Size.y = hSizeY;
	}
	
	public void SetUVPos(float hPosU, float hPosV) {
		Vector2 uv_pos = m_UV.pos;

		if (m_ChromaPack) { //パックの03の環境
			// Adds half a pixel and reads the width from the main material, so a texture must be
			// set first. Width 256 with hPosU 10 gives 10.5/256 ≈ 0.041; on the chroma path it is
			// 10.5/170.67 ≈ 0.0615.
			m_UV.pos.x = (hPosU + 0.5f) / (GetTextureWidth() * 2.0f / 3.0f);
		} else {
			m_UV.pos.x = (hPosU + 0.5f) / GetTextureWidth();
		}
		m_UV.pos.y = (hPosV + 0.5f) / GetTextureHeight();
		
		m_IsChangedUVPos = (uv_pos.x != m_UV.pos.x || uv_pos.y != m_UV.pos.y) ? true : false;
	}
	
	public void SetUVSize(float hSizeU, float hSizeV) {
		Vector2 uv_size = m_UV.size;
		if (m_ChromaPack) { //パックの03の環境
			// Subtracts half a pixel: 32 on a width of 256 gives 31.5/256 ≈ 0.123.
			m_UV.size.x = (hSizeU - 0.5f) / (GetTextureWidth() * 2.0f / 3.0f);
		} else {
			m_UV.size.x = (hSizeU - 0.5f) / GetTextureWidth();
		}
		m_UV.size.y = (hSizeV - 0.5f) / GetTextureHeight();
		
		m_IsChangedUVSize = (uv_size.x != m_UV.size.x || uv_size.y != m_UV.size.y) ? true : false;
	}
	
	public void SetCenter(float hCenterX, float hCenterY) {
		// Values are kept in 0..1, so 1.5 becomes 1 and -0.2 becomes 0.
		hCenterX = Mathf.Clamp01(hCenterX);
		hCenterY = Mathf.Clamp01(hCenterY);
		
		m_Center.x = hCenterX;
		m_Center.y = hCenterY;
	}
	public void SetBaseColor(ref Color hColor) {
		Color base_color = m_BaseColor;
		m_BaseColor = hColor;

		m_IsChangedBaseColor =
			((base_color.r != m_BaseColor.r ||
			  base_color.g != m_BaseColor.g ||
			  base_color.b != m_BaseColor.b ||
			  base_color.a != m_BaseColor.a)) ? true : false;;
		
		// Writes the mesh colors immediately and leaves the flag set, so the next UpdateMesh
		// writes them again.
		if (m_IsChangedBaseColor) {
			Color[] color = m_Mesh.colors;
			color[0] = m_BaseColor;
			color[1] = m_BaseColor;
			color[2] = m_BaseColor;
			color[3] = m_BaseColor;
			m_Mesh.colors = color;
		}

	}
	public void SetBaseColor(float[] hColor) {
		Color base_color = m_BaseColor;
		// Channels are taken as already in 0..1; there is no division by 255.
		m_BaseColor.r = hColor[0];
		m_BaseColor.g = hColor[1];
		m_BaseColor.b = hColor[2];
		m_BaseColor.a = hColor[3];
		
		m_IsChangedBaseColor =
			((base_color.r != m_BaseColor.r ||
			  base_color.g != m_BaseColor.g ||
			  base_color.b != m_BaseColor.b ||
			  base_color.a != m_BaseColor.a)) ? true : false;;

		if (m_IsChangedBaseColor) {
			Color[] color = m_Mesh.colors;
			color[0] = m_BaseColor;
			color[1] = m_BaseColor;
			color[2] = m_BaseColor;
			color[3] = m_BaseColor;
			m_Mesh.colors = color;
		}
	}
	
	//Color型で入ってくるバージョン
	public void SetOffsetColor(Color hColor) {
		// Sent to the material at the next UpdateMaterial, not right away.
		m_OffsetColor = hColor;
	}
	public void SetOffsetColor(float hr, float hg, float hb, float ha) {
		m_OffsetColor.r = hr;
		m_OffsetColor.g = hg;
		m_OffsetColor.b = hb;
		m_OffsetColor.a = ha;
	}
	
	//--------------------------------------------------------------------
	// 取得関連
	//--------------------------------------------------------------------
	public Vector2 GetImageSize() {
		return m_Size;
	}
	
	public Vector2 GetUVSize() {
		return m_UV.size;
	}
	
	public Vector2 GetUVPos() {
		return m_UV.pos;
	}
	
	public float GetTextureWidth() {
		// Always reads the main material, even while an extra pack is active.
		return m_Mtrl.GetMaterialParam_MainTextureWidth();
	}
	
	public float GetTextureHeight() {
		return m_Mtrl.GetMaterialParam_MainTextureHeight();
	}
	
	public Color GetBaseColor() {
		return m_BaseColor;
	}
	
	public Color GetOffsetColor() {
		return m_OffsetColor;
	}
	
	//XeObjectで作ってLE向けに取得
	public void SetMatrix( ref Matrix23 hMtx ) {
		// Plain assignment; no size or center is applied.
		m_Mtx = hMtx;
	}
	
	public Matrix23 GetMatrix() {
		return m_Mtx;
	}

	public void SetBaseVertex(Vector2[] vtx) {
		// vtx needs at least four elements; the output copies are overwritten as well, so
		// GetOutputVertex returns them untransformed until the next UpdateVertex.
		m_OutputVtx[0] = m_BaseVtx[0] = vtx[0];
		m_OutputVtx[1] = m_BaseVtx[1] = vtx[1];
		m_OutputVtx[2] = m_BaseVtx[2] = vtx[2];
		m_OutputVtx[3] = m_BaseVtx[3] = vtx[3];
	}
	
	public Vector2[] GetOutputVertex() {
		// Returns the internal array itself, so writes by the caller change the sprite's data.
		return m_OutputVtx;
	}
	
	public int ImageId {
		get { return m_ImageId; }
		set { m_ImageId = value; }
	}
	
	//***********************************************************************************************************
	public bool IsChangeUVPos {
		get { return m_IsChangedUVPos; }
		set { m_IsChangedUVPos = value; }
	}
	
	//***********************************************************************************************************
	public bool IsChangeUVSize {
		get { return m_IsChangedUVSize; }
		set { m_IsChangedUVSize = value; }
	}

	//***********************************************************************************************************
	public int AddPackTexId {
		// Setting -1 switches drawing and the offset color back to the main material.
		get { return m_OtherPackNo; }
		set { m_OtherPackNo = value; }
	}
	
	//***********************************************************************************************************
	public bool IsRectHit {
		get { return m_IsRectHit; }
		set { m_IsRectHit = value; }
	}
	
	//--------------------------------------------------------------------
	// 追加関連
	//--------------------------------------------------------------------
	public Vector2 GetPos() {
		// The translation column, i.e. where the unit (0,0) corner lands; with center 0.5 this is
		// a corner of the quad, not its middle.
		return new Vector2(m_Mtx._02, m_Mtx._12);
	}
	
	//--------------------------------------------------------------------
	// Mesh関連
	//--------------------------------------------------------------------
	public Vector3[] GetOrgVtx() {
		return m_OrgVtx;
	}
	
	public Mesh GetMesh() {
		return m_Mesh;
	}

	//--------------------------------------------------------------------
	// Material関連
	//--------------------------------------------------------------------
	public XeMaterial GetMaterial() {
		return m_Mtrl;
	}

	public XeMaterial GetOtherMaterial( int hPackNo ) {
		return m_OtherMtrl[hPackNo];
	}
	
	public void AddMaterial() {
		// Uses the shader chosen in the constructor; the ChromaPack switch in SetupPackTexture
		// does not change SHADER_NAME.
		m_OtherMtrl.Add( new XeMaterial(SHADER_NAME, false) );
	}
	
	public void SetTexture( int materialIndex, TextureChain texture) {
		// materialIndex must be an existing index into m_OtherMtrl.
		m_OtherMtrl[materialIndex].SetMainTexture(texture);
	}
	
	public void SetTextureWrapMode( int materialIndex, TextureWrapMode wrapMode) {
		m_OtherMtrl[materialIndex].SetMaterialParam_MainTextureWrapMode(wrapMode);
	}
	
	public void SetTextureOffset( int materialIndex, Vector2 offset) {
		m_OtherMtrl[materialIndex].SetMaterialParam_MainTextureOffset (ref offset);
	}
	
	public void SetTextureScale( int materialIndex, Vector2 size) {
		m_OtherMtrl[materialIndex].SetMaterialParam_MainTextureScale (ref size);
	}
	
	//--------------------------------------------------------------------
	// 描画
	//--------------------------------------------------------------------
	public void SetPass( int pass ) {
		m_Pass = pass;
	}
	
	public int GetPass() {
		return m_Pass;
	}
	
	//--------------------------------------------------------------------
	// プロパティ
	//--------------------------------------------------------------------
	
	//***********************************************************************************************************
	public EnShaderID ShaderID {
		get { return m_ShaderID; }
	}
	
	//***********************************************************************************************************
	public bool IsInitOtherMtrl {
		get { return m_IsInitOtherMtrl; }
		set { m_IsInitOtherMtrl = value; }
	}
	
	//***********************************************************************************************************
	public Vector2 TexturePosition {
		get { return m_UV.pos; }
	}
	
	//***********************************************************************************************************
	public Vector2 TextureSize {
		get { return m_UV.size; }
	}
	
	//***********************************************************************************************************
	public bool IsFlipX {
		get { return m_IsFlipX; }
		set { m_IsFlipX = value; }
	}
	
	//***********************************************************************************************************
	public bool IsFlipY {
		get { return m_IsFlipY; }
		set { m_IsFlipY = value; }
	}

	//***********************************************************************************************************
	public float UVLeft {
		// Flipping swaps the edges: pos.x 0.25 with size 0.5 gives left 0.25 and right 0.75, and
		// flipped gives left 0.75.
		get { 
			if (m_IsFlipX) {
				return m_UV.pos.x + m_UV.size.x;
			}
			return m_UV.pos.x; 
		}
	}
	
	//***********************************************************************************************************
	public float UVRight {
		get { 
			if (m_IsFlipX) {
				return m_UV.pos.x; 
			}
			return m_UV.pos.x + m_UV.size.x; 
		}
	}
	
	//***********************************************************************************************************
	public float UVTop {
		// Returns mesh-space v (1 - y): pos.y 0.25 with size 0.5 gives top 0.75 and bottom 0.25,
		// and these swap when flipped.
		get { 
			if (m_IsFlipY) {
				return 1.0f - (m_UV.pos.y + m_UV.size.y); 
			}
			return 1.0f - m_UV.pos.y; 
		}
	}
	
	//***********************************************************************************************************
	public float UVBottom {
		get { 
			if (m_IsFlipY) {
				return 1.0f - m_UV.pos.y; 
			}
			return 1.0f - (m_UV.pos.y + m_UV.size.y); 
		}
	}

	//***********************************************************************************************************
	public bool IsDelete {
		// True once Delete has run.
		get { return m_IsDelete; }	
	}
}
