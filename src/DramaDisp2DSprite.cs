/*
 * Manages one drama character or image as two SpriteAnime slots: ACT holds the current sprite and
 * OLD the previous one. InitStart loads every labelled file of a 2D character resource, or else a
 * single sprite, into m_SpriteList and makes the first one active. SetType switches the active
 * sprite and keeps the previous one in OLD until the active animation list ends. Each ContMain
 * runs the step, where MAIN advances the animation lists and applies shake, then updates the slot
 * sprites and registers them for drawing unless a DramaSwfView background is attached. SetFinish
 * deletes all loaded sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// ゲーム中コンテンツで利用しているドラマ会話2D情報管理クラス
public class DramaDisp2DSprite
{
	/// <summary>
	/// Indexes both m_PlaySprite and m_AnimeList: OLD is 0 and ACT is 1.
	/// </summary>
	public enum eSprType
	{
		OLD = 0,
		ACT,
		NUM
	}

	private enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		MAIN,
		NUM
	}

	#region Attributes

	private Render2DManager.eLayer m_DrawLayer;
	private string m_Label;
	private string m_Resource;
	/// <summary>
	/// Maps a label to its loaded sprite; StepExit deletes everything held here.
	/// </summary>
	private Dictionary<string, SpriteAnime> m_SpriteList;
	private DramaResourceAnime.AnimeList[] m_AnimeList;
	private SpriteAnime[] m_PlaySprite;
	/// <summary>
	/// While this is set, ContMain neither updates nor registers the slot sprites, and the view
	/// draws this object instead.
	/// </summary>
	private DramaSwfView m_AttachView;

	private bool m_Enable;						// 使用中判定
	private eSTEP m_Step, m_StepReq;
	private int m_StepCnt = -1;
	private bool m_PauseFlg;

	private Vector4 m_ShakePow = new Vector4();
	private Vector4 m_ShakeDmp = new Vector4();
	/// <summary>
	/// -1 means no shake; 0 shakes until StopShake; n &gt; 1 counts down frames, as traced in
	/// StepMain.
	/// </summary>
	private int m_ShakeCount = -1;
	private bool m_ShakeRandFg = true;
	private float m_ShakeOfsX;
	private float m_ShakeOfsY;
	#endregion


	#region method

	// コンストラクタ
	public DramaDisp2DSprite( Render2DManager.eLayer layer ) {
		m_DrawLayer = layer;
		m_SpriteList = new Dictionary<string, SpriteAnime>();
		m_AnimeList = new DramaResourceAnime.AnimeList[(int)eSprType.NUM];
		m_PlaySprite = new SpriteAnime[(int)eSprType.NUM];
	}

	// 使用中判定
	public bool Enable { get { return m_Enable; } }

	// 状態遷移　最初のステップか
	private bool IsFirstStep { get { return m_StepCnt == 0; } }

	// ラベル名取得
	public string Label { get { return m_Label; } }

	// アニメ関連取得
	public SpriteAnime ActSprite { get { return m_PlaySprite[(int)eSprType.ACT]; } set { m_PlaySprite[(int)eSprType.ACT] = value; } }
	public SpriteAnime OldSprite { get { return m_PlaySprite[(int)eSprType.OLD]; } set { m_PlaySprite[(int)eSprType.OLD] = value; } }
	public DramaResourceAnime.AnimeList ActAnimeList { get { return m_AnimeList[(int)eSprType.ACT]; } set { m_AnimeList[(int)eSprType.ACT] = value; } }
	public DramaResourceAnime.AnimeList OldAnimeList { get { return m_AnimeList[(int)eSprType.OLD]; } set { m_AnimeList[(int)eSprType.OLD] = value; } }
	public DramaSwfView AttachView { get { return m_AttachView; } }


	// アニメ関連取得
	public int AnimeListMax { get { return ActSprite != null ? ActSprite.GetLabelTblNum() : 0; } }

	// リソース開放
	public void ContChangeScene() {

		// Only drops references; the loaded sprites are deleted only in StepExit.
		m_Label = null;
		m_PlaySprite = null;//SpriteAnime Type
		m_AnimeList = null;//AnimeList Type
		m_SpriteList = null;
		m_AttachView = null;
	}

	// メイン更新
	public void ContMain(bool disenable = false) {
		if (m_Step != m_StepReq) {
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		switch (m_Step) {
			case eSTEP.INIT: StepInit(); break;
			case eSTEP.EXIT: StepExit(); break;
			case eSTEP.MAIN: StepMain(); break;
		}

		// バックグラウンドにアタッチされていたら描画登録をしない
		if (m_AttachView == null) {
			for (int i = 0; i < m_PlaySprite.Length; ++i) {
				if (m_PlaySprite[i] != null && !m_PlaySprite[i].IsDelete) {
					// When disenable is true, sprites still animate but are not registered for
					// drawing.
					if (m_PauseFlg == false) {
						m_PlaySprite[i].Update();
					}
					if (!disenable) {
						m_PlaySprite[i].AddSprite( m_DrawLayer, Render2D.SpriteGroupType.Default );
					}
				}
			}
		}
	}
	public void ContGuiMain()
	{
	}

	// 初期化開始（外部用）
	public void InitStart( string label, string resource = null )
	{
		m_Label = label;
		// When no resource is given, the label doubles as the resource name.
		if ( resource == null ) {
			m_Resource = label;
		} else {
			m_Resource = resource;
		}
		m_Step = eSTEP.INIT;
		m_StepReq = eSTEP.INIT;	// 次ステップ（即時切り替え）
		m_StepCnt = 0;

		StepInit();
	}
	// 終了開始（外部用）
	public void SetFinish()
	{
		m_Step = eSTEP.EXIT;
		m_StepReq = eSTEP.EXIT;	// 次ステップ（即時切り替え）
		m_StepCnt = 0;

		StepExit();
	}

	// 初期化
	private void StepInit()
	{
		if ( DramaResource2DChara.Is2DChara(m_Resource) ) 
		{
			// labels[i] is loaded from fileNames[i], and the first label becomes the active
			// sprite.
			string[] labels = DramaResource2DChara.GetLabelList( m_Resource );
			string[] fileNames = DramaResource2DChara.GetFileList( m_Resource );
			for (int i = 0; i < labels.Length; ++i)
			{
				m_SpriteList[labels[i]] = Drama2DResource.CrateSpriteAnime( fileNames[i], null );
			}

			OldSprite = null;
			ActSprite = m_SpriteList[labels[0]];
		}
		else
		{
			// For a plain resource, the resource name serves as both the dictionary key and the
			// file.
			m_SpriteList[m_Resource] = Drama2DResource.CrateSpriteAnime( m_Resource, null );

			OldSprite = null;
			ActSprite = m_SpriteList[m_Resource];
		}

		m_Enable = true;
		m_StepReq = eSTEP.MAIN;	// 次ステップ
	}

	// 終了
	private void StepExit()
	{
		// Detaches first, so the view stops referring to this object before its sprites are
		// deleted.
		DetachBG();
		foreach(SpriteAnime spr in m_SpriteList.Values)
		{
			if(spr != null) spr.Delete();
		}
		m_SpriteList.Clear();

		for (int i = 0; i < m_PlaySprite.Length; ++i){
			m_PlaySprite[i] = null;
		}
		m_AttachView = null;
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}

	// 再生中処理
	private void StepMain()
	{
		if (IsFirstStep)
		{
			StopShake();
		}

		if (ActSprite == null)
			return;

		if (m_ShakeCount >= 0)
		{
			// Random mode picks x in [-pow[0], pow[1]] and y in [-pow[2], pow[3]]; otherwise the
			// offset alternates sign each frame, so pow (2,3,..) gives x = -2, 3, -2, ... starting
			// from 0.
			if( m_ShakeRandFg ) {
				m_ShakeOfsX = (float)UnityEngine.Random.Range( -m_ShakePow[0], m_ShakePow[1] );
				m_ShakeOfsY = (float)UnityEngine.Random.Range( -m_ShakePow[2], m_ShakePow[3] );

			}else{
				if ( m_ShakeOfsX >= 0 ) m_ShakeOfsX = -m_ShakePow[0];
				else m_ShakeOfsX = m_ShakePow[1];
				if ( m_ShakeOfsY >= 0 ) m_ShakeOfsY = -m_ShakePow[2];
				else m_ShakeOfsY = m_ShakePow[3];
			}
			for (int i = 0; i < m_PlaySprite.Length; ++i)
			{
				if (m_PlaySprite[i] != null)
				{
					m_PlaySprite[i].OffsetPos( m_ShakeOfsX, m_ShakeOfsY );
				}
			}
			// Damping is applied component by component: a pow of 4 with dmp 0.5 shrinks to 2, 1,
			// 0.5 over three frames.
			m_ShakePow = Vector4.Scale( m_ShakePow, m_ShakeDmp );
			// With count 3: frame 1 sets it to 2, frame 2 sets it to 1, frame 3 resets the frame
			// count, and the next frame counts as the first and calls StopShake.
			if ( m_ShakeCount == 1 ) m_StepCnt = -1;
			else if ( m_ShakeCount > 1) m_ShakeCount -= 1;
		}

		// アニメーションリストに入っている回数分ループ
		for (int i = 0; i < m_PlaySprite.Length; ++i)
		{
			// When a slot's sprite has finished its current range and its list is not finished,
			// the play count is advanced, the index moves on once the count is done, and the next
			// label range plays if the list still has one.
			if (m_AnimeList[i] != null && m_PlaySprite[i] != null && 
				m_PlaySprite[i].IsEnd() == true && m_AnimeList[i].IsEnd() == false )
			{
				// 再生回数加算
				m_AnimeList[i].AddPlayCount();
                if (m_AnimeList[i].IsPlayCountEnd())
				{
					// 添字を１つ増やす
					m_AnimeList[i].AddIdx();
				}
                if (m_AnimeList[i].IsEnd() == false)
				{
					m_PlaySprite[i].PlayOnceByLabel((short)m_AnimeList[i].GetStartIdx(), (short)m_AnimeList[i].GetEndIdx());
				}
			}
		}


		// 旧再生中スロット情報を破棄
		if (ActAnimeList != null && ActAnimeList.IsEnd() == true && OldSprite != null)
		{
			OldSprite.IsDisp = false;
			OldSprite = null;
			OldAnimeList = null;
		}
	}

	// レイヤー設定	（読み込み時に正しくないが、基本は同値なので補完の形で記述する）
	public void SetLayer( Render2DManager.eLayer layer ) {
		// This only changes the layer used by later AddSprite calls in ContMain.
		m_DrawLayer = layer;
	}

	// 表示非表示の設定
	public void SetDisp( bool visible ) {
		for ( int i = 0; i < m_PlaySprite.Length; i++)
		{
			if ( m_PlaySprite[i] != null )	m_PlaySprite[i].IsDisp = visible;
		}
	}
	// 表示非表示の確認
	public bool IsDisp() {
		if ( ActSprite != null )	return ActSprite.IsDisp;
		return false;
	}

	// 種類設定
	public void SetType( string type ) {

		// OLD is always dropped first, without being hidden; an unknown type therefore leaves ACT
		// unchanged but OLD empty.
		if (OldSprite != null)	{
			OldSprite = null;
		}
		SpriteAnime spriteAnime = null;
		if( m_SpriteList.TryGetValue(type, out spriteAnime) ) {

			// Compares references, so choosing the already active sprite does not move it into
			// OLD.
			if ( ActSprite != null && (object)ActSprite != (object)spriteAnime )
			{
				OldSprite = ActSprite;
			}

			ActSprite = spriteAnime;
		}
	}

	// バックグラウンドへのアタッチ
	public void AttachBG( DramaSwfView view )
	{
		// A null view is ignored and any current attachment is kept; attaching empties both slots,
		// and DetachBG does not refill them.
		if(view == null) return;
		DetachBG();
		m_AttachView = view;
		if (m_AttachView != null)
		{
			m_AttachView.DrawOverFg = true;
			m_AttachView.AddSprite(this);

			// 全てのSWFが上に被ってくる為バックグラウンドでは使用しない
			OldSprite = null;
			ActSprite = null;
		}
	}
	public void DetachBG()
	{
		if (m_AttachView != null)
		{
			m_AttachView.DrawOverFg = false;
			m_AttachView.RemoveSprite(this);
			if (OldSprite != null) OldSprite.IsDisp = false;
			if (ActSprite != null) ActSprite.IsDisp = false;
			m_AttachView = null;
		}
	}

	// 座標設定
	public void SetPos( int x, int y ) {
		for ( int i = 0; i < m_PlaySprite.Length; i++)
		{
			if (m_PlaySprite[i] != null)	m_PlaySprite[i].Translate(x, y);
		}
	}
	
	// 色設定
	public void SetColor( Color col )
	{
		// The colour itself reaches only an attached view that has this sprite registered; the
		// slot sprites just switch to animation colour.
		for ( int i = 0; i < m_PlaySprite.Length; i++)
		{
			if ( m_PlaySprite[i] != null )
				m_PlaySprite[i].UseAnmColor = true;
		}
		if (m_AttachView != null && m_AttachView.IsRegSprite(this))
		{
			m_AttachView.OffsetColor = col;
		}
	}

	//ドラマ演出再生終了判定
	public bool IsPlayEnd()
	{
		// Returns true when there is no active sprite.
		bool bRet = true;
		if ( ActSprite != null && ActSprite.IsEnd() == false ) {
			bRet = false;
		}
		return bRet;
	}

    // ラベル名から直接アニメ指定して再生(強制上書きしちゃってるから注意)
	public void SetAnimeNo( int startNo, int endNo = -1 ) {
		if ( ActSprite != null ) {
			// A negative endNo plays the single label startNo; if an active animation list is
			// still running, StepMain continues it after this range ends.
			if ( endNo < 0 ) endNo = startNo;
			ActSprite.PlayOnceByLabel( (short)startNo, (short)endNo );
		}
	}
	// アニメーションリスト設定
	public void SetAnimeList( DramaResourceAnime.AnimeList actAnimeList, DramaResourceAnime.AnimeList oldAnimeList = null ) {

		// The old list is stored only when an OLD sprite exists; each list is reset and its first
		// range played at once.
		if ( OldSprite != null ) {
			OldAnimeList = oldAnimeList;

			if ( OldAnimeList != null ) {
				OldAnimeList.Reset();
				OldSprite.PlayOnceByLabel( (short)OldAnimeList.GetStartIdx(), (short)OldAnimeList.GetEndIdx() );
			}
		}

		if ( ActSprite != null ) {
			ActAnimeList = actAnimeList;

			if ( ActAnimeList != null ) {
				ActAnimeList.Reset();
				ActSprite.PlayOnceByLabel( (short)ActAnimeList.GetStartIdx(), (short)ActAnimeList.GetEndIdx() );
			}
		}

	}

	// シェイク中かどうか
	public bool IsShake() {
		return ( m_ShakeCount >= 0 );
	}
	// シェイク状態の設定
	public void SetShake( bool randFg, Vector4 pow, Vector4 dmp, int count = 0 ) {

		m_ShakeRandFg = randFg;
		m_ShakePow = pow;
		m_ShakeDmp = dmp;
		// See m_ShakeCount for how count is used; a count of 1 behaves the same as 2.
		m_ShakeCount = count;
	}
	// シェイクを強制終了
	public void StopShake() {

		// Zeroes the shake and resets the offset of each slot sprite.
		m_ShakePow.Set( 0, 0, 0, 0 );
		m_ShakeDmp.Set( 0, 0, 0, 0 );
		m_ShakeCount = -1;

		for (int i = 0; i < m_PlaySprite.Length; ++i){
			if ( m_PlaySprite[i] != null ) m_PlaySprite[i].OffsetPos( 0, 0 );
		}
	}

	#endregion
}
