/*
 * Shows the maker logo as one layout on the bottom 2D layer. The constructor makes an empty
 * layout, ContInitStart loads its XML and texture, ContMain updates and draws it each frame, and
 * ContChangeScene destroys it and unloads the texture.
 */
using UnityEngine;

public class TitleDisp2DLogo {
	//---------------------------------------------
	//フィールド
	private TitleMain		m_Parent			= null;

	private Layout			m_LayoutLogoBase	= null;


	public TitleDisp2DLogo(TitleMain parent) {
		m_Parent		= parent;

		m_LayoutLogoBase = new Layout();
	}

	// シーン終了時に呼ばれるコールバック関数.
	public void ContChangeScene() {
		m_LayoutLogoBase.Destroy();
		m_LayoutLogoBase.ClearList();
		m_LayoutLogoBase = null;
		
		ResourceManager.Instance.UnloadAsset("Layout/tex/maker_logo_pack");
		ResourceManager.Instance.UnloadUnusedAssets();
	}

	//-----------------------------------------
	public void ContInitStart() {
		InitFlashData();
	}

	//-----------------------------------------

	private void InitFlashData() {
		TextureChain	TexMainChain;
		
		TexUVList TexuvList = new TexUVList();

		m_LayoutLogoBase.ReadXmlWithCache("Layout/layout/maker_logo/maker_logo_layout");

		// This texture pack is the one ContChangeScene unloads by the same path.
		TexMainChain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/maker_logo_pack"));
		TexuvList.InitTex("Layout/tex/maker_logo_pack_uvlist", TexMainChain);

		m_LayoutLogoBase.SettingTexture(TexuvList);
		m_LayoutLogoBase.SetDisp(true);
		m_LayoutLogoBase.SetDrawLayer(Render2DManager.eLayer.BOTTOM);

	}

	public void ContMain() {

		m_LayoutLogoBase.UpdateAll();
		m_LayoutLogoBase.Draw();
	}
}
