/// <summary>
/// 戦闘リザルト2Dユニットパネル
/// </summary>
public class BattleDisp2DResultUnitPanel
{
	/// <summary>
	/// Indexes m_SpAnime and m_ViewSwf. Entries below NUM1 are the two experience bars, which are
	/// driven by a progress fraction. Entries from NUM1 up are the level-up logos, which stay
	/// hidden until requested. NUM1 equals LVLUP_WEAPON, so a loop bounded by NUM1 reaches only the
	/// bars.
	/// </summary>
	private enum eViewSwf{
		EXP_WEAPON,			//経験値バー
		EXP_CHARA,			//経験値バー
		NUM1,
		LVLUP_WEAPON = NUM1,	//経験値カンストレベルアップロゴ
		LVLUP_CHARA,			//経験値カンストレベルアップロゴ
		NUM
	};
	/// <summary>
	/// Only one slot. It holds the absolute layout that receives the root of m_LayoutPicBase.
	/// </summary>
	private enum eAbLayout{
		UNIT_PIC,
		NUM
	};
	/// <summary>
	/// The order must match ResourceImageList. BOARD1 and BOARD2 are looked up in m_LayoutPicBase,
	/// and BOARD3 onward in m_LayoutBase; InitFlashData splits its two lookup loops at BOARD3.
	/// </summary>
	private enum eViewImage{
		BOARD1,		//ボード装飾
		BOARD2,		//ボード装飾右上
		BOARD3,		//ボード装飾下青
		BOARD4,		//ボード装飾下白
		WEP_ICON,	//属性アイコン
		NUM
	};
	/// <summary>
	/// Order must match ResourceTextList in InitFlashData.
	/// </summary>
	private enum eViewText{
		WEAPON_LV,	//武器Lv
		CHARA_LV,	//キャラLv
		NUM
	};

	/// <summary>
	/// Taken from SystemManager in the constructor and given to m_LayoutBase in InitFlashData.
	/// </summary>
	private FontObject.PrefabObject m_PrefabFont;

	private BattleDisp2DResult m_Result;
	private BattleDisp2DUnitPanel m_UnitPanel;
	/// <summary>
	/// Position 4 takes special paths. SetResultData takes the first friend entry and skips
	/// experience. SetWeaponExpAdd and SetCharaExpAdd return false for it.
	/// </summary>
	private int m_UnitPos = -1;
	/// <summary>
	/// -1 until SetUnitPanelLayoutData sets it. While it is negative, ContDispUpdate does nothing.
	/// </summary>
	private long m_WeaponId = -1;
	/// <summary>
	/// -1 until SetUnitPanelLayoutData sets it. A negative value makes InitFlashData stop after the
	/// base layout, and makes the Exp methods return false.
	/// </summary>
	private int m_WeaponNo = -1;
	/// <summary>
	/// Only a value above 0 loads the character image layout in InitFlashData.
	/// </summary>
	private int m_CharaNo = -1;

	/// <summary>
	/// Level reached after a gain, or -1 when there is none. It is reset in SetResultData and set
	/// in SetResultData and the Exp methods.
	/// </summary>
	private int m_WeaponLevelUpAfter = -1;
	private int m_CharaLevelUpAfter = -1;
	/// <summary>
	/// Both caps are set in SetUnitPanelLayoutData. The weapon cap comes from the owned weapon's
	/// LevelLimit and the character cap from character parameter 12. They compare against the
	/// integer part of the displayed level.
	/// </summary>
	private int m_WeaponLevelMax = -1;
	private int m_CharaLevelMax = -1;

	/// <summary>
	/// Only m_LayoutBase exists after construction. The other three are created in InitFlashData,
	/// and only when m_WeaponNo is not negative.
	/// </summary>
	private Layout m_LayoutBase; 
	private Layout m_LayoutPicBase;  
	private Layout m_LayoutSpirit;  
	private Layout m_LayoutChara;

	
	/// <summary>
	/// m_TexUVListManagerBase2 textures m_LayoutPicBase and supplies board rows 0 and 1.
	/// m_TexUVListBase1 and m_TexUVListBase2 are created in InitFlashData.
	/// </summary>
	private TexUVList m_TexUVListManagerBase2; 
	private TexUVList m_TexUVListBase1;
	private TexUVList m_TexUVListBase2;

