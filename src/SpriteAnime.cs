/*
 * Plays a frame animation exported from Flash data. SetAnime reads a LABEL block and an ANIME
 * block from a byte buffer into three tables: label frames, per-frame content records, and a flat
 * list of placements (image id, 2x3 affine, base and offset color, blend id). It then creates one
 * XeSprite per used image slot. Each Update advances the frame with UpdateFrame, and UpdateSprite
 * fills sprite slot i from placement Index+i of the current frame, using the static UV list that
 * SetSpriteData must install first. Per-image-id tables can swap, hide or hand a placement to
 * another SpriteAnime before Draw or AddSprite sends the visible sprites to Render2DManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.InteropServices;

// Anime
public class SpriteAnime
{
    /// <summary>
    /// Draw and AddSprite compare each placement's Blend value with these two ids: 8 selects sprite
    /// pass 1, 3 selects pass 2, and any other value selects pass 0.
    /// </summary>
    public const int BLEND_ID_ADD = 8;
    public const int BLEND_ID_MUL = 3;
    /// <summary>
    /// GetShaderID maps SHADER_TYPE_2 to the SpriteAnime shader and every other value to the normal
    /// shader.
    /// </summary>
    public const int SHADER_TYPE_1 = 0;
    public const int SHADER_TYPE_2 = 1;
    public const float SWF_FRAME_RATE = 60f;	//!<	Flashのフレームレート
    // SWF2U子吐くためのdefine
    public const int SPRITE_HIDE = -1;


    // スプライト（画像）情報
    private static nsSWFDefine.stUVData[]	m_SpriteUvList;		//!<	スプライトUVリスト(SWF2Uで吐いたクラス)
    /// <summary>
    /// Exclusive upper bound for pack image ids, shared by all instances. While it is still 0, the
    /// pack-id SetAnime overload and SetAnime2 reject every non-negative id.
    /// </summary>
    private static int	m_SpriteIdTerminal = 0;					//!<	
    /// <summary>
    /// Exclusive upper bound for source image ids accepted by the ReplaceImage family; ids outside
    /// 0..bound-1 clear the matching table instead of adding to it.
    /// </summary>
    private static int	m_SpriteUvIdTerminal = 0;				//!<	

    /// <summary>
    /// Unlike Delete and ClearData, this skips null slots and keeps the sprites themselves,
    /// releasing only their textures.
    /// </summary>
    public void ReleaseTexture()
    {
        if (m_Sprite != null)
        {
            for (int k = 0; k < m_Sprite.Length; k++)
            {
                XeSprite elem = m_Sprite[k];
                if (elem != null)
                {
                    elem.ReleaseTexture();
                }
            }
        }
    }

	// ********************************ファイル用定数********************************
	private const sbyte TAG_NAME_MAX = 5;		// ヘッダ名称の長さ
	/// <summary>
	/// The label count is a single byte read at this offset, so a file can hold at most 255 labels.
	/// </summary>
	private const sbyte LABEL_HEADER_OFS = 12;	// ラベルヘッダサイズ
	private const sbyte LABEL_DATA_OFS = 4;		// ラベルデータ１コあたりのサイズ
	/// <summary>
	/// The frame count is a ushort at the start of this header and the used-image count a ushort 4
	/// bytes into it; the per-frame records follow ANIME_CONTENTS_OFS bytes later.
	/// </summary>
	private const sbyte ANIME_HEADER_OFS = 12;	// アニメーションヘッダサイズ
	private const sbyte ANIME_CONTENTS_OFS = 8;	// コンテンツヘッダサイズ
	private const sbyte TAG_SIZE = 8;			// タグ
	/// <summary>
	/// Size of m_HitImgIdList; AddRectHitImageId silently ignores ids once all 64 slots are taken.
	/// </summary>
	private const int RECT_HIT_IMAGE_MAX = 64;	// 当たり判定イメージ最大数
	// ********************************ファイル用定数********************************

	// ********************************合成メッシュで使用する定数********************************
	private const int MERGE_MESH_NUM = 16;
	// ********************************合成メッシュで使用する定数********************************


	#region// enum
	// 配置情報用構造体
	private struct stAnime {
		/// <summary>
		/// ROW_NUM and COLUMN_NUM describe the 3x2 shape of the six Affine floats.
		/// </summary>
		public const int ROW_NUM = 3;		// 配列の行数
		public const int COLUMN_NUM = 2;	// 配列の列数
		public const sbyte COLOR_NUM = 4;	// 色情報の数

		/// <summary>
		/// Index into the static UV list, which UpdateSprite may redirect through the replacement
		/// tables.
		/// </summary>
		public int ImageId;					// イメージのUvID
		public float[] Affine;				// アフィン
		public byte[] BaseColor;			// ベースカラー
		public byte[] OfsColor;				// オフセットカラー
		/// <summary>
		/// Read from 4 bytes of the file and widened, so only the values 8 and 3 change the draw
		/// pass.
		/// </summary>
		public UInt64 Blend;				// ブレンディング

		/// <summary>
		/// Must run before ReadAnimeData block-copies into the arrays, because Buffer.BlockCopy
		/// needs existing destination arrays of 6 floats and 4+4 bytes.
		/// </summary>
		public void Initialize() {
			this.Affine = new float[6];
			this.BaseColor = new byte[4];
			this.OfsColor = new byte[4];
		}
	}

	// 再生用データ
	private enum EnAnimePlayState : int {
		ANIME_PLAY = 0,
		ANIME_STOP,
		ANIME_NUM
	};

	// 再生パターン
	public enum EnPlayPattern : int {
		PLAY_ONCE = 0,
		PLAY_LOOP
	}
	#endregion

    /// <summary>
    /// A texture and a UV rectangle that UpdateSprite applies to a sprite in place of its packed UV
    /// data.
    /// </summary>
    private class DirectTexChgData
    {
        public TextureChain m_Tex = null;
        public Rect m_Rect = new Rect(0, 0, 0, 0);
    };

	// 変数
	public string		m_AnimeName;				//!<	アニメ名称
	/// <summary>
	/// Read only by GetShaderID when sprites are created, so changing it after SetAnime does not
	/// affect existing sprites.
	/// </summary>
	public int			m_ShaderType;				//!
	/// <summary>
	/// When set, UpdateSprite copies that anime's current frame each update, as long as that frame
	/// is within this anime's frame count.
	/// </summary>
	private SpriteAnime m_RefSprAnime = null;

	/// <summary>
	/// Multiplies the per-update step in AddFrame and SubtractFrame; 0.5 advances one frame every
	/// other update when the base step is 1.
	/// </summary>
	private float 		m_FrameSpeed = 1.0f;		//!<	再生速度（1.0：60フレーム、2.0：120フレームなど）
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.BOTTOM;												//!<	描画Layer
	private bool 		m_IsDisp = true;			//!<	表示フラグ
	private ushort		m_FrameNum;					//!<	1個のアニメのフレーム数
	private ushort		m_FlashUsedImageNum;		//!<	FLASHで配置したイメージの総数
	private ushort		m_CurrentFrame;				//!<	現在のフレーム
	/// <summary>
	/// Keeps the fractional progress between updates; m_CurrentFrame is its truncated value.
	/// </summary>
	private float			mCurrentFloatFrame;			//!<	現在のフレーム(小数付き）
	private ushort		m_LabelNum;					//!<	ラベル数
	private ushort		m_BeginFrame;				//!<	再生開始フレーム
	private ushort		m_EndFrame;					//!<	再生終了フレーム
	private bool		m_IsLoadComplete;			//!<	ロード完了フラグ
	/// <summary>
	/// Makes UpdateFrame hold the start frame for one update after GotoAndPlay before stepping.
	/// </summary>
	private bool		m_IsFirstFrame;				//!<	最初のフレームだった時のフラグ
	private bool		m_IsUseAnmMtx;				//!<	アニメの内部行列を使用するフラグ
	private bool		m_IsUseRectHit;				//!<	当たり判定を使用するフラグ
	private bool		m_IsUseAnmAlpha;			//!<	アニメのアルファ値を使用するフラグ
	private bool		m_IsUseAnmColor;			//!<	アニメの色を使用するフラグ
	private bool		m_IsEndAnm;					//!<	再生し終えたフラグ
	/// <summary>
	/// Gates the image id, other-pack, dot and color-anime lookups in UpdateSprite; the direct
	/// texture table has its own flag.
	/// </summary>
	private bool		m_IsUseReplace;				//!<	置き換えを仕様するフラグ
	private bool		m_IsReplaceColor;			//!<	置き換え対象
	private bool		m_IsReplacedToDotColor;		//!<	置き換え先
	private bool		m_IsReplacedToDotTRSC;		//!<	
	private bool		m_IsDelete = false;			//!<	削除済みフラグ
    
	private EnPlayPattern		m_PlayPattern;		//!<	ループ再生するか
	private EnAnimePlayState	m_PlayState;		//!<	停止
	/// <summary>
	/// Maps a label index to its frame number; null until a buffer with a LABEL block is loaded.
	/// </summary>
	private ushort[]			m_LabelTbl;			//!<	ラベルテーブル
	/// <summary>
	/// One record per frame giving the first placement index and the placement count.
	/// </summary>
	private stContents[]		m_Contents;			//!<	其々のフレームのコンテンツ情報
	/// <summary>
	/// All placements of all frames, in file order; frame f uses entries Index..Index+Image-1.
	/// </summary>
	private stAnime[]			m_AnimeTbl;			//!<	アニメテーブル
	/// <summary>
	/// Sized to the used-image count from the file; slot i is reused by the i-th placement of
	/// whichever frame is current.
	/// </summary>
	private XeSprite[]			m_Sprite;			//!<	スプライト
	private Mesh[]				m_MergeMesh;		//!<	スプライトをまとめたメッシュ
	private Material[]			m_MergeMtrl;		//!<	スプライトをまとめたマテリアル
	private Vector3[]			m_MergeVtx;			//!<	
	private Vector2[]			m_MergeUv;			//!<	
	private Color[]				m_MergeColors;		//!<	
	/// <summary>
	/// Applied in Scale only, so it must be set before Scale is called to take effect.
	/// </summary>
	private Vector2				mSystemScale = new Vector2(1.0f, 1.0f);
	
	private Vector2	m_Pos = new Vector2(0.0f, 0.0f);	//!<	座標
	/// <summary>
	/// Added to m_Pos when the anime matrix is built.
	/// </summary>
	private Vector2 m_OffsetPos = new Vector2(0, 0);
	/// <summary>
	/// Radians, because it is passed straight to Mathf.Cos and Mathf.Sin.
	/// </summary>
	private float				m_Rot = 0.0f;				//!<	回転値
	private Vector2				m_Scale = new Vector2(1.0f, 1.0f);	//!<	スケール値
	/// <summary>
	/// Scales placement alpha only when UseAnmAlpha is set.
	/// </summary>
	private byte				m_Alpha = 255;				//!<	
	private Color				m_Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);	//!<	

	//---  以下はアニメ全体に対しての行列  ------------------
	private Matrix23			m_AnimeMtx	= new Matrix23(0.0f);	//!<	アニメ自身の行列
	private Matrix23			m_DotMtx	= new Matrix23(0.0f);	//!<	ドット
	private Matrix23			m_SpriteMtx	= new Matrix23(0.0f);	//!<	スプライトの行列

	//---  置き換え関連の変数類  -----------------------

	// 指定画像のTextureId置き換え用
	private Dictionary<int, int> m_ReplaceImageIdDict       = new Dictionary<int, int>();	//!<	
    /// <summary>
    /// Looked up with the id after the first replacement, so two calls can chain: A to B here and B
    /// to C in this table shows C from the other pack.
    /// </summary>
    private Dictionary<int, int> m_ReplaceOtherImageIdDict  = new Dictionary<int, int>();	//!<	

	// 違うアニメにする場合
	private Dictionary<int, SpriteAnime> m_ReplaceDotDict   = new Dictionary<int, SpriteAnime>();	//!<	
	// カラー置き換え時の参照用
	private Dictionary<int, SpriteAnime> m_ReplaceColorAnime = new Dictionary<int, SpriteAnime>();	//!<	
    // カラー置き換え時の実体
	private int[] m_ReplaceColorIdList = null;	//!<

	// カラー操作設定
	private Dictionary<int, byte[]> m_PartsBaseColorDict	= new Dictionary<int, byte[]>();	//!<	
	private Dictionary<int, byte[]> m_PartsOffsetColorDict	= new Dictionary<int, byte[]>();	//!<	

	/// <summary>
	/// One pack number shared by every entry of m_ReplaceOtherImageIdDict; each
	/// ReplaceImageOtherTex call overwrites it.
	/// </summary>
	private int m_OtherPackNo = -1;	//!<	

	// 当たり判定用
	private int[] m_HitImgIdList = null;	//!<	


	//---  置き換え関連の変数類ここまで  -----------------------


	// テクスチャを直指定
	private bool					m_IsUseDirectReplace = false;	//!<	
	/// <summary>
	/// Read only while m_IsUseDirectReplace is true.
	/// </summary>
	private Dictionary<int, DirectTexChgData> m_ReplaceDirectImageDict = new Dictionary<int, DirectTexChgData>();	//!<	


	#region// Inline
	/// <summary>
	/// Takes effect only for sprites created by a later SetAnime or SetAnime2.
	/// </summary>
	public int ShaderType{
		set { m_ShaderType		= value;	}	//!<	
		get { return m_ShaderType;			}	//!<	
	}

	/// <summary>
	/// 1.0 plays at the file rate of 60 frames a second; 2.0 doubles the step.
	/// </summary>
	public float FrameSpeed {
		set { m_FrameSpeed	= value;	}	//!<	
		get { return m_FrameSpeed;		}	//!<	
	}

	public Render2DManager.eLayer Layer {
		set { m_Layer	= value;	}	//!<	
		get { return m_Layer;		}	//!<	
	}

	public EnPlayPattern PlayPattern {
		set { m_PlayPattern	= value;	}	//!<	
		get { return m_PlayPattern;		}	//!<	
	}
	#endregion

    /// <summary>
    /// Installs the UV list and both id bounds for every instance. It must run before any SetAnime,
    /// which indexes the list and checks the pack id bound.
    /// </summary>
    public static void SetSpriteData(int id, int uvid, nsSWFDefine.stUVData[] list)
    {
        m_SpriteIdTerminal = id;
        m_SpriteUvIdTerminal = uvid;
        m_SpriteUvList = list;
    }

    #region// Class
	//!<	コンストラクタ
    public SpriteAnime()
    {
		// 再生情報初期化
        m_FrameNum = 0;
        m_FlashUsedImageNum = 0;
        // Goes through the property so the float frame is reset too.
        CurrentFrame = 0;
        m_LabelNum = 0;
        m_BeginFrame = 0;
        m_EndFrame = 0;
		m_IsLoadComplete = false;
        m_IsFirstFrame = true;
        m_IsUseAnmMtx = false;
        m_IsUseRectHit = false;
        m_IsUseAnmAlpha = false;
        m_IsUseAnmColor = false;
        m_IsEndAnm = false;
        m_IsUseReplace = false;
        m_IsReplaceColor = false;
        m_IsReplacedToDotColor = false;
        m_PlayPattern = EnPlayPattern.PLAY_LOOP;
        m_PlayState = EnAnimePlayState.ANIME_PLAY;

		// 再生情報ポインタ 初期化
        m_Contents = null;
        m_LabelTbl = null;
        m_AnimeTbl = null;
		m_Sprite = null;
		m_MergeMesh = null;
		
		// 宛先情報初期化
        m_Pos.x = m_Pos.y = 0.0f;
        m_OffsetPos = m_Pos;
        m_Rot = 0.0f;
        m_Scale.x = m_Scale.y = 1.0f;
        m_Alpha = 255;
        m_Color = Color.white;

		//---- 各アニメを制御する用 -----
		m_ReplaceColorIdList = new int[8];
		// -1 marks a free slot; ReplaceImagePartsColorAnime fills the first free slot and
		// UpdateSprite skips -1 entries.
		for(int i = 0; i < m_ReplaceColorIdList.Length; ++i)
		{
			m_ReplaceColorIdList[i] = -1;
		}


		// 追加分
		m_OtherPackNo = -1;
		// Left at zeros here; ClearData, which every SetAnime calls first, sets every slot to -1
		// (free).
		m_HitImgIdList = new int[RECT_HIT_IMAGE_MAX];

	}

	//!<	デストラクタ
    ~SpriteAnime()
    {
    }

    /// <summary>
    /// Sets the deleted flag first, then frees sprites, merged meshes and merged materials; every
    /// sprite slot must be non-null here.
    /// </summary>
    public void Delete()
    {
        m_IsDelete = true;

        if (m_Sprite != null)
        {
			for(int i = 0; i < m_Sprite.Length; ++i)
			{
				// Textures are released before the sprite is deleted and its slot nulled.
				m_Sprite[i].ReleaseTexture();
				m_Sprite[i].Delete();
				Utility.Delete(ref m_Sprite[i]);
			}
            Utility.Delete(ref m_Sprite);
        }

		// Meshes and materials are Unity objects, so they are freed with Object.Destroy rather
		// than left to the collector.
		if(m_MergeMesh != null)
		{
			for(int i = 0; i < m_MergeMesh.Length; ++i)
			{
				GameObject.Destroy(m_MergeMesh[i]);
			}
			Utility.Delete(ref m_MergeMesh);
		}
		if(m_MergeMtrl != null)
		{
			for(int i = 0; i < m_MergeMtrl.Length; ++i)
			{
				GameObject.Destroy(m_MergeMtrl[i]);
			}
			Utility.Delete(ref m_MergeMtrl);
		}
    }
    #endregion

	//! 一度だけ指定フレームで再生
    public void PlayOnceByFrame(ushort hBeginFrame, ushort hEndFrame)
    {
        // The clamp in PlayBeginToEndByFrame limits both frames to 0..FrameNum-1.
        PlayBeginToEndByFrame(hBeginFrame, hEndFrame, EnPlayPattern.PLAY_ONCE);
    }

	//! 一度だけラベルの範囲で再生
    public void PlayOnceByLabel(short hStartLabel, short hEndLabel)
    {
        // 指定したラベル番号を制限
        hStartLabel = (short)Mathf.Clamp(hStartLabel, 0, m_LabelTbl.Length - 1);
        hEndLabel   = (short)Mathf.Clamp(hEndLabel,   0, m_LabelTbl.Length - 1);

		// Label indices were clamped to the table, then the label frames are clamped again to the
		// frame range. With labels {0,30,60} and 50 frames, (1,5) plays frames 30 to 49 once.
		// Needs a loaded label table.
		PlayBeginToEndByLabel(m_LabelTbl[hStartLabel], m_LabelTbl[hEndLabel], EnPlayPattern.PLAY_ONCE);
    }

	//! 指定フレームでループ再生
    public void PlayLoopByFrame(ushort hBeginFrame, ushort hEndFrame)
    {
        PlayBeginToEndByFrame(hBeginFrame, hEndFrame, EnPlayPattern.PLAY_LOOP);
    }

	//! ラベルの範囲でループ再生
    public void PlayLoopByLabel(short hStartLabel, short hEndLabel)
    {
        // 指定したラベル番号を制限
        hStartLabel = (short)Mathf.Clamp(hStartLabel, 0, m_LabelTbl.Length - 1);
        hEndLabel   = (short)Mathf.Clamp(hEndLabel,   0, m_LabelTbl.Length - 1);

        PlayBeginToEndByLabel(m_LabelTbl[hStartLabel], m_LabelTbl[hEndLabel], EnPlayPattern.PLAY_LOOP);
    }
    // フレームの最初から最後まで再生
    public void PlayNormalOnce()
    {
        PlayNormal(EnPlayPattern.PLAY_ONCE);
    }

    public void PlayNormalLoop()
    {
        PlayNormal(EnPlayPattern.PLAY_LOOP);
    }
	

	//!<	指定フレームを再生
	private void PlayBeginToEndByFrame(ushort hBeginFrame, ushort hEndFrame, EnPlayPattern hPlayPattern)
	{
        // 指定したラベル番号を制限
        hBeginFrame = (ushort)Mathf.Clamp(hBeginFrame, 0, m_FrameNum - 1);
        hEndFrame   = (ushort)Mathf.Clamp(hEndFrame,   0, m_FrameNum- 1);

		// A begin greater than the end makes UpdateFrame play backwards.
		m_BeginFrame	= hBeginFrame;	// 開始フレームを登録
		m_EndFrame		= hEndFrame;	// 終了フレームを登録
		m_PlayPattern	= hPlayPattern;	// 再生タイプの登録

		// GotoAndPlay clears the end flag and re-arms the first-frame hold.
		GotoAndPlay(m_BeginFrame);		// 再生開始させる
	}
	//!<	ラベルを再生
	private void PlayBeginToEndByLabel(ushort hBeginLabel, ushort hEndLabel, EnPlayPattern hPlayPattern)
	{
        // 指定したラベル番号を制限
        hBeginLabel = (ushort)Mathf.Clamp(hBeginLabel, 0, m_FrameNum - 1);
        // These values are frame numbers already looked up from the label table, so they are
        // clamped to the frame range, not the label count.
        hEndLabel   = (ushort)Mathf.Clamp(hEndLabel,   0, m_FrameNum - 1);

        m_BeginFrame    = hBeginLabel;  // 開始ラベルを登録
        m_EndFrame      = hEndLabel;    // 終了ラベルを登録
        m_PlayPattern   = hPlayPattern; // 再生タイプの登録

        GotoAndPlay(m_BeginFrame);		// 再生開始させる
	}
	//!<	フレームで再生
    private void PlayNormal(EnPlayPattern hPlayPattern)
    {
        m_BeginFrame = 0;
        // With 0 frames this wraps to 65535.
        m_EndFrame = (ushort)(m_FrameNum - 1);
        m_PlayPattern = hPlayPattern;
        GotoAndPlay(m_BeginFrame);
    }

	//! 指定ラベル間の再生割合の位置表示
	public void PlayPerFrameFromLabel(short hSLabel, short hELabel, float hPer)
	{
		ushort frame = 0;
		// Clamped so the result stays between the two label frames.
		hPer = Mathf.Clamp01(hPer);

		float sFrame = GetFrameFromLabel(hSLabel);
		float eFrame = GetFrameFromLabel(hELabel);
		
		// Linear interpolation truncated to a whole frame: labels at frames 10 and 30 with hPer
		// 0.25 give 10 + 20*0.25 = 15.
		frame = (ushort)(((eFrame - sFrame) * hPer) + sFrame);
		// Begin equals end, so UpdateFrame stops at once on that frame and the anime holds it.
		PlayOnceByFrame(frame, frame);
	}

	//! ラベル名からフレーム番号を検索して返す
	public ushort GetFrameFromLabel(short hLabel)
	{
		// No range check; an index outside the label table throws.
		return m_LabelTbl[hLabel];
	}

	//! ラベル数を返す
	public int GetLabelTblNum()
	{
		return m_LabelNum;
	}

	//! 再生する
	public void Play(bool replayFg = false)
	{
		// A restart re-enters GotoAndPlay, which calls back here with false, so there is no
		// recursion.
		if(replayFg)
		{	// 最初から流しなおす場合
			GotoAndPlay(m_BeginFrame);
		}
		else 
		{	// 前回停止点から流す
			m_PlayState	= EnAnimePlayState.ANIME_PLAY;
		}
	}

	//! 再生停止
	public void Stop()
	{
		m_PlayState	= EnAnimePlayState.ANIME_STOP;
	}

    private XeSprite.EnShaderID GetShaderID()
    {
        XeSprite.EnShaderID eType;
        // Any value other than SHADER_TYPE_2, including SHADER_TYPE_1, selects the normal shader.
        if (m_ShaderType == SHADER_TYPE_2)
        {
            eType = XeSprite.EnShaderID.enShaderID_SpriteAnime;
        }
        else
        {
            eType = XeSprite.EnShaderID.enShaderID_Normal;
        }
        return eType;
    }

	//! アニメ情報設定
	public void SetAnime(int hAnmId, string[] hAnmList, TextureChain hTexture = null)
	{
		// クリア
		ClearData();

        // FlashBufferの取得
        byte[] buf = FlashResourceManager.Instance.GetFlashBuffer(hAnmList[hAnmId]);
        // ClearData has already run, so a missing buffer leaves the anime empty and not loaded,
        // and Update does nothing.
        if (buf == null)
        {
            return;
        }

        // ラベル情報の取得
        ReadLabelData(buf);

        // アニメ情報の取得
        ReadAnimeData(buf);

        // The labels and placements are read first because the frame count comes from the ANIME
        // header.
        CurrentFrame = 0;
        // Plays the whole range by default.
        m_EndFrame = (ushort)(m_FrameNum - 1);

        // スプライトの確保
		m_Sprite = new XeSprite[m_FlashUsedImageNum];

		TextureChain tex = hTexture;

		// スプライトに対して、画像設定（フルパス指定）
		for(int i = 0; i < m_Sprite.Length; ++i)
		{
			// Without a given texture each sprite gets the pack texture of the UV entry for
			// placement i, so the first placements decide which pack each slot draws from.
			if(hTexture == null)
			{
				int uvId = m_SpriteUvList[ m_AnimeTbl[ i ].ImageId ].m_image_id;
                tex = FlashResourceManager.Instance.GetPackTexture(uvId);
			}
			// The shader is fixed here from m_ShaderType.
			m_Sprite[i] = new XeSprite(GetShaderID());
			m_Sprite[i].SetupPackTexture(tex);
		}

		// Update and UpdateSprite do nothing until this flag is set.
		m_IsLoadComplete = true;
	}

	//! アニメ情報設定（パック画像ID指定）
	public void SetAnime(int hAnmId, string[] hAnmList, int hPackImgId)
	{
		// Out-of-range ids return before ClearData, so the previously loaded anime stays intact.
		if(hPackImgId >= m_SpriteIdTerminal)
		{
			return;
		}

		// A negative id selects per-sprite textures from the UV list.
		if(hPackImgId < 0)
		{	// パック指定なし
			SetAnime(hAnmId, hAnmList, (TextureChain)null);
		}
		else
		{
			SetAnime(hAnmId, hAnmList, FlashResourceManager.Instance.GetPackTexture(hPackImgId));
		}
        
	}

	//! アニメ情報設定（パック画像名称指定）
	public void SetAnime(int hAnmId, string[] hAnmList, string hPackImg)
	{
		TextureChain texture = FlashResourceManager.Instance.GetPackTexture(hPackImg);
		// If no pack texture is found nothing changes, and the old anime stays loaded.
		if(texture == null) {
		} else {
			SetAnime(hAnmId, hAnmList, texture);
		}
	}

	//! アニメ情報設定２（テクスチャを複数張る）
	/// <summary>
	/// 
	/// </summary>
	/// <param name="AnmName"></param>
	/// <param name="Pack_NoList">PackNo: 他のパックのUV情報を入れる。 この項目ではメインのPack情報が入っている
	/// 基本的には0</param>
	/// <param name="Pack_ImgIdList"></param> 基本png
	public void SetAnime2(int hAnmId, string[] hAnmList, int hPackImgId, int[] addPack_NoList, int[] addPack_ImgIdList)
	{
		// Rejected before clearing, so the current anime is kept.
		if(hPackImgId >= m_SpriteIdTerminal)
		{
			return;
		}

		// クリア
		ClearData();

        // FlashBufferの取得
        byte[] buf = FlashResourceManager.Instance.GetFlashBuffer(hAnmList[hAnmId]);
        if (buf == null)
        {
            return;
        }

        // ラベル情報の取得
        ReadLabelData(buf);

        // アニメ情報の取得
        ReadAnimeData(buf);

        CurrentFrame = 0;
        m_EndFrame = (ushort)(m_FrameNum - 1);

        // スプライトの確保
        m_Sprite = new XeSprite[m_FlashUsedImageNum];

		for (int i = 0; i < m_Sprite.Length; ++i)
		{
			m_Sprite[i] = new XeSprite(GetShaderID());
			// Every slot starts with the same base pack, and the extra packs are attached on top.
			m_Sprite[i].SetupPackTexture(FlashResourceManager.Instance.GetPackTexture(hPackImgId));

			// スプライトにテクスチャの結合
			SetupOtherPackTexture(m_Sprite[i], addPack_NoList, addPack_ImgIdList);
		}

		m_IsLoadComplete = true;
	}


	//!<	置き換えたいTextureを指定
	public void SetSpriteReplaceTexture(int SprNo, string PackName)
	{
		TextureChain tex = FlashResourceManager.Instance.GetPackTexture(PackName);
		// Only indices at or past the sprite count are filtered out.
		if(m_Sprite.Length > SprNo)
		{	// スプライトの数は超えていない
			m_Sprite[SprNo].SetTexture(tex);
		}
	}

	//!<	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="SprNo"></param>
	/// <param name="tex"></param>
	public void SetSpriteReplaceTexture(int SprNo, TextureChain tex)
	{
		
		if(m_Sprite.Length > SprNo)
		{	// スプライトの数は超えていない
			m_Sprite[SprNo].SetTexture(tex);
		}
	}



	//!<	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="tex"></param>
	/// <param name="TargetPackId">Pack名ではない注意</param>
	public void SetSpriteReplaceTextureAll(TextureChain tex, int TargetPackId)
	{
		for(int i = 0; i < m_Sprite.Length; ++i)
		{	// m_SpriteUvList射程で回す
			// Compares the pack image id from each slot's placement with TargetPackId, not a pack
			// name.
			int uvId = m_SpriteUvList[ m_AnimeTbl[ i ].ImageId ].m_image_id;
			if(uvId == TargetPackId)
			{ //		SWF2Uで吐いたデータのImageIDと一致したら　
				m_Sprite[i].SetTexture(tex);
			}
		}
	}

	
	//!<	スプライトにテクスチャを追加で結合
	private void SetupOtherPackTexture(XeSprite sprite, int[] hOtherPackNoList, int[] hOtherPackImgIdList)
	{

		// All ids are checked before any change, so one bad id leaves the sprite untouched.
		for(int i = 0; i < hOtherPackImgIdList.Length; ++i)
		{	// エラーチェック
			if(hOtherPackImgIdList[i] >= m_SpriteIdTerminal)
			{
				return;
			}
		}


		// Runs once per sprite; later calls for an initialized sprite do nothing, even with
		// different packs.
		if(! sprite.IsInitOtherMtrl)	// 1回目
		{
			for(int i = 0; i < hOtherPackNoList.Length; ++i)
			{
				// Pairs entries by position, so the image id list must be at least as long as the
				// pack number list.
				int packNo	= hOtherPackNoList[i];

				sprite.AddMaterial();
				sprite.SetTexture(packNo, FlashResourceManager.Instance.GetPackTexture(hOtherPackImgIdList[i]));
				sprite.SetTextureWrapMode(packNo, TextureWrapMode.Repeat);
				sprite.SetTextureOffset(packNo, sprite.TexturePosition);	//!<	無くても動く
				sprite.SetTextureScale(packNo, sprite.TextureSize);		//!<	基本設定されている大きさと同じ
			}
			sprite.IsInitOtherMtrl	= true;
		}
	}

	//! 他のテクスチャパックの結合
	/// <summary>
	/// SetupOtherPackTextureを使う必要が無くなった
	/// </summary>
	/// <param name="addPack_NoList"></param>
	/// <param name="addPack_ImgIdList"></param>
	public void SetOtherTexture(int[] addPack_NoList, int[] addPack_ImgIdList)
	{
		// Needs sprites created by a prior SetAnime or SetAnime2.
		for(int i = 0; i < m_Sprite.Length; ++i)
		{
			// スプライトにテクスチャの結合
			SetupOtherPackTexture(m_Sprite[i], addPack_NoList, addPack_ImgIdList);
		}
	}



	/// <summary>
	/// 
	/// </summary>
	/// <param name="other_Pack_No"></param>
	/// <param name="Mode"></param>
	public void SetOtherPackTextureFilter(int otherPack_No, FilterMode hMode)
	{
		for(int i = 0; i < m_Sprite.Length; ++i)
		{
			m_Sprite[i].SetOtherPackTextureFilter(otherPack_No, hMode);
		}
	}
	public void SetBasePackTextureFilter(FilterMode hMode)
	{
		for(int i = 0; i < m_Sprite.Length; ++i)
		{
			m_Sprite[i].SetBasePackTextureFilter(hMode);
		}
	}


	//! データクリア
	public void ClearData()
	{
        // Releases the sprites in the same way as Delete, but leaves merged meshes and materials
        // and the deleted flag alone.
        if (m_Sprite != null)
        {
			for(int i = 0; i < m_Sprite.Length; ++i)
			{
				m_Sprite[i].ReleaseTexture();
				m_Sprite[i].Delete();
				Utility.Delete(ref m_Sprite[i]);
			}
            Utility.Delete(ref m_Sprite);
		}

		// 再生情報初期化
        m_FrameNum = 0;
        m_FlashUsedImageNum = 0;
        CurrentFrame = 0;
        m_LabelNum = 0;
        m_BeginFrame = 0;
        m_EndFrame = 0;
		m_IsLoadComplete = false;
        m_IsFirstFrame = true;
        m_IsUseAnmMtx = false;
        m_IsUseRectHit = false;
        m_IsUseAnmAlpha = false;
        m_IsUseAnmColor = false;
        m_IsEndAnm = false;
        m_IsUseReplace = false;
        m_IsReplacedToDotColor = false;
        m_IsReplacedToDotTRSC = false;
        m_PlayPattern = EnPlayPattern.PLAY_LOOP;
        m_PlayState = EnAnimePlayState.ANIME_PLAY;
		m_LabelNum = 0;

		// 再生情報・宛先情報ポインタ 初期化
        m_Contents = null;
        m_LabelTbl = null;
        m_AnimeTbl = null;
        m_Sprite = null;
		
		// 宛先情報初期化
        m_Pos.x = m_Pos.y = 0.0f;
        m_OffsetPos = m_Pos;
        m_Rot = 0.0f;
        m_Scale.x = m_Scale.y = 1.0f;
        m_Alpha = 255;
        m_Color = Color.white;

		// アニメ用行列
		m_AnimeMtx.Identity();
		m_SpriteMtx.Identity();

		// 置き換え情報・参照情報
		m_ReplaceImageIdDict.Clear();
		m_ReplaceOtherImageIdDict.Clear();
		m_ReplaceDotDict.Clear();
		m_ReplaceDirectImageDict.Clear();
		m_PartsBaseColorDict.Clear();
		m_PartsOffsetColorDict.Clear();

		// Resets every hit-test slot to free, so hit ids must be added again after each load.
		for(int i = 0; i < m_HitImgIdList.Length; ++i)
		{
			m_HitImgIdList[i] = -1;
		}


		//---- 各アニメを制御する用 -----
		for(int i = 0; i < m_ReplaceColorIdList.Length; ++i)
		{
			m_ReplaceColorIdList[i] = -1;
		}


		// Drops any frame-follow link.
		m_RefSprAnime = null;
	}

	public void ReplaceImageClear()
	{
		// Clears only the image, other-pack, dot and direct tables; color settings and parts-color
		// anime links stay.
		m_ReplaceImageIdDict.Clear();
		m_ReplaceOtherImageIdDict.Clear();
		m_ReplaceDotDict.Clear();
		m_ReplaceDirectImageDict.Clear();

    }

	/// <summary>
	/// 指定画像の見た目を変える
	/// 個別にRGBAを指定出来る
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void SetPartsColor(int hSrcImgId, byte[] hBase, byte[] hOfs)
	{
		// Copies the first four bytes of each array, so later changes by the caller have no
		// effect; both arrays need at least 4 entries.
		byte[] baseCache = new byte[]{hBase[0], hBase[1], hBase[2], hBase[3]};
		byte[] ofsCache = new byte[]{hOfs[0], hOfs[1], hOfs[2], hOfs[3]};
		m_PartsBaseColorDict[hSrcImgId]	    = baseCache;
		m_PartsOffsetColorDict[hSrcImgId]	= ofsCache;
	}

	//!<	
	/// <summary>
	/// 指定画像を指定画像に見た目を変える
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void ReplaceImage(int hSrcImgId, int hDstImgId)
	{
		// An out-of-range source id clears all image replacements, so for example ReplaceImage(-1,
		// 0) acts as a reset. A destination of SPRITE_HIDE hides that image.
		if(hSrcImgId < 0 || hSrcImgId >= m_SpriteUvIdTerminal)
		{
			m_ReplaceImageIdDict.Clear();
		}
		else
		{
			m_ReplaceImageIdDict[hSrcImgId] = hDstImgId;
            m_IsUseReplace = true;
		}
	}

	//!<	
	/// <summary>
	/// ReplaceImage()にてパックテクスチャが変化した時に使用する
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	/// <param name="hOtherPackNo"></param>
	public void ReplaceImageOtherTex(int hSrcImgId, int hDstImgId, int hOtherPackNo)
	{
		// An out-of-range source clears only the other-pack table and leaves m_OtherPackNo as it
		// was.
		if(hSrcImgId < 0 || hSrcImgId >= m_SpriteUvIdTerminal)
		{
			m_ReplaceOtherImageIdDict.Clear();
		}
		else
		{
			m_ReplaceOtherImageIdDict[hSrcImgId] = hDstImgId;
			// Applies to every entry of the table, not just this one.
			m_OtherPackNo = hOtherPackNo;
            m_IsUseReplace = true;
        }
	}



	//!<	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void ReplaceDirectImageTex(int hSrcImgId, TextureChain tex, Rect r)
	{
		// Uses a fixed bound here instead of m_SpriteUvIdTerminal; an id outside it clears every
		// direct replacement.
		if(hSrcImgId < 0 || hSrcImgId >= 1725)
		{
			m_ReplaceDirectImageDict.Clear();
		}
		else
		{
			DirectTexChgData data = new DirectTexChgData();
			data.m_Tex = tex;
			data.m_Rect.x = r.x;
			data.m_Rect.y = r.y;
			data.m_Rect.width = r.width;
			data.m_Rect.height = r.height;

			// Adds the entry or overwrites an existing one, so the latest rectangle for an id
			// wins.
			if(m_ReplaceDirectImageDict.ContainsKey(hSrcImgId))
			{
				m_ReplaceDirectImageDict[hSrcImgId]	= data;
			}
			else
			{
				m_ReplaceDirectImageDict.Add(hSrcImgId, data);
			}

            m_IsUseDirectReplace = true;
		}
	}

	//!<	
	/// <summary>
	/// ドットに適用する時は、ドット側のReplaceImageClearとReplaceImageを呼ぶ必要がある
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void ReplaceImage(int hSrcImgId, SpriteAnime hAnime)
	{
		if(hSrcImgId < 0 || hSrcImgId >= m_SpriteUvIdTerminal)
		{
			m_ReplaceDotDict.Clear();
		}
		else
		{
			// The target anime must use its own matrix, because UpdateSprite moves it by setting
			// its position from this placement.
			hAnime.UseAnimeMatrix = true;
			m_IsUseReplace = true;

			m_ReplaceDotDict[hSrcImgId] = hAnime;
		}
	}

	//!<	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void ReplaceImageAndDotColor(int hSrcImgId, SpriteAnime hAnime)
	{
		if(hSrcImgId < 0 || hSrcImgId >= m_SpriteUvIdTerminal)
		{
			m_ReplaceDotDict.Clear();
		}
		else
		{
			hAnime.UseAnimeMatrix = true;
			// The flag on the target makes this anime push its placement colors into it and stop
			// using its own colors.
			hAnime.ReplacedToDotColor = true;
			m_IsUseReplace = true;

			m_ReplaceDotDict[hSrcImgId] = hAnime;
		}
	}

	//!<	
	/// <summary>
	/// 親のTRSCをドットに当てる
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void ReplaceImageDotTRSC(int hSrcImgId, SpriteAnime hAnime)
	{
		if(hSrcImgId < 0 || hSrcImgId >= m_SpriteUvIdTerminal)
		{
			m_ReplaceDotDict.Clear();
		}
		else
		{
			hAnime.UseAnimeMatrix = true;
			// The target then copies its anime matrix from the DotMatrix that this anime fills
			// with the placement's full transform.
			hAnime.ReplacedToDotTRSC = true;
			m_IsUseReplace = true;

			m_ReplaceDotDict[hSrcImgId] = hAnime;
		}
	}

	//!<	
	/// <summary>
	/// 対象画像のパーツカラーを操作する為のアニメに置き換えて操作する
	/// </summary>
	/// <param name="hSrcImgId"></param>
	/// <param name="hDstImgId"></param>
	public void ReplaceImagePartsColorAnime(int hSrcImgId, SpriteAnime hAnime, int hDstImgId)
	{
		// An out-of-range source returns without clearing, unlike the other replace calls.
		if(hSrcImgId < 0 || hSrcImgId >= m_SpriteUvIdTerminal)
		{
			return;
		}
		else 
		{
			hAnime.ReplaceColor = true;
			m_IsUseReplace = true;

			m_ReplaceColorAnime[hSrcImgId] = hAnime;

			// The destination id goes into the first free slot of eight; when all are taken it is
			// dropped. Duplicates are kept.
			for(int i = 0; i < m_ReplaceColorIdList.Length; ++i)
			{
				if(m_ReplaceColorIdList[i] == -1)
				{
					m_ReplaceColorIdList[i]	= hDstImgId;
					break;
				}
			}
		}
	}

	//!<	指定画像を非表示にしているかどうか（escapeImgIDのときに使用）
	public bool IsHideImage(int hImgId)
	{
		// Checks only the direct image table, so a hide reached through the other-pack table is
		// not reported.
		int wRes = 0;
		if(m_ReplaceImageIdDict.TryGetValue(hImgId, out wRes) == false)
		{
			return false;
		}

		hImgId = wRes;
		if(hImgId == SPRITE_HIDE)
		{
			return true;
		}

		return false;
	}

	//!<	当たり判定
	/// <summary>
	/// 判定を行うイメージを追加する
	/// </summary>
	/// <param name="hImgId"></param>
	public void AddRectHitImageId(int hImgId)
	{
		// First free slot wins; duplicates are allowed and a full list ignores the id.
		for(int i = 0; i < m_HitImgIdList.Length; ++i)
		{
			if(m_HitImgIdList[i] == -1)
			{
				m_HitImgIdList[i] = hImgId;
				break;
			}
		}
	}


	//!<	当たり判定
	/// <summary>
	/// 指定画像が当たり判定対象かどうかを調べる
	/// </summary>
	/// <param name="hImgId"></param>
	/// <returns></returns>
	private bool CheckExistRectHitImageId(int hImgId)
	{
		// Linear scan over all 64 slots, skipping free ones.
		for(int i = 0; i < m_HitImgIdList.Length; ++i)
		{
			if(m_HitImgIdList[i] == -1)
				continue;

			if(m_HitImgIdList[i] == hImgId)
			{
				return true;
			}
		}

		return false;
	}


#region//Public
	//! 表示座標設定
	/// <summary>
	/// 表示座標を指定
	/// </summary>
	/// <param name="hPosX"></param>
	/// <param name="hPosY"></param>
	public void Translate(float hPosX, float hPosY)
	{
		// Position and offset reach the sprites only through the anime matrix, which UpdateSprite
		// builds only when UseAnimeMatrix is set.
		m_Pos.x = hPosX;
		m_Pos.y = hPosY;
	}

	//! 
	public Vector2 Translate()
	{
		return m_Pos;
	}

	public void OffsetPos(float hPosX, float hPosY)
	{
		// Added to the position when the anime matrix is built, so it can shift the anime without
		// changing the value Translate returns.
		m_OffsetPos.x	= hPosX;
		m_OffsetPos.y	= hPosY;
	}

	public Vector2 OffsetPos()
	{
		return m_OffsetPos;
	}

	//! 回転設定
	public void Rotate(float hRot)
	{
		// Used only in the anime matrix, like the position.
		m_Rot = hRot;
	}

	//! スケール設定
	public void Scale(float hScaleX, float hScaleY)
	{
		// Stores the product with the system scale at call time; calling it again also undoes any
		// earlier FlipH or FlipV.
		m_Scale.x = this.mSystemScale.x * hScaleX;
		m_Scale.y = this.mSystemScale.y * hScaleY;
	}

	public void SetSystemScale(float scaleX, float scaleY)
	{
		// Has no effect on m_Scale until Scale is next called.
		this.mSystemScale.x = scaleX;
		this.mSystemScale.y = scaleY;
	}

	//! α値の設定
	public void SetAlpha(float hAlpha)
	{
		// Expects 0..1: 0.5 gives 127 because the cast truncates 127.5.
		m_Alpha = (byte)(hAlpha * 255);		// 255 ... 0xff
	}

	public void SetColor(Color col)
	{
		m_Color = col;
	}

	public void FlipH()
	{
		// Flips by negating the scale, so a second call restores it.
		m_Scale.x *= -1;
	}
	public void FlipV()
	{
		m_Scale.y *= -1;
	}

	//! 再生フレーム更新	※Mainで呼ばれる
	public void Update()
	{
		// All three checks are needed: a failed or incomplete load leaves the tables null or the
		// flag false.
		if(m_Contents == null)
		{
			return;
		}
		if(m_AnimeTbl == null)
		{
			return;
		}
		if(!m_IsLoadComplete)
		{
			return;
		}

		// The frame must advance first so the sprites are filled from the new frame.
		UpdateFrame();
		UpdateSprite();
	}


	//! 描画
	public void Draw(Matrix4x4 hScreen2WorldMat)
	{
		if(m_Contents == null)
		{
			return;
		}

		// Only the first Image slots are live for this frame; higher slots keep stale data from
		// other frames.
		for(int i = 0; i < m_Contents[m_CurrentFrame].Image; ++i)
		{
			XeSprite sprite = m_Sprite[i];	// 所持スプライト

			if(sprite.IsRectHit == true)
			{	//!<	当たり判定を取得するスプライトの場合、描画をしない
				continue;
			}

			// Sprites whose base alpha is exactly 0 are skipped without being drawn.
			if(sprite.GetBaseColor().a == 0.0f)
			{
				continue;
			}

			if(sprite.ImageId == SPRITE_HIDE)
			{
				continue;
			}

			// 加算合成かどうか
			int index = m_Contents[m_CurrentFrame].Index + i;		// 配置情報のインデックス
			// The blend id comes from the placement, so each sprite's pass can change every frame.
			if(m_AnimeTbl[index].Blend == BLEND_ID_ADD)
			{	// 加算合成
				sprite.SetPass(1);
			}
			else if(m_AnimeTbl[index].Blend == BLEND_ID_MUL)
			{	// 乗算合成
				sprite.SetPass(2);
			}
			else
			{	// 通常（乗算無し）
				sprite.SetPass(0);
			}

			// Render2DManagerに送る
			Render2DManager.Instance.AddFlashSprite(m_Layer, sprite);
		}
	}

	public void AddSprite(Render2D.SpriteGroupType a_spritegroup_type)
	{
		AddSprite(m_Layer,a_spritegroup_type);
	}
	public void AddSprite(Render2DManager.eLayer layer,Render2D.SpriteGroupType a_spritegroup_type)
	{
        // Unlike Draw, this honors the display flag and takes the layer as an argument.
        if (IsDisp == false)
        {
            return;
        }
		if(m_Contents == null)
		{
			return;
		}

		// Same filtering and pass choice as Draw, but the sprite goes to the sprite group rather
		// than the Flash list.
		for(int i = 0; i < m_Contents[m_CurrentFrame].Image; ++i)
		{
			XeSprite sprite = m_Sprite[i];	// 所持スプライト
			
			if(sprite.IsRectHit == true)
			{	//!<	当たり判定を取得するスプライトの場合、描画をしない
				continue;
			}
			if(sprite.GetBaseColor().a == 0.0f)
			{
				continue;
			}
			if(sprite.ImageId == SPRITE_HIDE)
			{
				continue;
			}
			
			// 加算合成かどうか
			int index = m_Contents[m_CurrentFrame].Index + i;		// 配置情報のインデックス
			if(m_AnimeTbl[index].Blend == BLEND_ID_ADD)
			{	// 加算合成
				sprite.SetPass(1);
			}
			else if(m_AnimeTbl[index].Blend == BLEND_ID_MUL)
			{	// 乗算合成
				sprite.SetPass(2);
			}
			else
			{	// 通常（乗算無し）
				sprite.SetPass(0);
			}
			
			// Render2DManagerに送る
			Render2DManager.Instance.AddSprite(layer,a_spritegroup_type, sprite);
		}
	}

	//! ロード完了しているかどうか
	/// <summary>
	/// 
	/// </summary>
	public bool IsLoadComplete{
		set {
			m_IsLoadComplete = value;
		}
		get {
			return m_IsLoadComplete;
		}
	}

	//! 再生しているかどうか
	/// <summary>
	/// 
	/// </summary>
	public bool IsPlaying()
	{
		// Reports the play state only; a PLAY_ONCE run that reached its end reads false here and
		// true in IsEnd.
		return (m_PlayState == EnAnimePlayState.ANIME_PLAY) ? true : false;
	}

	//! 再生し終えたかどうか
	/// <summary>
	/// 
	/// </summary>
	public bool IsEnd()
	{
		return m_IsEndAnm;
	}

	
	public ushort GetBeginToEndFrameNum()
	{
		// Inclusive count: begin 2 and end 5 gives 4.
		return (ushort)Mathf.Abs( (m_EndFrame - m_BeginFrame) + 1);
	}

	//! アニメの内部行列を使用するかどうか
	/// <summary>
	/// 
	/// </summary>
	public bool UseAnimeMatrix{
		set {
			// ReplaceImage and its variants set this on the target anime, since UpdateSprite
			// positions the target through this matrix.
			m_IsUseAnmMtx = value;
		}
		get {
			return m_IsUseAnmMtx;
		}
	}

	//! 当たり判定用を使用するかどうか
	public bool UseRectHit
    {
		set {
			m_IsUseRectHit = value;
		}
		get {
			return m_IsUseRectHit;
		}
	}

	//! ドットへ適用するかどうか
	public bool ReplacedToDotColor
    {
		set {
			m_IsReplacedToDotColor = value;
		}
		get {
			return m_IsReplacedToDotColor;
		}
	}
	public bool ReplacedToDotTRSC
	{
		set {
			m_IsReplacedToDotTRSC = value;
		}
		get {
			return m_IsReplacedToDotTRSC;
		}
	}

	//!<	
	public bool ReplaceColor
    {
		set {
			m_IsReplaceColor = value;
		}
		get {
			return m_IsReplaceColor;
		}
	}

	//! アニメのアルファ値を使用するかどうか
	/// <summary>
	/// 
	/// </summary>
	public bool UseAnmAlpha
    {
		set {
			m_IsUseAnmAlpha = value;
		}
		get {
			return m_IsUseAnmAlpha;
		}
	}

	//! アニメの色を使用するかどうか
	/// <summary>
	/// 
	/// </summary>
	public bool UseAnmColor
    {
		set {
			m_IsUseAnmColor = value;
		}
		get {
			return m_IsUseAnmColor;
		}
	}


	//!<	ドットの姿勢制御
	public void SetDotMatrix(Matrix23 hMtx)
	{
		m_DotMtx = hMtx;
	}
	//!<	
	public Matrix23 DotMatrix
	{
		set{ m_DotMtx = value; }
		get{ return m_DotMtx; }
	}

	
	//! 最大フレーム数を返す	※Flashの場合	limit60frame　以下
	/// <summary>
	/// 
	/// </summary>
	public ushort FrameNum
    {
		set {
			m_FrameNum = value;
		}
		get {
			return m_FrameNum;
		}
	}

	//! 現在フレーム取得
	/// <summary>
	/// 
	/// </summary>
	public ushort CurrentFrame{
		set {
			// Resets the float frame as well, so any fractional progress is lost when the frame is
			// set directly.
			m_CurrentFrame = value;
            mCurrentFloatFrame = value;
		}
		get {
			return m_CurrentFrame;
		}
	}

	//! 再生限定：開始フレームセット
	public ushort BeginFrame
    {
		set {
			m_BeginFrame = value;
		}
		get {
			return m_BeginFrame;
		}
	}
	
	//! 再生限定：終了フレームセット
	public ushort EndFrame
    {
		set {
			m_EndFrame = value;
		}
		get {
			return m_EndFrame;
		}
	}
	
	//!<	フレームを参照するアニメ
	public SpriteAnime RefSprAnime
    {
		set{ m_RefSprAnime = value; }
		get{ return m_RefSprAnime; }
	}
#endregion


 

#region//Private
	//!<	再生フレーム更新
	private void UpdateFrame()
	{
		// While stopped, the frame stays put.
		if(m_PlayState == EnAnimePlayState.ANIME_PLAY)
		{
			if(m_BeginFrame <= m_EndFrame)
			{	// 始点が終点より小さい場合（通常再生の場合）
				// The end check comes before stepping, so the end frame is shown for one update
				// before a loop returns to the start. With begin 0, end 3 and a step of 1, updates
				// show 0, 1, 2, 3, 0, 1.
				if(m_CurrentFrame >= m_EndFrame)
				{	// 指定フレームの再生が終わったかどうか
					if(m_PlayPattern == EnPlayPattern.PLAY_LOOP)
					{
						// The loop does not re-arm the first-frame hold, so the begin frame is
						// shown for one update.
						CurrentFrame = m_BeginFrame;
					}
					else
					{
						// Once mode holds the end frame, stops, and raises the end flag that IsEnd
						// reports.
						CurrentFrame = m_EndFrame;
                        m_PlayState = EnAnimePlayState.ANIME_STOP;
						m_IsEndAnm = true;	// 再生終了
					}
				}
				else
				{	// 再生中
					// The first update after GotoAndPlay shows the begin frame without stepping.
					if( m_IsFirstFrame )
					{
						m_IsFirstFrame = false;	// 再生後、0fで動いているから、1f進めさせる
					}
					else
					{
						// フレーム加算
                        AddFrame();
                        // A large step can overshoot; clamping makes the end frame show before the
                        // loop or stop check on the next update.
                        if (m_CurrentFrame >= m_EndFrame)
                        {
                            CurrentFrame = m_EndFrame;
                        }
					}
				}
			}
			else
			{	// 始点が終点より大きい場合（逆再生の場合）
				// Mirror of the forward case: reaching or passing the lower end frame loops or
				// stops.
				if(m_CurrentFrame <= m_EndFrame)
				{
					if(m_PlayPattern == EnPlayPattern.PLAY_LOOP)
					{	// 現在フレームが終了フレーム以下であればループ再生
						// As in forward play, a loop returns to the begin frame without the
						// first-frame hold.
						CurrentFrame = m_BeginFrame;
					}
					else
					{
                        CurrentFrame = m_EndFrame;
                        m_PlayState = EnAnimePlayState.ANIME_STOP;
                        m_IsEndAnm = true;
					}
				}
				else
				{	// 再生開始直後
					if( m_IsFirstFrame )
					{
						m_IsFirstFrame = false;	// 再生後、0fで動いているから、1f進めさせる
					}
					else
					{
						// フレーム減算
                        SubtractFrame();
                        if (m_CurrentFrame <= m_EndFrame)
                        {
                            CurrentFrame = m_EndFrame;
                        }
					}
				}
			}
		}

	}

	//!<	スプライト更新
	private void UpdateSprite()
	{
		// Follows the reference anime's frame only when it is within this anime's frame count;
		// otherwise this anime keeps its own frame.
		if(m_RefSprAnime != null && 
			m_RefSprAnime.CurrentFrame >= 0 &&
			m_RefSprAnime.CurrentFrame < m_Contents.Length)
		{
			CurrentFrame = m_RefSprAnime.CurrentFrame;
		}

		// アニメの内部行列を使用する場合
		if(m_IsUseAnmMtx)
		{
			// Builds rotation times scale plus translation. Rotation 0, scale (2,1), position
			// (100,50) and offset (10,0) give _00=2, _01=0, _02=110, _10=0, _11=1, _12=50.
			if(m_IsReplacedToDotTRSC == false)
			{
				// アニメ内部行列の更新
				m_AnimeMtx._00  =  Mathf.Cos(m_Rot) * m_Scale.x;
				m_AnimeMtx._01	= -Mathf.Sin(m_Rot) * m_Scale.y;
                m_AnimeMtx._02  =  m_Pos.x + m_OffsetPos.x;
                m_AnimeMtx._10  =  Mathf.Sin(m_Rot) * m_Scale.x;
				m_AnimeMtx._11	=  Mathf.Cos(m_Rot) * m_Scale.y;
                m_AnimeMtx._12 = m_Pos.y + m_OffsetPos.y;
			}
			else
			{	// ドットの値をコピーする
				// In TRSC mode the matrix comes from the parent's placement transform stored in
				// DotMatrix.
				m_AnimeMtx	= m_DotMtx;
			}
		}

        // Reused as out targets of the lookups for every placement in the loop.
        SpriteAnime spranm = null;  
        SpriteAnime spranim_colorAnime = null;  
        int work    = 0;
		// スプライトの数だけ回す
		for(int i = 0; i < m_Contents[m_CurrentFrame].Image; ++i) 
		{	
			// Slot i takes the i-th placement of the current frame.
			int	imageIndex = m_Contents[m_CurrentFrame].Index + i;		// 配置情報のインデックスを取得

			stAnime anime = m_AnimeTbl[imageIndex];

			XeSprite sprite = m_Sprite[i];					// 所持スプライト
			int imageId = anime.ImageId;
			// Reset for every placement so an other-pack texture applies only when the lookup
			// below matches this frame.
			sprite.AddPackTexId	= -1;

			//-------------置き換え--開始--------------------------------

			if(m_IsUseReplace)
			{
				// The first lookup uses the placement's own id; later lookups use the replaced id.
				if(m_ReplaceImageIdDict.TryGetValue(imageId, out work))
				{	// 置き換え指定有
					imageId = work;
				}
				
				// 置き換え先が他のパックに格納している場合
				if(m_ReplaceOtherImageIdDict.TryGetValue(imageId, out work))
				{
					// The sprite is told which extra pack to sample, and the id now refers to that
					// pack's UV data.
					sprite.AddPackTexId	= m_OtherPackNo;
					imageId	= work;
				}

				// Checked after both lookups, so either table can hide an image.
				if(imageId == SPRITE_HIDE)
				{	// 表示させない
					sprite.ImageId = SPRITE_HIDE;
					continue;
				}
			}

			// A replaced id must still be a valid index into the static UV list.
			nsSWFDefine.stUVData swfUv = m_SpriteUvList[imageId];


			// The six floats are stored column by column, so entries 0 and 1 fill the first column
			// and 4 and 5 the translation.
			m_SpriteMtx._00  = anime.Affine[0];
			m_SpriteMtx._01  = anime.Affine[2];
			m_SpriteMtx._02  = anime.Affine[4];
			m_SpriteMtx._10  = anime.Affine[1];
			m_SpriteMtx._11  = anime.Affine[3];
			m_SpriteMtx._12  = anime.Affine[5];

			// 行列取得
			Matrix23 def;
			// Without the anime matrix the placement transform is used as is, and position,
			// rotation and scale are ignored.
			if(m_IsUseAnmMtx)
                Matrix23.Multiply(out def, ref m_AnimeMtx, ref m_SpriteMtx);
            else
                def = m_SpriteMtx;

			if(m_IsUseReplace)
			{
				// The dot and color-anime lookups use the image id after replacement.
				if(m_ReplaceDotDict.TryGetValue(imageId, out spranm))
				{	
					// Each mode passes this placement's data to the target anime and then hides
					// this slot, so only the target draws the part.
					if(spranm.ReplacedToDotColor)
					{	//!<	自身のカラーアニメをドットに適用する
						spranm.CopyColorAnime(anime.BaseColor, anime.OfsColor);
					}
					else if(spranm.ReplacedToDotTRSC)
					{	//!<	自身のアニメで使われているTRSをドットに適用する
						spranm.CopyColorAnime(anime.BaseColor, anime.OfsColor);
						spranm.DotMatrix.Copy(ref def);
					}
					else
					{	//!<	自身のアニメの座標をドットに反映する
						// In plain mode the target only moves to the placement's translation, so
						// its own rotation and scale stay.
						spranm.Translate(def._02, def._12);
					}
					// スプライトが非表示になるようにする
					sprite.ImageId = SPRITE_HIDE;
					continue;
				}

				//!<	in swf : 色操作アニメションへ置き換え
				if(m_ReplaceColorAnime.TryGetValue(imageId, out spranim_colorAnime))
				{
					// パーツカラー変化用アニメ宣言分だけ回す
					for(int j = 0; j < m_ReplaceColorIdList.Length; ++ j)
					{
						// The colors go to every registered destination id in the color anime.
						// This slot is hidden only while at least one id is registered.
						if(m_ReplaceColorIdList[j] == -1)
						{	// -1は無視
							continue;
						}
						
						// 色操作アニメに反映
						spranim_colorAnime.CopyPartsColorAnime(m_ReplaceColorIdList[j], anime.BaseColor, anime.OfsColor);
						
						//!<	本来のアニメは非表示にする
						sprite.ImageId = SPRITE_HIDE;
					}
					// Skips normal processing either way, so the slot is not refreshed this
					// update.
					continue;
				}
			}



			//!<	Direct
			DirectTexChgData textureChgData;
			// Overrides texture and UV rectangle before SetData and Update run for the sprite.
			if(m_IsUseDirectReplace)
			{
				if(m_ReplaceDirectImageDict.TryGetValue(imageId, out textureChgData))
				{	// 置き換え指定有
					sprite.SetTexture(textureChgData.m_Tex);
					sprite.SetUVPos(textureChgData.m_Rect.x, textureChgData.m_Rect.y);
					sprite.SetUVSize(textureChgData.m_Rect.width, textureChgData.m_Rect.height);
				}
			}

			//-------------置き換え--終了--------------------------------

			//-------------当たり判定--開始--------------------------------
			if(CheckExistRectHitImageId(imageId))
			{
				// Hit-test sprites get geometry but no color and no Update call, and Draw and
				// AddSprite skip them.
				sprite.SetRectHitData(imageId, swfUv.m_image_size, swfUv.m_uv_size, def);
			}
			else
			{	// 当たり判定ではない場合
				// Cleared every update so a slot reused by a normal placement is drawn again.
				sprite.IsRectHit = false;

				// パーツカラーを置き換えて表示する場合
				if(m_IsReplaceColor == false && m_IsReplacedToDotColor == false && m_IsReplacedToDotTRSC == false)
				{

					// The colors are copied so the placement table keeps its values. Alpha 200
					// with m_Alpha 128 gives 200*128/255 = 100 in integer math; a color factor of
					// 0.5 then halves each channel.
					byte[] colors = new byte[4];
					colors[0] = anime.BaseColor[0];
					colors[1] = anime.BaseColor[1];
					colors[2] = anime.BaseColor[2];
					colors[3] = anime.BaseColor[3];

                	// αが操作されていたら
					if(m_IsUseAnmAlpha) {
                		// α値が..
						colors[3] = (byte)(colors[3] * m_Alpha / 255);
					}

					// 色情報が参照されているかどうか
					if(m_IsUseAnmColor) {
						colors[0] = (byte)( colors[0] * m_Color.r );
						colors[1] = (byte)( colors[1] * m_Color.g );
						colors[2] = (byte)( colors[2] * m_Color.b );
						colors[3] = (byte)( colors[3] * m_Color.a );
					}

					// 色データをセット
					sprite.SetData(imageId, 
						swfUv.m_image_size, swfUv.m_uv_pos, swfUv.m_uv_size, swfUv.m_center,
						colors, anime.OfsColor, def);
				}
				else
				{
					// Replacement targets get no colors here; their colors come from the parent
					// through CopyColorAnime or CopyPartsColorAnime.
					sprite.SetData(imageId, 
						swfUv.m_image_size, swfUv.m_uv_pos, swfUv.m_uv_size, swfUv.m_center,
						def);
				}

				// Runs for every non-hit sprite after its data is set.
				sprite.Update();
			}

			//-------------当たり判定--終了--------------------------------
		}
	}

	//!<	カラーアニメの参照（テクスチャ置き換え前のインスタンスのアニメを参照する場合使用）
	private void CopyColorAnime(byte[] hBaseColor, byte[] hOfsColor)
	{
		// スプライトの数だけ回す
		for(int i = 0; i < m_Contents[m_CurrentFrame].Image; ++i)
		{
			// Applies one color pair to every live slot of the current frame, overriding per-part
			// colors.
			m_Sprite[i].SetColor(hBaseColor, hOfsColor);
		}
	}

	//!<	―――
	private void CopyPartsColorAnime(int hColorImgId, byte[] hBaseColor, byte[] hOfsColor)
	{
		// スプライトの数だけ回す
		for(int i = 0; i < m_Contents[m_CurrentFrame].Image; ++i)
		{
			// Only slots whose original placement id matches are recolored; replacement ids are
			// not taken into account here.
			int index = m_Contents[m_CurrentFrame].Index + i;
			int imgId = m_AnimeTbl[index].ImageId;
			if(imgId != hColorImgId)
			{	// 参照もとに紐付いているテクスチャのイメージIDではない
				continue;
			}

			m_Sprite[i].SetColor(hBaseColor, hOfsColor);
		}
	}


	//!<	指定フレームから再生する
	private void GotoAndPlay(ushort hFrame)
	{
		// The first-frame flag makes the next update show hFrame before stepping.
		m_IsEndAnm		= false;	// 再生終了フラグを解除
		m_IsFirstFrame	= true;		// 最初のフレームへ移行
		CurrentFrame			= hFrame;	// 指定したフレーム番号を設定
		Play(false);				//       再生を開始させる
	}
	//!<	指定フレームで停止する
	private void GotoAndStop(ushort hFrame)
	{
		// Sets the frame and state only; the end flag and first-frame hold are left as they were.
		CurrentFrame	= hFrame;	// 指定したフレーム番号を設定
		Stop();						//       再生を停止させる
	}

	//!<	矩形の当たり判定を取る用のメソッド
	private bool CheckRectHit(Vector2 hCheckPos, Vector3[] hVtx)
	{
		// 横の当たり判定
		if(hCheckPos.x < hVtx[0].x) { return false; }
		// Treats vertex 0 as the minimum corner and vertex 3 as the maximum, with points on the
		// edges counting as hits.
		if(hCheckPos.x > hVtx[3].x) { return false; }

		// 縦の当たり判定
		if(hCheckPos.y < hVtx[0].y) { return false; }
		if(hCheckPos.y > hVtx[3].y) { return false; }

		return true;
	}

	//!<	ラベルデータの読み込み
	private void ReadLabelData(byte[] hBuf) {
		// The first five bytes must read LABEL; otherwise the label table stays null and the count
		// stays 0.
		string strName		= System.Text.Encoding.UTF8.GetString(hBuf, 0, TAG_NAME_MAX);	// ヘッダ取得
		if(strName != "LABEL")
		{
			return;
		}

		int		headerOfs	= LABEL_HEADER_OFS;			// データヘッダのオフセット値
		// The label entries start at byte 16, the value of MERGE_MESH_NUM.
		int		dataOfs		= MERGE_MESH_NUM;			// データのオフセット値

		// A single byte, so at most 255 labels.
		m_LabelNum			= (ushort)hBuf[headerOfs];	// Anmeファイル内に格納されているアニメーションの数を取得
		m_LabelTbl			= new ushort[m_LabelNum];	// アニメ格納用バッファを取得
		// Copies two bytes per label in machine byte order. With 3 labels, bytes 16 to 21 fill the
		// table.
		System.Buffer.BlockCopy(hBuf, dataOfs, m_LabelTbl, 0, m_LabelTbl.Length * Marshal.SizeOf(typeof(ushort)));	//!<	命令がiOSでは実行できない
	}
	//!<	アニメ情報の読み込み
	private void ReadAnimeData(byte[] hBuf) {
		// オフセット値求める
		int labelOfs;
		// The ANIME block starts at the offset stored in the single byte at position 8; with no
		// labels it must start at 0.
		if(m_LabelNum > 0) {
			labelOfs = hBuf[TAG_SIZE];	// Anmeファイル内に格納されているアニメーションの数を取得
		} else {
			labelOfs = 0;		// ラベル数がもし無い場合
		}

		// For example, if byte 8 holds 24, the ANIME tag is read at 24, the header at 36 and the
		// frame records at 44.
		int anmeOfs = (int)labelOfs;	// ラベルデータのサイズ分、アニメデータのオフセット値に加算
		string strName				= System.Text.Encoding.UTF8.GetString(hBuf, anmeOfs, TAG_NAME_MAX);	// ヘッダ取得
		if(strName != "ANIME")
		{	// 不正なファイルが混入してたら読み込まない
			return;
		}


		// On a tag mismatch the method returns early, leaving m_Contents and m_AnimeTbl null, and
		// Update does nothing.
		int headerOfs		= anmeOfs + ANIME_HEADER_OFS;	// データヘッダのオフセット値
		int dataOfs			= headerOfs + ANIME_CONTENTS_OFS;	// データのオフセット値

		// Bytes 2-3 and 6-7 of the header are not read.
		m_FrameNum			= System.BitConverter.ToUInt16(hBuf, headerOfs + 0);	// アニメのフレーム数を取得
		m_FlashUsedImageNum	= System.BitConverter.ToUInt16(hBuf, headerOfs + 4);	// 描画する画像数を取得

		// Each record takes Marshal.SizeOf(stContents) bytes, which is 4 because the ushort and
		// byte are padded to 2-byte alignment. The index sits at +0 and the count at +2.
		m_Contents			= new stContents[m_FrameNum];	// フレーム情報用バッファを取得
		int imageNum		= 0;							// フラッシュで配置したイメージの総数を求める


		// フレーム情報読み込み
		for(int i = 0; i < m_Contents.Length; ++i) {
			// The stored index is not checked against the placement count.
			m_Contents[i].Index	= System.BitConverter.ToUInt16(hBuf, dataOfs + (i * Marshal.SizeOf(typeof(stContents))));
			m_Contents[i].Image = hBuf[dataOfs + 2 + (i * Marshal.SizeOf(typeof(stContents)))];

			imageNum += m_Contents[i].Image;		// フレーム毎に描画するスプライトの数をimagenumに加算していく
		}


        // 1フレームあたりのデータサイズを求める
		int anmeUnitSize = 24;
		// 40 bytes per placement: a 4-byte image id, 24 bytes of affine, 8 bytes of colors and a
		// 4-byte blend id.
		int boardSize = Marshal.SizeOf(typeof(int))
						+ anmeUnitSize
						+ 8
						+ 4;	//!<	スプライトのサイズを足す

		// アニメ情報読み込み
		m_AnimeTbl = new stAnime[imageNum];
		for(int i = 0; i < m_AnimeTbl.Length; ++i) {
			// Placements follow the frame records. With 10 frames and records at 44, placement 2
			// starts at 44 + 40 + 80 = 164.
			int baseDataOfs	= dataOfs + (m_FrameNum * Marshal.SizeOf(typeof(stContents))) + (boardSize * i);	// 最初のフレームのオフセット値を取得
			
			// For placement 2 in that example, the colors start at 164 + 4 + 24 = 192: base color
			// at 192 to 195 and offset color at 196 to 199.
			int anmeDataOfs	= baseDataOfs + sizeof(int) + anmeUnitSize;	// 色用のデータのオフセット値

			//byte用のLabelでアクセス出来る
			int colorDataOfs	= anmeDataOfs + TAG_SIZE;	// ブレンダー用のデータのオフセット値

			// The blend id follows the 8 color bytes, so in that example it is read at 200 to 203,
			// and the next placement starts at 204.
			int blendDataOfs	= colorDataOfs;		// ブレンダー用のデータのオフセット値
			

			m_AnimeTbl[i].Initialize();
			// Initialize has run, so the BlockCopy calls below have arrays to fill.
			m_AnimeTbl[i].ImageId	= System.BitConverter.ToInt32(hBuf, baseDataOfs + 0);

			System.Buffer.BlockCopy(hBuf, baseDataOfs + 4,			// 位置情報取得
									m_AnimeTbl[i].Affine,  0, anmeUnitSize);
			System.Buffer.BlockCopy(hBuf, anmeDataOfs,				// 色情報取得
									m_AnimeTbl[i].BaseColor, 0, sizeof(byte) * stAnime.COLOR_NUM);
			System.Buffer.BlockCopy(hBuf, anmeDataOfs + sizeof(byte) * stAnime.COLOR_NUM,
									m_AnimeTbl[i].OfsColor,  0, sizeof(byte) * stAnime.COLOR_NUM);
			// Sign-extended before widening, so only non-negative values can match the blend
			// constants.
			m_AnimeTbl[i].Blend	= (ulong)System.BitConverter.ToInt32(hBuf, blendDataOfs);			// ブレンダー用情報取得
		}

	}

	//!<	フレーム加算
	private void AddFrame()
	{
		// The step is the file rate divided by the update rate: 60/60 = 1 frame per update, and
		// 60/30 = 2.
		float workFrameRate = SWF_FRAME_RATE / SystemManager.InverseDeltaTime;	// 1秒間で何フレーム呼ばれてるか
		workFrameRate *= m_FrameSpeed;	// 再生速度を決める（倍速した場合など）

        mCurrentFloatFrame += workFrameRate;
        // Truncation keeps the fraction in the float frame: a step of 0.5 moves from 0 to 0.5
        // (frame 0), then to 1.0 (frame 1).
        m_CurrentFrame = (ushort)mCurrentFloatFrame;
    }

	//!<	フレーム減算
	private void SubtractFrame()
	{
		// Reverse play works out its step from Time.deltaTime as 60/(1/deltaTime), which matches
		// the step AddFrame uses. At 30 calls a second, reverse play moves 2 frames per update
		// like forward play.
		float workFrame = 1.0f / Time.deltaTime;				// 1秒間で何フレーム呼ばれてるか	60 or 50
		float workFrameRate = SWF_FRAME_RATE / workFrame;	// Flashの再生速度に合わせて等倍

		// 再生速度を決める（倍速した場合など）
		workFrameRate *= m_FrameSpeed;
		
		mCurrentFloatFrame -= workFrameRate;
        // Clamped at zero before the cast, since a negative float cannot become a valid ushort
        // frame.
        if (mCurrentFloatFrame < 0)
        {
            mCurrentFloatFrame = 0;
        }
        m_CurrentFrame = (ushort)mCurrentFloatFrame;
    }
	//!<	
	private float FramePer()
	{
		return 1.0f;
	}
    #endregion

    #region// aaaa
	/// <summary>
	/// One record per frame, laid out so Marshal.SizeOf gives the 4-byte stride of the file's frame
	/// table.
	/// </summary>
	private struct stContents {
		public ushort Index;	// ! 画像配置情報の先頭番号
		public byte Image;		// ! 配置した画像の数
	};
    #endregion
    
    /// <summary>
    /// Set only by Delete; ClearData does not change it.
    /// </summary>
    public bool IsDelete
    {
        get{ return m_IsDelete; }
    }

    //非表示
    public bool IsDisp 
    {
        set { m_IsDisp = value; }
        get { return m_IsDisp; }
    }

    /// <summary>
    /// Same as setting IsDisp; only AddSprite reads it, and Draw ignores it.
    /// </summary>
    public void SetDisp(bool fg)
    {
        m_IsDisp = fg;
    }
}
