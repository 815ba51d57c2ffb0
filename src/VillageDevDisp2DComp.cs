/*
 * Plays a one-shot logo animation on a 2D layout and reports when it ends. InitStart builds the
 * layout and the sprite animation, then hooks the animation into the layout's "pion_logo" view.
 * ContMain updates and draws the layout each frame and returns true while the animation is still
 * playing. SetFinish, also reached through ContChangeScene, releases both objects and unloads the
 * shared texture pack. ContMain must not run before InitStart, because it uses both fields without
 * null checks.
 */
using UnityEngine;

/*==============================================================================*/
/**		２Dの演出：村の開発２Ｄ表示制御クラス
 **/
public class VillageDevDisp2DComp {

	private const  string		PATH_LAYOUT = "Layout/layout/";
	private  Layout				m_LayoutBase;
	private  SwfView			m_SwfView;
	private  SpriteAnime		m_SpriteAnime;

	public VillageDevDisp2DComp() {
	}

	public void ContChangeScene() {
		SetFinish();
	}

	//--------------------------------------.
	//	スタートの画面
	//--------------------------------------.
	public void InitStart() {
		m_LayoutBase = new Layout();
		m_SpriteAnime = new SpriteAnime();
		InitFlashData();
	}

	private void InitFlashData() {
		m_LayoutBase.ReadXmlWithCache( "Layout/layout/ville/ville_logo_layout" );
		Render2DManager.eLayer	Layer = Render2DManager.eLayer.CENTER_B;
		m_LayoutBase.FontPrefab = SystemManager.Instance.FontPrefab;
		// Text and shadow fonts get adjacent depths, Layer + 1 and Layer + 0, and both are based
		// on the same layer the layout itself draws on.
		m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( Layer + 1 ) );
		m_LayoutBase.ShadowFontPrefab = SystemManager.Instance.ShadowFontPrefab;
		m_LayoutBase.ShadowFontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( Layer + 0 ) );
		m_LayoutBase.SetDrawLayer( Layer );

		m_SpriteAnime.SetAnime( 0, nsPION.pion_anm_data.AnmList, 419 );
		m_SpriteAnime.UseAnimeMatrix = true;
		m_SpriteAnime.SetDisp( true );

		// The cast gives null if the view is absent or is not a SwfView, and the next line would
		// then throw.
		m_SwfView = m_LayoutBase.FindViewFromId( "pion_logo" ) as SwfView;
		m_SwfView.SpAnime = m_SpriteAnime;
		m_SwfView.enabled = true;

		m_SpriteAnime.PlayOnceByLabel( 0, 1 );

		m_LayoutBase.SetDisp( true );
	}

	//------------------------------------------------------------.
	//	画面を閉じる
	//------------------------------------------------------------.
	public void 	SetFinish()
	{
		// Each release is guarded by a null check, so SetFinish can run more than once, or before
		// InitStart, without touching a null field.
		m_SwfView = null;

		if (m_SpriteAnime != null)
		{
			m_SpriteAnime.Delete();
			m_SpriteAnime = null;
		}

		if (m_LayoutBase != null)
		{
			m_LayoutBase.Destroy();
			m_LayoutBase = null;
		}

		// SWF連結用Prefabリソースを開放する
		FlashResourceManager.Instance.UnloadTexture(
				"2D/Image/pion_swf_pack" );
		ResourceManager.Instance.UnloadUnusedAssets();

		// NOTE: 重いので
		if ( !AppEnv.ChkAndroid() )
		{
			UnityTool.GC_Collect( GetType().FullName, false );
		}
	}

	public bool ContMain() {
		m_LayoutBase.UpdateAll();
		m_LayoutBase.Draw();

		return m_SpriteAnime.IsPlaying();
	}
}