	/// <summary>
	/// Each array is sized by its enum's NUM, so adding an enum member grows the array
	/// automatically.
	/// </summary>
	private SpriteAnime[] m_SpAnime = new SpriteAnime[(int)(eViewSwf.NUM)];
	private SwfView[] m_ViewSwf = new SwfView[(int)(eViewSwf.NUM)];
	private AbsoluteLayout[] m_AbLayout = new AbsoluteLayout[(int)(eAbLayout.NUM)];
	private ImageView[] m_ViewImage = new ImageView[(int)(eViewImage.NUM)];
	private TextView[] m_ViewText = new TextView[(int)(eViewText.NUM)];
	/// <summary>
	/// Rows follow BOARD1 to BOARD4. The column is weapon parameter 3, in the range 0 to 6.
	/// </summary>
	private UvData_And_Texture[,] m_TexUVDataBoard = new UvData_And_Texture[4, 7]; //BOARD4種類,武器属性7種類

	/// <summary>
	/// Draw layer shared by every layout of this panel. InitFlashData also uses its depth for the
	/// font.
	/// </summary>
	private Render2DManager.eLayer m_Layer;

	//経験値計算用パラメータ
	private float[][] m_WeaponLevelPer = new float[2][]{ new float[3], new float[3] };
	//カンストエフェクトトリガーフラグ
	private bool m_WeaponUpLogoReq = false;
	/// <summary>
	/// Each flag is set by its Exp method when the displayed level crosses an integer.
	/// ContDispUpdate consumes it once: it starts the logo and clears the flag.
	/// </summary>
	private bool m_CharaUpLogoReq = false;

    /// <summary>
    /// Only the base layout and the sprite animations are created here. Call SetUnitPanelLayoutData
    /// before InitFlashData, because InitFlashData branches on m_WeaponNo.
    /// </summary>
    public BattleDisp2DResultUnitPanel(BattleDisp2DResult parent, Render2DManager.eLayer layer, int unit_pos)
    {
        m_Result = parent;

        m_LayoutBase = new Layout();

		// One SpriteAnime per eViewSwf slot. InitFlashData binds each one to its SwfView.
		for(int i = 0; i < m_SpAnime.Length; i++){
			m_SpAnime[i] = new SpriteAnime();
		}


		m_Layer = layer;

        m_UnitPos = unit_pos;

		m_PrefabFont = SystemManager.Instance.FontPrefab;

	}
	//ベースレイアウト取得
	public Layout LayoutBase
	{
		get { return m_LayoutBase; }
	}

	//武器No取得
	public int WeaponNo
	{
		get { return m_WeaponNo; }
	}

	/* 破棄 */
    public void ContChangeScene()
    {
        if (m_LayoutBase != null)
        {
            m_LayoutBase.Destroy();
            m_LayoutBase.ClearList();
            m_LayoutBase = null;
        }
        if (m_LayoutPicBase != null)
        {
            m_LayoutPicBase.Destroy();
            m_LayoutPicBase.ClearList();
            m_LayoutPicBase = null;
        }
        if (m_LayoutSpirit != null)
        {
            m_LayoutSpirit.Destroy();
            m_LayoutSpirit.ClearList();
            m_LayoutSpirit = null;
        }
        if (m_LayoutChara != null)
        {
            m_LayoutChara.Destroy();
            m_LayoutChara.ClearList();
            m_LayoutChara = null;
        }

        m_TexUVListManagerBase2 = null;
        m_TexUVListBase1 = null;
        m_TexUVListBase2 = null;

        if (m_SpAnime != null)
        {
            for (int i = 0; i < m_SpAnime.Length; i++)
            {
                // Removes animations registered on the CENTER layer under the names anime0 to
                // anime3, built from the slot index. Removal runs before Delete.
                Render2DManager.Instance.RemoveAnime(Render2DManager.eLayer.CENTER, "anime" + i.ToString());
            }
            for (int i = 0; i < m_SpAnime.Length; i++)
            {
                m_SpAnime[i].Delete();
                m_SpAnime[i] = null;
            }
            m_SpAnime = null;
        }

        m_ViewSwf = null;
        m_AbLayout = null;
        m_ViewImage = null;
        m_ViewText = null;
        m_TexUVDataBoard = null;

		// Releases the result texture pack loaded under this path.
		ResourceManager.Instance.UnloadAsset("Layout/tex/result_pack");

    }

