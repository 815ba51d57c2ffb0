/*
 * Plays short touch effects at the touch point from a fixed pool of sprite animations. The
 * constructor builds EFF_MAX animations, registers them on the TOP layer and hides them. Each
 * ContMain call reads the touch state and, every EFF_INTERVAL counts, plays the next animation at
 * the touch position converted to base coordinates, cycling through the pool.
 */
using UnityEngine;

public class ComDisp2DTouchEff
{
	/*---------------------------------------------------------------------------------*/
	/// Layerデフォルト値.
	const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CEN_TOP;
	/// <summary>
	/// Pool size; a sixth effect reuses the first animation.
	/// </summary>
	const int EFF_MAX = 5;
	const int EFF_INTERVAL = 5;

	/*---------------------------------------------------------------------------------*/
	SpriteAnime[] m_SpAnime;
	int m_NextBufNo;

	/*--------------------------------------------------------------------*/
	public ComDisp2DTouchEff()
	{
		// レイアニメバッファ準備
		m_SpAnime = new SpriteAnime[EFF_MAX];
		for(int i = 0; i < m_SpAnime.Length; i++)
		{
			m_SpAnime[i] = new SpriteAnime();
		}
		InitFlashData();
	}

	/*--------------------------------------------------------------------*/
	~ComDisp2DTouchEff()
	{

	}

	/*--------------------------------------------------------------------*/
	void InitFlashData()
	{
		int i;

		// 各種変数初期化
		// レイアニメの指定アニメシーンをセット
		short start_label = 1, end_label = 1;
		
		for(i = 0; i < m_SpAnime.Length; i++){
			m_SpAnime[i].SetAnime(0, nsTOUCH_EFF.touch_eff_anm_data.AnmList, (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TOUCH_EFF_SWF_PACK);
            // Each animation is registered under its own name, from TouchEff0 to TouchEff4.
            Render2DManager.Instance.AddAnime(Render2DManager.eLayer.TOP, "TouchEff" + i.ToString(), m_SpAnime[i], 0);

			m_SpAnime[i].UseAnimeMatrix = true;

			// タッチエフェクトをキャラクターにアタッチすると場合によっては
			// 場所が正しくないところになってしまうので、
			// 別のSwfのトップの位置を調べて、それにアタッチすることに変更
			m_SpAnime[i].PlayOnceByLabel(start_label,end_label);
			
			m_SpAnime[i].Translate(50,50);
			
			// Hidden until ContMain plays it at a touch position.
			m_SpAnime[i].IsDisp = false;
		}
	}
	
	/*--------------------------------------------------------------------*/
	public void ContMain()
	{
		short start_label = 0, end_label = 1;
		float x, y, pos_x, pos_y;
		float scale_x, scale_y;
		int touch_state = GameInput.GetTouchNowWithFrm(out x, out y) - 1;
		// Fires when the returned value minus one is a multiple of EFF_INTERVAL, for example when
		// it returns 1, 6 or 11.
		if(touch_state % EFF_INTERVAL == 0){
			m_SpAnime[m_NextBufNo].PlayOnceByLabel(start_label,end_label);
			pos_x = AppEnv.BaseWidth / 2.0f;
			pos_y = AppEnv.BaseHeight / 2.0f;
			
			// 位置補正
			x -= pos_x;
			y -= pos_y;
			scale_x = SystemManager.ScreenSize.x / SystemManager.ScreenGameSize.x;
			scale_y = SystemManager.ScreenSize.y / SystemManager.ScreenGameSize.y;
			
			// Example: base width 640 and touch x 420 give an offset of 100; with a screen scale
			// of 2 it becomes 50, so the effect lands at x 370.
			x /= scale_x;
			y /= scale_y;

			m_SpAnime[m_NextBufNo].Translate(pos_x + x, pos_y + y);

			// バッファを進める
			m_NextBufNo++;
			// Wraps the index so the oldest effect is reused.
			if(m_NextBufNo >= EFF_MAX){
				m_NextBufNo = 0;
			}
		}
	}
};
