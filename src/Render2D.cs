/*
 * Draws the game's 2D layer with immediate-mode GL calls after the attached camera renders: flash
 * content first, then queued sprites, then lines. Callers queue sprites into per-frame group
 * lists, a persistent static list or a per-frame flash list, and queue lines with AddLine. Update
 * advances the flash manager, updates the Default and Top sprites, and runs any requested
 * screenshot. OnPostRender builds the screen-to-world matrix on the first render, or after
 * UpdateWindowSize, and then draws and clears the per-frame lists. DrawSprite3 batches consecutive
 * sprites that share shader, texture, pass and colours into one GL triangle run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Render2D : MonoBehaviour
{
	/// <summary>
	/// Indexes mSpriteList; Max is the group count and sizes the array, so it is not a usable
	/// group.
	/// </summary>
	public enum SpriteGroupType
	{
		Default = 0,
		Top = 1,
		Max = 2,
	}

	private FlashManager mFlashManager = null;

	private Camera mCamera2D = null;
	private Matrix4x4 mMtxScreenScale;
	private Matrix4x4 mMtxScreen2Projection;
	/// <summary>
	/// Rebuilt only in OnPostRender while mRendered1st is false, so later scale changes reach it
	/// only through UpdateWindowSize.
	/// </summary>
	private Matrix4x4 mMtxScreen2World;
	private Matrix4x4 mMtxProjection2World;
	private bool mRendered1st = false;

	private List<XeSprite> mFlashSpriteList;
	private List<XeSprite> mSpriteStaticList;
	/// <summary>
	/// Default and Top queues, emptied after every draw, so callers must add their sprites again
	/// each frame.
	/// </summary>
	private List<XeSprite>[] mSpriteList = new List<XeSprite>[(int)SpriteGroupType.Max];
	private ArrayList mLineList = null;
	private XeMaterial mCurrentMaterial = null;
	/// <summary>
	/// Shared by every Render2D instance and created lazily by the first DrawSprite3 call.
	/// </summary>
	private static XeMaterial sMaterial_SpriteAnimeShader3 = null;
	private static XeMaterial sMaterial_ChromaPack = null;
	private static XeMaterial sMaterial_SpriteShader3Cg = null;
	private bool mTakeScreenShot = false;
	private Texture2D mScreenShotTexture = null;
	private Color mScreenShotBackgroundColor;
	private Vector3 mVec3 = new Vector3(0, 0, 0);
	private Material mLineMtrl;

	public FlashManager Flash { get { return mFlashManager; } }
	public Matrix4x4 MtxScreen2World{ get{ return mMtxScreen2World; } }

	public Render2D()
	{
		mFlashManager = new FlashManager();

		mFlashSpriteList = new List<XeSprite>();
		mSpriteStaticList = new List<XeSprite>();
		for (int i = 0; i < mSpriteList.Length; i++)
		{
			mSpriteList[i] = new List<XeSprite>();
		}
		mLineList = new ArrayList();

		mScreenShotTexture = null;
		mTakeScreenShot = false;
	}

	/// <summary>
	/// Maps screen pixels to clip space with the origin at the top left and y pointing down; e.g.
	/// with width 1000 and scale 1, x 0 gives -1 and x 500 gives 0, while y 0 gives +1.
	/// </summary>
	private void update_mtx_screen2projection(float scale)
	{
		mMtxScreen2Projection.m00 = 2.0f / Screen.width * scale;
		mMtxScreen2Projection.m01 = 0.0f;
		mMtxScreen2Projection.m02 = 0.0f;
		mMtxScreen2Projection.m03 = -1.0f;
		mMtxScreen2Projection.m10 = 0.0f;
		mMtxScreen2Projection.m11 = -2.0f / Screen.height * scale;
		mMtxScreen2Projection.m12 = 0.0f;
		mMtxScreen2Projection.m13 = 1.0f;
		mMtxScreen2Projection.m20 = 0.0f;
		mMtxScreen2Projection.m21 = 0.0f;
		mMtxScreen2Projection.m22 = -1.0f;
		mMtxScreen2Projection.m23 = -0.5f;
		mMtxScreen2Projection.m30 = 0.0f;
		mMtxScreen2Projection.m31 = 0.0f;
		mMtxScreen2Projection.m32 = 0.0f;
		mMtxScreen2Projection.m33 = 1.0f;
	}

	void Awake()
	{
		// Keeps this component alive across scene loads, so queued lists and the shared materials
		// persist.
		GameObject.DontDestroyOnLoad(this);

		mMtxScreenScale    = new Matrix4x4();
		mMtxScreen2Projection = new Matrix4x4();
		mMtxScreen2World   = new Matrix4x4();
		mMtxProjection2World = new Matrix4x4();
		// The projection part must exist before the first OnPostRender combines it with the camera
		// matrices.
		update_mtx_screen2projection(SystemManager.AdjustScale);
		mMtxScreenScale.m22 = 1.0f;
		mMtxScreenScale.m33 = 1.0f;
		mLineMtrl = new Material(Shader.Find("SpriteShader3Cg"));
	}

	// Use this for initialization
	void Start ()
	{
		mRendered1st = false;
		mCamera2D = this.GetComponent<Camera>();
		ClearSpriteList();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only refreshes the screen-to-projection matrix; mMtxScreen2World keeps its old value
		// until mRendered1st is reset.
		update_mtx_screen2projection(SystemManager.AdjustScale);
		mFlashManager.Update();
		UpdateAllSprite();

		// Screenshots are deferred to Update, so the capture happens outside this camera's own
		// render callback.
		if (mTakeScreenShot)
		{
			mTakeScreenShot = false;
			ScreenShot();
		}
	}

	public void UpdateWindowSize(float scale)
	{
		update_mtx_screen2projection(scale);
		// Forces OnPostRender to rebuild the screen-to-world matrix with the new scale.
		mRendered1st = false;
	}

	//
	// SpriteのDrawに、GL.xxx関数を使用します。
	//
	void OnPostRender()
	{
		// 逆行列を求める処理は計算が重い。
		// 未だに原因は不明だが、Render2Dが呼ばれる数回前（まだカメラが初期化されてないとき？）に
		// カメラパラメータとして以下の値が取得しても失敗する。（Screen2Worldのaffine成分が大きくずれる）
		// そのため初回は取得を遅延させることで対応する。
		if (!mRendered1st)
		{
			mRendered1st = true;
			// Inverting projection times view gives a clip-to-world matrix; appending the
			// screen-to-clip matrix lets flash content map pixel coordinates straight to world
			// space.
			mMtxProjection2World = mCamera2D.projectionMatrix * mCamera2D.worldToCameraMatrix;
			mMtxProjection2World = mMtxProjection2World.inverse;
			mMtxScreen2World = mMtxProjection2World * mMtxScreen2Projection;
		}

		mFlashManager.Render(mMtxScreen2World);

		// Sprites are drawn after flash content in the same post-render pass.
		DrawAllSprite();
	}

	/// <summary>
	/// Only the Default and Top groups are updated here; flash and static sprites are drawn but not
	/// updated.
	/// </summary>
	private void UpdateAllSprite()
	{
		int cnt = 0;
		cnt += mSpriteStaticList.Count;
		List<XeSprite> list = null;

		list = mSpriteList[(int)SpriteGroupType.Default];
		{
			int l_cnt = list.Count;
			for (int idx = 0; idx < l_cnt; ++idx)
			{
				list[idx].Update();
			}
		}

		list = mSpriteList[(int)SpriteGroupType.Top];
		{
			int l_cnt = list.Count;
			for (int idx = 0; idx < l_cnt; ++idx)
			{
				list[idx].Update();
			}
		}
	}

	/// <summary>
	/// Draw order is flash, static, Default, Top, then lines; only the static list survives into
	/// the next frame.
	/// </summary>
	private void DrawAllSprite()
	{
		DrawSprite3(mFlashSpriteList);
		mFlashSpriteList.Clear();

		DrawSprite3(mSpriteStaticList);

		List<XeSprite> list = null;
		list = mSpriteList[(int)SpriteGroupType.Default];
		DrawSprite3(list);
		list.Clear();

		list = mSpriteList[(int)SpriteGroupType.Top];
		DrawSprite3(list);
		list.Clear();

		DrawLine(mLineList);
		mLineList.Clear();
	}

	/// <summary>
	/// Draws all non-deleted lines as one GL.LINES batch in base-resolution pixel space with the
	/// line material.
	/// </summary>
	private void DrawLine(ArrayList list)
	{
		if (list.Count == 0)
		{
			return;
		}

		Line line = null;
		int i;
		// Finds the first non-deleted entry so drawing starts from index i without revisiting
		// deleted ones.
		for (i = 0; i < list.Count; ++i)
		{
			line = (Line)list[i];
			if (line.IsDelete == true)
			{
				continue;
			}
			break;
		}

		if (line == null)
		{
			return;
		}
		mLineMtrl.SetPass(0);

		GL.PushMatrix();
		// Top is 0 and bottom is BaseHeight, so y grows downward like the screen matrix.
		GL.LoadPixelMatrix (0, AppEnv.BaseWidth, AppEnv.BaseHeight, 0);

		GL.Begin (GL.LINES);
		GL.LoadIdentity ();

		for (; i < list.Count; ++i)
		{
			line = (Line)list[i];
			if (line.IsDelete == true)
			{
				continue;
			}
			// Lines with no output vertices are skipped; the vertices are sent in order, so each
			// consecutive pair forms one segment.
			Vector2[] p = line.GetOutputVertex();
			if (p == null)
			{
				continue;
			}

			GL.Color(line.GetBaseColor());
			for (int j = 0; j < p.Length; j ++)
			{
				GL.TexCoord(Vector3.zero);
				GL.Vertex3(p[j].x, p[j].y, 0);
			}
		}

		GL.End ();

		GL.PopMatrix ();
	}

	/// <summary>
	/// Draws a sprite list as textured triangles, starting a new GL batch whenever the shader ID,
	/// main texture, pass, base colour or offset colour differs from the previous sprite.
	/// </summary>
	private void DrawSprite3(List<XeSprite> a_list)
	{
		// The three shared materials are created together the first time, gated on the
		// SpriteShader3Cg one.
		if (sMaterial_SpriteShader3Cg == null)
		{
			sMaterial_SpriteShader3Cg = new XeMaterial(XeMaterial.ShaderType.SpriteShader3Cg, true);
			if (sMaterial_SpriteAnimeShader3 == null)
			{
				sMaterial_SpriteAnimeShader3 = new XeMaterial(XeMaterial.ShaderType.SpriteAnimeShader3, true);
			}
			if (sMaterial_ChromaPack == null)
			{
				sMaterial_ChromaPack = new XeMaterial(XeMaterial.ShaderType.ChromaPack, true);
			}
		}

		if (a_list.Count == 0)
		{
			return;
		}

		XeSprite tSpr = a_list[0];
		Color old_color = tSpr.GetBaseColor();
		Color old_offs = tSpr.GetOffsetColor();
		XeSprite.EnShaderID old_shaderID = tSpr.ShaderID;
		int pass = -1;

		int i;
		// Chooses material and pass from the first non-deleted sprite; if every sprite is deleted
		// pass stays -1 and nothing is drawn.
		for (i = 0; i < a_list.Count; i++)
		{
			tSpr = a_list[i];
			if (tSpr.IsDelete == true)
			{
				continue;
			}
			old_color = tSpr.GetBaseColor();
			old_offs = tSpr.GetOffsetColor();
			old_shaderID = tSpr.ShaderID;
			pass = tSpr.GetPass();

			XeMaterial mat = tSpr.GetMaterial();
			XeMaterial.ShaderType shaderType = mat.GetShaderType();
			// The three known shader types use the shared static material, with SetMaterialParam
			// called on the sprite's material; any other type uses the sprite's material directly.
			if (shaderType == XeMaterial.ShaderType.SpriteShader3Cg)
			{
				mCurrentMaterial = sMaterial_SpriteShader3Cg;
				mCurrentMaterial.SetMaterialParam(mat);
			}
			else if (shaderType == XeMaterial.ShaderType.ChromaPack)
			{
				mCurrentMaterial = sMaterial_ChromaPack;
				mCurrentMaterial.SetMaterialParam(mat);
			}
			else if (shaderType == XeMaterial.ShaderType.SpriteAnimeShader3)
			{
				mCurrentMaterial = sMaterial_SpriteAnimeShader3;
				mCurrentMaterial.SetMaterialParam(mat);
			}
			else
			{
				mCurrentMaterial = mat;
			}

			// ChromaPack sprites always use pass 0 regardless of GetPass.
			if (tSpr.ShaderID == XeSprite.EnShaderID.enShaderID_ChromaPack)
			{
				mCurrentMaterial.SetPass(0, true);
			}
			else
			{
				mCurrentMaterial.SetPass(pass, true);
			}
			break;
		}

		if (pass == -1)
		{
			return;
		}

		GL.PushMatrix();
		GL.LoadPixelMatrix (0, AppEnv.BaseWidth, AppEnv.BaseHeight, 0);
		GL.Begin (GL.TRIANGLES);
		GL.LoadIdentity ();

		// Resumes at the sprite that set the first material, so it is drawn in this loop too.
		for (; i < a_list.Count; i++)
		{
			tSpr = a_list[i];
			if (tSpr.IsDelete == true)
			{
				continue;
			}
			XeMaterial mat = tSpr.GetMaterial();
			bool need_refresh = (old_shaderID != tSpr.ShaderID)
				|| (mCurrentMaterial.CompareMainTexture(mat) == false)
				|| (pass != tSpr.GetPass())
				|| (old_color != tSpr.GetBaseColor())
				|| (old_offs != tSpr.GetOffsetColor());
			if (need_refresh)
			{
				old_color = tSpr.GetBaseColor();
				old_offs = tSpr.GetOffsetColor();
				// Material and pass changes must happen outside a GL.Begin/End block, so the
				// current batch is closed and a new one opened after switching.
				GL.End();

				XeMaterial mat2 = mat;
				XeMaterial.ShaderType shaderType = mat2.GetShaderType();
				if (shaderType == XeMaterial.ShaderType.SpriteShader3Cg)
				{
					mCurrentMaterial = sMaterial_SpriteShader3Cg;
					mCurrentMaterial.SetMaterialParam(mat2);
				}
				else if (shaderType == XeMaterial.ShaderType.ChromaPack)
				{
					mCurrentMaterial = sMaterial_ChromaPack;
					mCurrentMaterial.SetMaterialParam(mat2);
				}
				else if (shaderType == XeMaterial.ShaderType.SpriteAnimeShader3)
				{
					mCurrentMaterial = sMaterial_SpriteAnimeShader3;
					mCurrentMaterial.SetMaterialParam(mat2);
				}
				else
				{
					mCurrentMaterial = mat2;
				}

				old_shaderID = tSpr.ShaderID;
				pass = tSpr.GetPass();
				if (tSpr.ShaderID == XeSprite.EnShaderID.enShaderID_ChromaPack)
				{
					mCurrentMaterial.SetPass(0, true);
				}
				else
				{
					mCurrentMaterial.SetPass(pass, true);
				}

				GL.Begin(GL.TRIANGLES);
				GL.LoadIdentity();
			}

			float uvLeft = tSpr.UVLeft;
			float uvRight = tSpr.UVRight;
			float uvTop = tSpr.UVTop;
			float uvBottom = tSpr.UVBottom;

			GL.Color(tSpr.GetBaseColor());
			Vector2[] p = tSpr.GetOutputVertex();

			// Each quad becomes two triangles, p0-p1-p3 and p3-p2-p0, with p0 top-left, p1
			// top-right, p2 bottom-left and p3 bottom-right in UV terms.
			mVec3.x = uvLeft; mVec3.y = uvTop;
			GL.TexCoord(mVec3);
			GL.Vertex3(p[0].x, p[0].y, 0);

			mVec3.x = uvRight; mVec3.y = uvTop;
			GL.TexCoord(mVec3);
			GL.Vertex3(p[1].x, p[1].y, 0);

			mVec3.x = uvRight; mVec3.y = uvBottom;
			GL.TexCoord(mVec3);
			GL.Vertex3(p[3].x, p[3].y, 0);

			mVec3.x = uvRight; mVec3.y = uvBottom;
			GL.TexCoord(mVec3);
			GL.Vertex3(p[3].x, p[3].y, 0);

			mVec3.x = uvLeft; mVec3.y = uvBottom;
			GL.TexCoord(mVec3);
			GL.Vertex3(p[2].x, p[2].y, 0);

			mVec3.x = uvLeft; mVec3.y = uvTop;
			GL.TexCoord(mVec3);
			GL.Vertex3(p[0].x, p[0].y, 0);
		}

		GL.End ();
		GL.PopMatrix ();
		
		// Cleared so the shared material choice does not leak into the next list's comparisons.
		mCurrentMaterial = null;
	}

	/// <summary>
	/// Older path: rebinds the material only when the main texture changes and draws each sprite's
	/// mesh through the screen-to-world matrix.
	/// </summary>
	private void DrawSprite2(ArrayList list)
	{
		if (list.Count == 0)
		{
			return;
		}

		int drawcallNum = 1;
		mCurrentMaterial = null;

		XeSprite spr = null;
		
		spr = (XeSprite)list[0];
		mCurrentMaterial = spr.GetMaterial ();
		spr.DrawMaterial ();

		foreach (XeSprite spr1 in list)
		{
			XeMaterial mtrl = spr1.GetMaterial ();
			if (!mCurrentMaterial.CompareMainTexture (mtrl))
			{
				mCurrentMaterial = mtrl;
				spr1.DrawMaterial ();
				drawcallNum++;
			}
			spr1.DrawMesh (mMtxScreen2World);
		}
	}

	private void DrawSprite1(ArrayList list)
	{
		foreach (XeSprite spr in list)
		{
			spr.Draw(mMtxScreen2World);
		}
	}

	//=========================================================================

	// Spriteの登録
	public void AddSprite(SpriteGroupType a_spritegroup_type, XeSprite a_sprite)
	{
		// The group value indexes mSpriteList directly, so only Default or Top are valid here.
		mSpriteList[(int)a_spritegroup_type].Add(a_sprite);
	}

	public void ClearSpriteList()
	{
		for (int i = 0; i < mSpriteList.Length; i++)
		{
			mSpriteList[i].Clear();
		}
	}

	/// <summary>
	/// Static sprites are drawn every frame until ClearSpriteStaticList is called.
	/// </summary>
	public void AddSpriteStaticList(XeSprite spr)
	{
		mSpriteStaticList.Add(spr);
	}

	public void ClearSpriteStaticList()
	{
		mSpriteStaticList.Clear();
	}

	public void AddFlashSpriteList(XeSprite spr)
	{
		mFlashSpriteList.Add(spr);
	}
	
	public void ClearFlashSpriteList()
	{
		mFlashSpriteList.Clear();
	}

	public void AddLine(Line line)
	{
		mLineList.Add(line);
	}

	//Property
	public float CameraDepth
	{
		get
		{
			return mCamera2D.depth;
		}
		set
		{
			mCamera2D.depth = value;
		}
	}
	public bool EnabledGuiLayer
	{
		get
		{
			GUILayer gui = GetComponent<GUILayer>();
			return gui.enabled;
		}
		set
		{
			GUILayer gui = GetComponent<GUILayer>();
			gui.enabled = value;
		}
	}

	//Screen Shot
	public void TakeScreenShot(Color backgroundColor)
	{
		mTakeScreenShot = true;
		mScreenShotBackgroundColor = backgroundColor;
	}

	public Texture2D ScreenShotTexture {get{return mScreenShotTexture;}}

	//Screen Shot: private method
	private void ScreenShot()
	{
		///Save texture
		if(mScreenShotTexture)Destroy(mScreenShotTexture);

		int savewidth = Screen.width;
		int saveheight = Screen.height;
		
		RenderTexture rt = new RenderTexture(savewidth, saveheight, 0);
		GetComponent<Camera>().targetTexture = rt;
		
		mScreenShotTexture = new Texture2D(savewidth,saveheight,TextureFormat.ARGB32, false);
		
		GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
		GetComponent<Camera>().backgroundColor = mScreenShotBackgroundColor;
		GetComponent<Camera>().Render();
			
		RenderTexture.active = rt;
		mScreenShotTexture.ReadPixels(new Rect(0f, 0f, savewidth, saveheight), 0, 0);
		// Restores normal output and releases the temporary render target before leaving.
		GetComponent<Camera>().targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);

		// After the capture the camera clears depth only.
		GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
		mScreenShotTexture.Apply();
	}
}