	/* 終了時の値 */
	public void SetFinish()
    {
	}
	/* 最初のデータ取得 */
    public void InitFlashData()
    {
        // Always builds the hidden base layout. With a weapon set, it also loads the picture,
        // spirit and character sub-layouts and resolves the views. It then starts the bars at zero
        // and picks the board and icon textures from weapon parameters 3 and 2.
        int i;
        int ii;
        short st;
        short ed;
        TextureChain texChain;
        ImageButton imgBtn;
        SpriteAnimeManager spMgr;
        TexUVList pTexUvlist;
        TexUVList pTexUvlist2;
        TexUVData pTex;

        // Each array lists view ids in enum order. C# rejects an initializer whose count differs
        // from the size given, so an enum change forces a matching edit here.
        string[] ResourceSwfList = new string[(int)(eViewSwf.NUM)] { "mst_exp", 
                                                                "chr_exp",
                                                                "logo_anm1",
                                                                "logo_anm2"};
        string[] ResourcePictureList = new string[(int)(eAbLayout.NUM)]{   "battle_panel_sub"
                                                      };
        string[] ResourceImageList = new string[(int)(eViewImage.NUM)]{   "btl_panel_sub_gold", 
                                                                        "btl_panel_futa_gold",
                                                                        "unit_meter_base_gold",
                                                                        "chr_meter_plate_gold",
                                                                        "wep_ico"														
                                                                    };
        string[] ResourceTextList = new string[(int)(eViewText.NUM)]{  "tx_wep_lv",
                                                                        "tx_sol_lv"
                                                                     };
        // Seven board variants per list, indexed by weapon parameter 3. Indices 2 to 4 name the
        // same resource.
        string[] BoardNameList = new string[7]{ "btl_panel_sub_brw",		//BOARD1
                                                "btl_panel_sub_silv",
                                                "btl_panel_sub_gold",
                                                "btl_panel_sub_gold",
                                                "btl_panel_sub_gold",
                                                "btl_panel_sub_pla",
                                                "btl_panel_sub_dia"
                                                };
        string[] BoardNameList2 = new string[7]{ "btl_panel_futa_brw",      //BOARD2
                                                "btl_panel_futa_silv",
                                                "btl_panel_futa_gold",
                                                "btl_panel_futa_gold",
                                                "btl_panel_futa_gold",
                                                "btl_panel_futa_pla",
                                                "btl_panel_futa_dia"
                                                }; 
        string[] BoardNameList3 = new string[7]{ "unit_meter_base_brw",      //BOARD3
                                                "unit_meter_base_silv",
                                                "unit_meter_base_gold",
                                                "unit_meter_base_gold",
                                                "unit_meter_base_gold",
                                                "unit_meter_base_pla",
                                                "unit_meter_base_dia"
                                                };     
        string[] BoardNameList4 = new string[7]{ "chr_meter_plate_brw",      //BOARD4
                                                "chr_meter_plate_silv",
                                                "chr_meter_plate_gold",
                                                "chr_meter_plate_gold",
                                                "chr_meter_plate_gold",
                                                "chr_meter_plate_pla",
                                                "chr_meter_plate_dia"
                                                };    
        // Indexed by weapon parameter 2 when the icon is set.
        string[] WeponIconName = new string[7]{ "ico_kind_s_axe",      //Weapon Icon
                                              "ico_kind_s_sword",
                                              "ico_kind_s_sheld",
                                              "ico_kind_s_bow",
                                              "ico_kind_s_axe",
                                              "ico_kind_s_sword2",
                                              "ico_kind_s_axe"
                                                };    
        //レイアウト初期化
        m_LayoutBase.FontPrefab = m_PrefabFont;
        // The font layer is set from the depth of this panel's draw layer.
        m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));
        m_TexUVListBase1 = new TexUVList();
        m_LayoutBase.ReadXmlWithCache("Layout/layout/result/result_sub_unit_panel_layout");

        m_LayoutBase.SettingTexture(m_Result.TexUVListManagerBase);
        m_LayoutBase.SetDrawLayer(m_Layer);
        // The base layout stays hidden until SetResultData shows it.
        m_LayoutBase.SetDisp(false);

        // With no weapon, the three sub-layouts stay null. SetResultData then returns at its null
        // check on m_LayoutPicBase.
        if(m_WeaponNo < 0){
            return;
        }
        //レイアウト初期化
        m_LayoutPicBase = new Layout();
        m_LayoutSpirit = new Layout();
        m_LayoutChara = new Layout();
        m_LayoutPicBase.ReadXmlWithCache("Layout/layout/battle/battle_sub_panel_sub_layout");

        //テクスチャ初期化
        texChain = m_Result.Disp2DMain.ViewData.m_BattlePack;
        m_TexUVListManagerBase2 = new TexUVList();
        // Both lists are built from the same uvlist file and the battle texture chain.
        m_TexUVListManagerBase2.InitTex("Layout/tex/battle_pack_uvlist", texChain);
        m_TexUVListBase2 = new TexUVList();
        m_TexUVListBase2.InitTex("Layout/tex/battle_pack_uvlist", texChain);
        m_LayoutPicBase.SettingTexture(m_TexUVListManagerBase2);
        m_LayoutPicBase.SetDrawLayer(m_Layer);
        m_LayoutPicBase.SetDisp(true);

        spMgr = new SpriteAnimeManager();
        // The picture layout's animations use the battle animation table and the battle swf
        // texture.
        spMgr.InitSwf(typeof(nsBATTLE.battle_anm_data.eBATTLE_ANM_DATA), nsBATTLE.battle_anm_data.AnmList, m_Result.Disp2DMain.BattleSwfTexture);
        m_LayoutPicBase.SettingSwf(spMgr);

        //UVデータを作成しておく
        for (i = 0; i < (m_TexUVDataBoard.Length / 4); ++i)
        {
            m_TexUVDataBoard[0, i] = m_TexUVListManagerBase2.GetUVDataAndTexture(BoardNameList[i]);
            m_TexUVDataBoard[1, i] = m_TexUVListManagerBase2.GetUVDataAndTexture(BoardNameList2[i]);
            m_TexUVDataBoard[2, i] = m_Result.TexUVListManagerBase.GetUVDataAndTexture(BoardNameList3[i]);
            m_TexUVDataBoard[3, i] = m_Result.TexUVListManagerBase.GetUVDataAndTexture(BoardNameList4[i]);
        }

        //パーツ初期化
        for (i = 0; i < (int)(eViewSwf.NUM); ++i)
        {
            if (ResourceSwfList[i] != null)
            {
                m_ViewSwf[i] = m_LayoutBase.FindViewFromId(ResourceSwfList[i]) as SwfView;
            }
        }
        for (i = 0; i < (int)(eAbLayout.NUM); ++i)
        {
            m_AbLayout[i] = m_LayoutBase.FindViewFromId(ResourcePictureList[i]) as AbsoluteLayout;
        }
        // ii runs 0 to 1 (BOARD1 and BOARD2) on the picture layout. The next loop continues ii
        // from 2 up to NUM on the base layout. The i increments have no effect, because i is
        // reassigned afterwards.
        for (ii = 0; ii < (int)(eViewImage.BOARD3); ++ii, ++i)
        {
            m_ViewImage[ii] = m_LayoutPicBase.FindViewFromId(ResourceImageList[ii]) as ImageView;
        }
        for (; ii < (int)(eViewImage.NUM); ++ii, ++i)
        {
            m_ViewImage[ii] = m_LayoutBase.FindViewFromId(ResourceImageList[ii]) as ImageView;
        }

        for (i = 0; i < (int)(eViewText.NUM); ++i)
        {
            m_ViewText[i] = m_LayoutBase.FindViewFromId(ResourceTextList[i]) as TextView;
        }
        //SwfView初期化
        int[] anmIdArray = new int[(int)(eViewSwf.NUM)] { 
				5,
				5,
				12,
				13
        };

        // Bars only. Playing labels 0 to 1 at fraction 0.0 shows an empty bar until SetResultData
        // and ContDispUpdate supply progress.
        for (i = 0; i < (int)(eViewSwf.NUM1); ++i)
        {
            m_SpAnime[i].SetAnime(anmIdArray[i], nsRSLT.rslt_anm_data.AnmList, 421);
            m_SpAnime[i].IsDisp = true;
            st = 0; ed = 1;
            m_SpAnime[i].PlayPerFrameFromLabel(st, ed, 0.0f);
            m_ViewSwf[i].SpAnime = m_SpAnime[i];
        }

        // The logos get their animation but stay hidden. ContDispUpdate shows them.
        for (; i < (int)(eViewSwf.NUM); ++i)
        {
            m_SpAnime[i].SetAnime(anmIdArray[i], nsRSLT.rslt_anm_data.AnmList, 421);
            m_SpAnime[i].IsDisp = false;
            m_ViewSwf[i].SpAnime = m_SpAnime[i];
        }

        //武器パネル追加
        (m_LayoutBase.FindViewFromId(ResourcePictureList[0]) as AbsoluteLayout).AddView(m_LayoutPicBase.Root);

        //フラグ初期化
        m_WeaponUpLogoReq = false;
        m_CharaUpLogoReq = false;

        //武器属性アイコン
        i = ParamCommon.GetWeapon(m_WeaponNo).GetParam(2);
        // Weapon parameter 2 must lie in 0 to 6, or WeponIconName goes out of range.
        m_ViewImage[(int)(eViewImage.WEP_ICON)].SetTexture(m_Result.TexUVListManagerBase.GetUVDataAndTexture(WeponIconName[i]), false);

        // Texts show "Lv." with no number until SetResultData writes the levels.
        m_ViewText[(int)(eViewText.WEAPON_LV)].Text = "Lv.";
        m_ViewText[(int)(eViewText.WEAPON_LV)].enabled = true;
        m_ViewText[(int)(eViewText.CHARA_LV)].Text = "Lv.";
        m_ViewText[(int)(eViewText.CHARA_LV)].enabled = true;

        //アイギス
        i = ParamCommon.GetWeapon(m_WeaponNo).GetParam(5);
        // A positive weapon parameter 5 is used as the spirit number. The spirit layout uses the
        // texture chain stored for this unit position.
        if (i > 0)
        {
            m_LayoutSpirit.ReadXmlWithCache("Layout/layout/battle/battle_sub_panel_aigis_layout");
            texChain = m_Result.Disp2DMain.SpiritTextureList[m_UnitPos];
            pTexUvlist = new TexUVList();
            pTexUvlist.InitTex("Layout/tex/btl_ico_aigis_pack_uvlist", texChain);
            pTex = pTexUvlist.GetTexUVData("btl_ico_aigis001");
            // Default UV rectangle, kept when spirit data or the texture is missing. Otherwise,
            // spirit parameters 5 and 6 become u and v, and 7 and 8 become width and height, each
            // divided by the texture size. For example, x 128 on a 512-wide texture gives u 0.25.
            // The size checks avoid division by zero.
            pTex.u = 0.0f;
            pTex.v = 0.0f;
            pTex.width = 0.561f;
            pTex.height = 0.35118598f;
            if ((ParamCommon.GetSpirit(i) != null ) && (texChain != null))
            {
                if (texChain.width > 0)
                {
                    pTex.u = (float)ParamCommon.GetSpirit(i).GetParam(5) / (float)texChain.width;
                    pTex.width = (float)ParamCommon.GetSpirit(i).GetParam(7) / (float)texChain.width;
                }
                if (texChain.height > 0)
                {
                    pTex.v = (float)ParamCommon.GetSpirit(i).GetParam(6) / (float)texChain.height;
                    pTex.height = (float)ParamCommon.GetSpirit(i).GetParam(8) / (float)texChain.height;
                }

            }
            m_LayoutSpirit.SettingTexture(pTexUvlist);
            m_LayoutSpirit.SetDisp(true);
            m_LayoutSpirit.SetDrawLayer(m_Layer);
            (m_LayoutPicBase.FindViewFromId("battle_sub_panel_aigis") as AbsoluteLayout).AddView(m_LayoutSpirit.Root);
        }
        else
        {
            // Without a spirit, the layout is not loaded and is only hidden.
            m_LayoutSpirit.SetDisp(false);
        }

        //キャラクター画像
        if (m_CharaNo > 0)
        {
            // Searches the loaded character list for m_CharaNo. If nothing matches, texChain stays
            // null and is still passed to InitTex.
            texChain = null;
            for (i = 0; i < m_Result.Disp2DMain.BattleMain.Load.TexCharaList.Length; ++i)
            {
                if ((int)(m_CharaNo) == m_Result.Disp2DMain.BattleMain.Load.TexCharaList[i])
                {
                    texChain = m_Result.Disp2DMain.BattleMain.Load.TexChara2D[i];
                    break;
                }
            }
            m_LayoutChara.ReadXmlWithCache("Layout/layout/battle/battle_sub_panel_chr_layout");
            pTexUvlist2 = new TexUVList();
            pTexUvlist2.InitTex("Layout/tex/btl_ico_chr_pack_uvlist", texChain);
            m_LayoutChara.SettingTexture(pTexUvlist2);
            m_LayoutChara.SetDrawLayer(m_Layer);
            m_LayoutChara.SetDisp(true);
            (m_LayoutPicBase.FindViewFromId("battle_sub_panel_chr") as AbsoluteLayout).AddView(m_LayoutChara.Root);
        }
        else
        {
            m_LayoutChara.SetDisp(false);
        }

        //武器属性でボードを切り替え
        i = ParamCommon.GetWeapon(m_WeaponNo).GetParam(3);
        // All four boards switch to the column chosen by weapon parameter 3, which must be 0 to 6.
        m_ViewImage[(int)(eViewImage.BOARD1)].SetTexture(m_TexUVDataBoard[0, i], false);
        m_ViewImage[(int)(eViewImage.BOARD2)].SetTexture(m_TexUVDataBoard[1, i], false);
        m_ViewImage[(int)(eViewImage.BOARD3)].SetTexture(m_TexUVDataBoard[2, i], false);
        m_ViewImage[(int)(eViewImage.BOARD4)].SetTexture(m_TexUVDataBoard[3, i], false);

        // Applies the first gray-out color to every child of the base layout.
        m_LayoutBase.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);

        imgBtn = m_LayoutPicBase.FindViewFromId("btn_panel_base") as ImageButton;
        // Turns off the touch animation on the panel button.
        imgBtn.TouchAnimeForbid = true;
    }

    public void SetResultData()
    {
        // Shows the panel and writes both level texts. For ordinary battles it also adds the
        // earned experience to the owned weapon and character, filling m_WeaponLevelPer. It
        // returns early if InitFlashData stopped early, or if no weapon entry matches.
        long userCharaId;
        int i, ii;
        int userWeapId = -1;
        int weaponLv = 0;
        int charaLv = 0;

        if (m_LayoutPicBase == null)
        {
            return;
        }
        m_LayoutBase.SetDisp(true);

        //チュートリアルの場合は1/1
        if (ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL2)
        {
            // Tutorial values are fixed: every slot is 1.0 and both levels are 1. The method then
            // returns before any experience step.
            m_WeaponLevelPer[0][0] = 1.0f;
            m_WeaponLevelPer[0][1] = 1.0f;
            m_WeaponLevelPer[0][2] = 1.0f;
            m_WeaponLevelPer[1][0] = 1.0f;
            m_WeaponLevelPer[1][1] = 1.0f;
            m_WeaponLevelPer[1][2] = 1.0f;
            weaponLv = 1;
            charaLv = 1;
        }
        else
        {
            //ソート済みの武器リストから自分と一致するデータを取得
            if ((m_Result.Disp2DMain.BattleMain.WeaponData != null) && (m_Result.Disp2DMain.BattleMain.WeaponData[0] != null))
            {
                // Scans the sorted list at index 0. Position 4 takes the first friend entry. Every
                // other position takes the entry whose weapon id matches m_WeaponId.
                for (i = 0; i < m_Result.Disp2DMain.BattleMain.WeaponData[0].Length; ++i)
                {
                    //自軍のユニットリザルトは隊長が一番上にくるので隊長固定
                    if (m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_FriendFg)
                    {
                        if (m_UnitPos == 4)
                        {
                            userWeapId = m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_UnitPos;
                            weaponLv = m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_WeaponLv;
                            charaLv = m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_CharaLv;
                            break;
                        }
                    }
                    if (m_WeaponId == m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_WeaponId)
                    {
                        userWeapId = m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_UnitPos;
                        weaponLv = m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_WeaponLv;
                        charaLv = m_Result.Disp2DMain.BattleMain.WeaponData[0][i].m_CharaLv;
                        break;
                    }
                }
            }
            // No match leaves the texts at "Lv." and m_WeaponLevelPer unchanged.
            if (userWeapId < 0)
            {
                return;
            }
        }
        m_ViewText[(int)(eViewText.WEAPON_LV)].Text = "Lv." + weaponLv.ToString();
        m_ViewText[(int)(eViewText.CHARA_LV)].Text = "Lv." + charaLv.ToString();
        //デバックパネルの場合はここで終了
        if (m_UnitPos == 4)
        {
            // Position 4 stops after the level texts, so no experience is added or animated.
            return;
        }
        //チュートリアルの場合は経験値計算を行わない
        if (ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL2)
        {
            return;
        }

        //レベルアップ計算を初期化
        m_WeaponLevelUpAfter = -1;
        // Both results are cleared before the gains are applied, so -1 means no level-up this
        // battle.
        m_CharaLevelUpAfter = -1;

        // ORG_PLAY and PARAM_TEST skip the experience step. Their progress arrays keep their
        // earlier values.
        if ((ComBattle.BattleType != ComBattle.eBattleType.ORG_PLAY) && 
			(ComBattle.BattleType != ComBattle.eBattleType.PARAM_TEST))
        {

            //追加経験値を取得
            ii = 0;
            // Each row holds an id in column 0 and an amount in column 1, and Length / 2 gives the
            // row count. The gain stays 0 when the id is absent.
            if (m_Result.Disp2DMain.BattleMain.GetExpWeapon != null)
            {
                for (i = 0; i < (m_Result.Disp2DMain.BattleMain.GetExpWeapon.Length / 2); ++i)
                {
                    if (m_Result.Disp2DMain.BattleMain.GetExpWeapon[i, 0] == m_WeaponId)
                    {
                        ii = (int)(m_Result.Disp2DMain.BattleMain.GetExpWeapon[i, 1]);
                        break;
                    }
                }
            }
            //武器経験値加算
            ComUser.GetWeaponIdToOwnerWeapon(m_WeaponId).AddExp(ii, m_WeaponLevelPer[0], false);

            // After AddExp, slot 0 is read as the start value and slot 1 as the target. Slot 2,
            // the animated display value, starts at slot 0. For example, 5.8 to 7.2 gives int 7 >
            // 5, so m_WeaponLevelUpAfter becomes 7.
            m_WeaponLevelPer[0][2] = m_WeaponLevelPer[0][0];
            if ((int)(m_WeaponLevelPer[0][1]) > (int)(m_WeaponLevelPer[0][0]))
            {
                m_WeaponLevelUpAfter = (int)(m_WeaponLevelPer[0][1]);
            }
            //キャラのユーザーIDは武器から取得
            ii = 0;
            userCharaId = -1;
            // The character's user id is the EquipCharaId of the owned weapon.
            userCharaId = ComUser.GetWeaponIdToOwnerWeapon(m_WeaponId).EquipCharaId;
            if (m_Result.Disp2DMain.BattleMain.GetExpChara != null)
            {
                for (i = 0; i < (m_Result.Disp2DMain.BattleMain.GetExpChara.Length / 2); ++i)
                {
                    if (m_Result.Disp2DMain.BattleMain.GetExpChara[i, 0] == userCharaId)
                    {
                        ii = (int)(m_Result.Disp2DMain.BattleMain.GetExpChara[i, 1]);
                        break;
                    }

                }
            }
            //キャラ経験値加算
            ComUser.GetCharaIdToOwnerChara(userCharaId).AddExp(ii, m_WeaponLevelPer[1], true);

            // Same start, target and display handling as the weapon, applied to the character
            // slots.
            m_WeaponLevelPer[1][2] = m_WeaponLevelPer[1][0];
            if ((int)(m_WeaponLevelPer[1][1]) > (int)(m_WeaponLevelPer[1][0]))
            {
                m_CharaLevelUpAfter = (int)(m_WeaponLevelPer[1][1]);
            }


        }
		// Logos are hidden until an Exp method raises its request flag.
		m_SpAnime[(int)(eViewSwf.LVLUP_WEAPON)].IsDisp = false;
		m_SpAnime[(int)(eViewSwf.LVLUP_CHARA)].IsDisp = false;
    }
    //更新
    public void ContDispUpdate()
    {
        // Runs every frame. The integer part of each display value is the level and the fraction
        // is the bar fill.
        if (m_WeaponId < 0)
        {
            return;
        }

        short st = 0; short ed = 1;
        float per = 0.0f;
        // For example, a display value of 12.4 plays the weapon bar at 0.4.
        per = (float)(m_WeaponLevelPer[0][2] - (int)(m_WeaponLevelPer[0][2]));
        m_SpAnime[(int)(eViewSwf.EXP_WEAPON)].PlayPerFrameFromLabel(st, ed, per);
        per = (float)(m_WeaponLevelPer[1][2] - (int)(m_WeaponLevelPer[1][2]));
        // At the character level cap the bar is drawn full. The weapon bar has no such override.
        if((int)(m_WeaponLevelPer[1][2]) >= m_CharaLevelMax)
        {
            //キャラ
            per = 1.0f;
        }
        m_SpAnime[(int)(eViewSwf.EXP_CHARA)].PlayPerFrameFromLabel(st, ed, per);

        // Starts the logo once, then clears the request. The parent's UnitLevelUpSeFg lets only
        // the first panel to level up play the sound effect.
        if (m_WeaponUpLogoReq)
        {
            m_SpAnime[(int)(eViewSwf.LVLUP_WEAPON)].PlayNormalOnce();
            m_SpAnime[(int)(eViewSwf.LVLUP_WEAPON)].IsDisp = true;
            m_WeaponUpLogoReq = false;
            if (!m_Result.UnitLevelUpSeFg)
            {
                ComSound.PlaySe(ComSound.eSeList.REAL_PNT_DOWN);
                m_Result.UnitLevelUpSeFg = true;
            }
        }
        else if (m_SpAnime[(int)(eViewSwf.LVLUP_WEAPON)].IsDisp == true)
        {
            // After the one-shot ends, the logo loops on labels 2 to 3.
            if (m_SpAnime[(int)(eViewSwf.LVLUP_WEAPON)].IsEnd() == true)
            {
                st = 2;
                ed = 3;
                m_SpAnime[(int)(eViewSwf.LVLUP_WEAPON)].PlayLoopByLabel(st, ed);
            }
        }
        if (m_CharaUpLogoReq)
        {
            m_SpAnime[(int)(eViewSwf.LVLUP_CHARA)].PlayNormalOnce();
            m_SpAnime[(int)(eViewSwf.LVLUP_CHARA)].IsDisp = true;
            m_CharaUpLogoReq = false;
            if (!m_Result.UnitLevelUpSeFg)
            {
                ComSound.PlaySe(ComSound.eSeList.REAL_PNT_DOWN);
                m_Result.UnitLevelUpSeFg = true;
            }
        }
        else if (m_SpAnime[(int)(eViewSwf.LVLUP_CHARA)].IsDisp == true)
        {
            if (m_SpAnime[(int)(eViewSwf.LVLUP_CHARA)].IsEnd() == true)
            {
                st = 2;
                ed = 3;
                m_SpAnime[(int)(eViewSwf.LVLUP_CHARA)].PlayLoopByLabel(st, ed);
            }
        }
    }

    /* レイアウトの外部データを初期化 */
    public void SetUnitPanelLayoutData(BattleDisp2DUnitPanel panel, int weapon_no, int chara_no, long weapon_id)
    {
        // Must run before InitFlashData. The two caps are looked up here from the owned weapon and
        // the character data.
        m_UnitPanel = panel;
        m_WeaponNo = weapon_no;
        m_CharaNo = chara_no;
        m_WeaponId = weapon_id;
        m_WeaponLevelMax = ComUser.GetWeaponIdToOwnerWeapon(weapon_id).LevelLimit;
        m_CharaLevelMax = ParamCommon.GetCharaFromDataNo(m_CharaNo).GetParam(12);

    }

	//武器経験値の増加を反映
	public bool SetWeaponExpAdd(float add)
	{
		// Advances the displayed weapon value by add and returns true while progress remains. For
		// example, display 5.9, target 6.3, add 0.2 gives 6.1; the level goes from 5 to 6, so the
		// logo is requested. The next call clamps to 6.3, and the call after that returns false.
		int lv;
		if(m_WeaponNo < 0){
			return false;
		}
		//デバックパネルスルー
		if(m_UnitPos == 4){
			return false;
		}

		// The text is refreshed before the checks, so the false returns still show the current
		// level.
		m_ViewText[(int)(eViewText.WEAPON_LV)].Text = "Lv." + ((int)m_WeaponLevelPer[0][2]).ToString();
		if((int)(m_WeaponLevelPer[0][2]) >= m_WeaponLevelMax){
			return false;
		}
		if(m_WeaponLevelPer[0][2] >= m_WeaponLevelPer[0][1]){
			return false;
		}
		lv = (int)(m_WeaponLevelPer[0][2]);
		m_WeaponLevelPer[0][2] += add;
		//加算後の値が上限を超えた場合は上限で止める
		if (m_WeaponLevelPer[0][2] >= m_WeaponLevelPer[0][1])
		{
			m_WeaponLevelPer[0][2] = m_WeaponLevelPer[0][1];
		}

		m_ViewText[(int)(eViewText.WEAPON_LV)].Text = "Lv." + ((int)m_WeaponLevelPer[0][2]).ToString();
		if ((int)(m_WeaponLevelPer[0][2]) > lv)
		{
			//レベルアップ
			m_WeaponLevelUpAfter = (int)(m_WeaponLevelPer[0][2]);
			m_WeaponUpLogoReq = true;
			// Raises the owned weapon's Level by one for each call that crosses an integer.
			ComUser.GetWeaponIdToOwnerWeapon(m_WeaponId).Level++;
		}
		return true;
	}
	//キャラクター経験値の増加を反映
	public bool SetCharaExpAdd(float add)
	{
		// Mirrors SetWeaponExpAdd on the character slots, checking against m_CharaLevelMax. It
		// changes no owned-character level.
		int lv;
		if (m_WeaponNo < 0)
		{
			return false;
		}
		//デバックパネルスルー
		if (m_UnitPos == 4)
		{
			return false;
		}

		m_ViewText[(int)(eViewText.CHARA_LV)].Text = "Lv." + ((int)m_WeaponLevelPer[1][2]).ToString();
		if ((int)(m_WeaponLevelPer[1][2]) >= m_CharaLevelMax)
		{
			return false;
		}
		if (m_WeaponLevelPer[1][2] >= m_WeaponLevelPer[1][1])
		{
			return false;
		}
		lv = (int)(m_WeaponLevelPer[1][2]);
		m_WeaponLevelPer[1][2] += add;
		//加算後の値が上限を超えた場合は上限で止める
		if (m_WeaponLevelPer[1][2] >= m_WeaponLevelPer[1][1])
		{
			m_WeaponLevelPer[1][2] = m_WeaponLevelPer[1][1];
		}

		m_ViewText[(int)(eViewText.CHARA_LV)].Text = "Lv." + ((int)m_WeaponLevelPer[1][2]).ToString();
		if ((int)(m_WeaponLevelPer[1][2]) > lv)
		{
			//レベルアップ
			m_CharaLevelUpAfter = (int)(m_WeaponLevelPer[1][2]);
			m_CharaUpLogoReq = true;
		}
		return true;
	}

}
