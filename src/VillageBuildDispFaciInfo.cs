/*
 * Shows a village facility information window: a 2D layout with the facility icon, name,
 * description, footprint size, up to four parameter rows with star gauges and, in development
 * mode, a gold cost and any unmet prerequisite. The window class owns a screen, a header with a
 * small close button and a texture loader; it is started through one of two InitStart overloads,
 * driven each frame by ContMain, and torn down by SetFinish or ContChangeScene. The overload
 * taking facility data defers building until the loader reports its textures ready, then builds
 * the layout, fills it through SetParam and may play the open animation. Closing plays an
 * animation first and raises IsClose only once it ends. The static VillageFaciDispParam turns a
 * building kind and level into typed parameter values and their message texts, and for the magic
 * facility compares skill table rows between neighbouring levels through static fields its helpers
 * share.
 */
using System.Collections.Generic;
using UnityEngine;
using nsComDisp2DScreen;

public class VillageBuildDispFaciInfo {

    //レイアウト情報のパス
    private const string PATH_LAYOUT = "Layout/layout/";
    //テクスチャのパス
    private const string PATH_TEX = "Layout/tex/";

    //土地レイアウト時のtex
    string[] m_SizeImageName = new string[]{
		"parts_win_size_1",   //    1
		"parts_win_size_2",   //    2
		"parts_win_size_3",   //    3
		"parts_win_size_4",   //    4
		"parts_win_size_5"   //    5
	};

    //ユニットNo
    private const string UNIT_BASE = "-1";      //基盤用
    /// <summary>
    /// Key of the unit that hosts the base window and plays the open and close animations; the base
    /// window unit is attached under it in InitFlashData.
    /// </summary>
    private const string ANIM_BASE = "UNIT_ANIM_BASE";  //演出用

    //演出ユニット
    private const string ANIM_OPEN = "UNIT_ANIM_OPEN";   //開く演出用
    private const string ANIM_CLOSE = "UNIT_ANIM_CLOSE";  //閉じる演出用

    /// <summary>
    /// Chooses which content SetParam fills; the integer value also selects the size-title image, 0
    /// for the first entry and 1 for the second.
    /// </summary>
    public enum eMode {
        FACILITIES  = 0,    //施設パラメータ
		DEVELOP     = 1,    //開拓レベル
    };

    Disp2DScreen2                   m_Screen        = null;
    /// <summary>
    /// Either the caller's touch manager or one created here; m_UseSelfTouch records which, so that
    /// ContMain clears and updates only a manager this object owns.
    /// </summary>
    Layout2TouchManager             m_TouchManager  = null;
    /// <summary>
    /// Source of the facility icon textures used by SetParam; supplied by the first InitStart
    /// overload or built in ContMain for the deferred one.
    /// </summary>
    TexUVList                       m_TexUVManager  = null;

    Render2DManager.eLayer          m_Layer         = Render2DManager.eLayer.BOTTOM;
    VillageDisp2DCommonHeader       m_Header        = null;

    bool                            m_UseSelfTouch  = false;
    /// <summary>
    /// Becomes true only after a close animation has finished in ContMain; both InitStart overloads
    /// reset it.
    /// </summary>
    bool                            m_Close         = false;
    /// <summary>
    /// Set while the close animation is playing, so ContMain knows to hide the window when it ends.
    /// </summary>
    bool                            m_CloseAnime    = false;

    VillageBuildDispFaciInfo.eMode  m_Mode          = eMode.FACILITIES;

    VillageTextureAssetLoader       m_TALoader      = null;

    VillageBuildDispFaciData        m_FaciData      = null;
    /// <summary>
    /// Pending build request from the data overload of InitStart; while set, ContMain only polls
    /// the loader and returns.
    /// </summary>
    bool                            m_DispReq       = false;
    /// <summary>
    /// Whether the deferred build should open the window once textures are ready.
    /// </summary>
    bool m_InitDisp;

    //-----------------------------------------------------

    public VillageBuildDispFaciInfo(Layout2TouchManager touch_mgr = null, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM)   {
        m_TouchManager = touch_mgr;

        m_UseSelfTouch = false;
        
        // Without a shared manager the window owns one, enables it and later clears and updates it
        // in ContMain itself.
        if (touch_mgr == null) {
            m_TouchManager = new Layout2TouchManager();
            m_TouchManager.Enable = true;

            m_UseSelfTouch = true;
        }

        m_Layer         = layer;
        m_Screen        = new Disp2DScreen2( m_TouchManager );
        m_Header        = new VillageDisp2DCommonHeader( m_TouchManager );
        // The loader is keyed by this object's ToString text; the texture and UV list pairs queued
        // here are what the deferred build waits for.
        m_TALoader      = new VillageTextureAssetLoader( ToString() );

        m_TALoader.AddLoadLayoutTexture("common_const_ico_pack" );
        m_TALoader.AddLoadLayoutUvList("common_const_ico_pack_uvlist" );

        m_TALoader.AddLoadLayoutTexture( "win_mura02_pack" );
        m_TALoader.AddLoadLayoutUvList( "win_mura02_pack_uvlist" );
    }

    //-----------------------------------------------------

    //フラグ参照

    //閉じたかどうか
    public bool IsClose {
        get{ return m_Close; }
    }

    //出ているかどうか
    public bool IsDisp {
        // Asks the screen directly, so it is true from the start of the open animation until
        // SetDisp(false) after the close animation.
        get { return m_Screen.IsDisp(); }
    }

    //-----------------------------------------------------

    //シーン遷移時の破棄
    public void ContChangeScene()   {
        m_Header.ContChangeScene();
        m_Header = null;

        m_Screen.Release();
        m_Screen = null;
        
        // The touch manager reference is only dropped here, whether it was owned or shared.
        m_TouchManager = null;

        //共有のものはマネージャで破棄処理
        m_TALoader.EndReference();
        // References are ended before unloading, the same order SetFinish uses.
        m_TALoader.Unload();
        m_TALoader = null;
    }

    //土地情報設定
    public void InitStart( eMode mode, bool disp, TexUVList tex_mgr ) 
    { 
        m_Mode          = mode;
        m_TexUVManager  = tex_mgr;
        // This overload builds the layout at once with the given texture list and does not call
        // SetParam, unlike the other overload, which waits for the loader in ContMain.
        m_Close         = false;

        //初期化
        InitFlashData( disp );
    }

    //開始設定
    public void InitStart( eMode mode, bool disp, VillageBuildDispFaciData faci_data) {
        m_Mode      = mode;
        m_InitDisp  = disp;
        m_FaciData  = faci_data;
        // Nothing is built here; the layout and contents are created in ContMain once the loader
        // finishes, so SetParam does not run before the icon textures exist.
        m_Close     = false;

        // エラー防止。
        m_DispReq = true;
    }

    //初期化
    private void InitFlashData( bool disp ) {

        //ウィンドウ
        UnitLayoutPath leayout_info = new UnitLayoutPath(
            PATH_LAYOUT + "win_mura/win_mura_info_layout", new TexUVPath[]{
            new TexUVPath("win_mura02_pack", "win_mura02_pack_uvlist"),
            new TexUVPath("common_const_ico_pack", "common_const_ico_pack_uvlist"),
            new TexUVPath(PATH_TEX + "common_unit_pack", PATH_TEX + "common_unit_pack_uvlist")
        });


        // Same textures as the info layout, but this off layout becomes the animation host unit.
        UnitLayoutPath leayout_inout = new UnitLayoutPath(
            PATH_LAYOUT + "win_mura/win_mura_off_layout", new TexUVPath[]{
            new TexUVPath("win_mura02_pack", "win_mura02_pack_uvlist"),
            new TexUVPath("common_const_ico_pack", "common_const_ico_pack_uvlist"),
            new TexUVPath(PATH_TEX + "common_unit_pack", PATH_TEX + "common_unit_pack_uvlist")
        });

        //演出ユニット
        UnitLayoutPath leayout_in_close = new UnitLayoutPath(
                    PATH_LAYOUT + "win_mura/win_mura_off_layout"
        );

        // The on and off layouts are loaded without texture lists; they serve as the open and
        // close animations that Switch plays on the host unit.
        UnitLayoutPath leayout_in_open = new UnitLayoutPath(
                    PATH_LAYOUT + "win_mura/win_mura_on_layout"
        );

        // Texture count passed to every CreateUnit call in this method.
        uint tex_num =  5;

        //=========================================================================


        //土地ウィンドウ
        UnitLayout2 unit = m_Screen.CreateUnit(UNIT_BASE, new UnitLayoutResource(leayout_info), tex_num, m_Layer);
        unit.SetRootDisp(true);    //ルート
        unit.SetTouchCheck( true );      //タッチ判定はとる

        // Facility icon view; SetParam replaces its texture with one looked up in m_TexUVManager.
        unit.AddRefView("IMG_FACI", new string[]{ "dummy_win_alart_const" }, UnitLayout2.eDISP.NONE );

        unit.AddTextCtrl("TXT_NAME", new string[]{ "tx_const_name" } );
        unit.AddTextCtrl("TXT_DETAIL", new string[]{ "tx_const_detail" } );
        // Starts empty; only SetParamDevelop writes a red prerequisite message here.
        unit.AddTextCtrl("TXT_NO_DEV", new string[]{ "tx_need_const" }, string.Empty );

        // Size panel; SetParamFacilities is the only code here that changes it, hiding it.
        unit.AddRefView("WIN_SIZE", new string[]{ "win_size" }, UnitLayout2.eDISP.NONE );

        unit.AddImageCtrl("IMG_SIZE_TITLE", new string[]{ "win_size", "parts_win_hd_size" }, new string[] { "parts_win_hd_size", "parts_win_hd_size_pion" }, 0);
        // Width and height share the five size images, so index n shows size n+1; sizes outside 1
        // to 5 have no image.
        unit.AddImageCtrl("IMG_W", new string[] { "win_size", "parts_win_size_w" }, m_SizeImageName, 0);
        unit.AddImageCtrl("IMG_H", new string[] { "win_size", "parts_win_size_t" }, m_SizeImageName, 0);

        //パラメータ設定
        for (int i = 0; i < (int)VillageFaciDispParam.PARAM_MAX; i++) {
            //パラメータ背景開始
            string base_name = "win_const_stats_" + (i + 1).ToString();

            // Control names are suffixed with the row index 0 to 3, matching the layout groups
            // win_const_stats_1 to win_const_stats_4.
            unit.AddTextCtrl("TXT_TITLE_" + i, new string[]{ base_name, "tx_const_stats_hd" });
            unit.AddTextCtrl("TXT_PARAM_" + i, new string[]{ base_name, "tx_const_stats" });

            //増減は出さない
            unit.SetViewDisp(new string[]{ base_name, "tx_const_stats_arrow" }, false);
            unit.SetViewDisp(new string[]{ base_name, "tx_const_stats_up" }, false);

            //MIN値が違うので注意
            for (int j = 0; j < 5; j++) {
                string star_base = "parts_win_star_" + (j + 1).ToString();
                string star_up_base = "parts_win_star_up_" + (j + 1).ToString();

                // Star keys are plain concatenations of row and star index, so row 0 star 3 is
                // IMG_STAR_03; SetParamFacilities lights key 4 first, so stars fill from
                // parts_win_star_5 downward.
                unit.AddRefView("IMG_STAR_" + i + j, new string[]{ base_name, star_base }, UnitLayout2.eDISP.INVISIBLE );
                unit.SetViewDisp(new string[]{ base_name, star_up_base }, false);
            }

            //アイテム画像（開拓設定）
            unit.AddRefView("IMG_ITEM_" + i, new string[]{ base_name, "icon_common_unit" }, UnitLayout2.eDISP.INVISIBLE);
        }

        //開発コスト（開拓設定）
        unit.AddRefView("VIEW_DEV_COST", new string[]{ "win_cost_gold" }, UnitLayout2.eDISP.INVISIBLE);
        unit.AddTextCtrl("TXT_DEV_COST_TITLE", new string[]{ "win_cost_gold", "tx_win_mura_gold_hd" } );
        unit.AddTextCtrl("TXT_DEV_COST", new string[]{ "win_cost_gold", "tx_win_mura_gold" } );
        unit.AddRefView("IMG_DEV_GOLD", new string[]{ "win_cost_gold", "icon_common_unit_gold" }, UnitLayout2.eDISP.NONE);

        //ヘッダ
        m_Header.InitStart( VillageDisp2DCommonHeader.eMode.ATTACH, Render2DManager.eLayer.BOTTOM );
        // Only the small close button of the header is shown; its press comes back through
        // OnHeaderButton.
        m_Header.SetUnitDisp( VillageDisp2DCommonHeader.eUnit.CLOSE_S, true );
        m_Header.SetLayer( m_Layer );
        m_Header.SetButtonEventCallback( new VillageDisp2DCommonHeader.ButtonEvent( OnHeaderButton ));

        // Attaches the header's close button unit as a child of the base window unit at the
        // common_hd_bt_close_s position.
        m_Screen.AddUnit( UNIT_BASE, new string[]{ "common_hd_bt_close_s" }, m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.CLOSE_S ), true );
        //=========================================================================

        //演出基本
        unit = m_Screen.CreateUnit( ANIM_BASE, new UnitLayoutResource( leayout_inout ), tex_num, Render2DManager.eLayer.BOTTOM);
        // Host unit for the window: the base window is attached under its win_mura_info part
        // below, and Switch plays the open and close animations on this unit.
        unit.SetRootDisp(true);    //ルート
        unit.SetTouchCheck(true);      //タッチ判定はとる

        //アニメーション（閉じ）
        unit = m_Screen.CreateUnit(ANIM_CLOSE, new UnitLayoutResource(leayout_in_close), tex_num, Render2DManager.eLayer.BOTTOM);

        //アニメーション（開き）
        unit = m_Screen.CreateUnit(ANIM_OPEN, new UnitLayoutResource(leayout_in_open), tex_num, Render2DManager.eLayer.BOTTOM);

        //追加
        m_Screen.AddUnit(ANIM_BASE, new string[]{ "win_mura_info" }, m_Screen.GetUnit(UNIT_BASE, true), true);


        //表示設定
        m_Screen.SetDisp( disp );
        // Initial visibility and touch follow the disp flag; with false the window stays hidden
        // until Switch(true) or SetDisp(true).
        m_Screen.SetTouchCheck( disp );
    }

    //終了設定
    public void SetFinish( bool unload_tex = true ) {
        m_Header.SetFinish( false );

        m_Screen.Clear();
        // The texture list is cleared here whichever InitStart overload supplied it.
        m_TexUVManager.Clear();

        // References are always ended, but textures are unloaded only when unload_tex is true,
        // followed by ResourceManager.Instance.UnloadUnusedAssets.
        m_TALoader.EndReference();
        if( unload_tex ) {
            m_TALoader.Unload();
            ResourceManager.Instance.UnloadUnusedAssets();
        }
    }

    //メイン処理
    public void ContMain() {
        // An owned touch manager starts each frame with an empty check list and is updated after
        // drawing; a shared one is left to its owner.
        if( m_UseSelfTouch ) {
            m_TouchManager.TouchCheckListClear();
        }

        //データ要求
        if( m_DispReq ) {
            // Polled every frame until the loader reports loaded; on that frame the texture list
            // is built from the common icon pack, the layout is created and filled, and the window
            // opens if requested.
            if( m_TALoader.LoadAndReference() ) {

                m_TexUVManager = new TexUVList();
                TextureChain tchain = DataReferenceResource.GetTexture("common_const_ico_pack", true, true, true);
                UvListFile uvfile = DataReferenceResource.GetUvListFile("common_const_ico_pack_uvlist", true, true);
                m_TexUVManager.InitTex(uvfile, tchain);

                InitFlashData( m_InitDisp );
                // SetParam must follow InitFlashData, since it reads controls created there.
                SetParam( m_FaciData );

                if( m_InitDisp ) {
                    Switch( true );
                }

                m_DispReq = false;
            }
            // Returns on every frame with a pending request, including the one that completes it,
            // so header, update and draw start on the following frame.
            return;
        }

        //演出後に終了する場合
        if( m_CloseAnime && !m_Screen.IsPlayAnime( ANIM_BASE )) {
            // The window is hidden and IsClose raised only after the close animation has stopped;
            // clearing m_CloseAnime keeps this from repeating on later frames.
            m_CloseAnime    = false;
            m_Close         = true;
            SetDisp( false );
        }

        //戻るは演出が終わってからに変更
        m_Header.SetBackEnable( IsDisp && !m_Screen.IsPlayAnime( ANIM_BASE ));

        //ヘッダ更新
        m_Header.ContMain();

        //表示更新
        m_Screen.Update(AppEnv.GetFrameSec());
        // Update advances animations by the frame time before Draw renders the current state; the
        // back button was enabled above only while displayed and not animating.
        m_Screen.Draw();
        
        //タッチ更新
        if( m_UseSelfTouch ) {
            m_TouchManager.Update();
        }
    }

    //表示切替
    public void SetDisp( bool disp ) {
        // Visibility and touch checking always change together.
        m_Screen.SetDisp( disp );
        m_Screen.SetTouchCheck( disp );
    }

	//ヘッダタッチ感知
	private void OnHeaderButton( VillageDisp2DCommonHeader.eUnit unit ) {
		// Only the small close button is handled; it starts the animated close rather than hiding
		// at once.
		if( unit == VillageDisp2DCommonHeader.eUnit.CLOSE_S ) {
            Switch(false);
		}
	}

    //切替開閉
    public void Switch( bool open ) {
        // Opening makes the window visible before its animation runs; closing leaves it visible
        // until ContMain sees the animation end.
        if (open) {
            m_Screen.SetAnime(ANIM_BASE, ANIM_OPEN, 0.05f);
            SetDisp(true);
            ComSound.SetWindowOpen();
        } else {
            m_Screen.SetAnime(ANIM_BASE, ANIM_CLOSE, 0.05f );
            ComSound.SetWindowClose();
        }

        // Records whether ContMain should finish a close; calling Switch(true) during a close
        // cancels the pending hide.
        m_CloseAnime   = !open;
    }

    //情報設定
    public void SetParam( VillageBuildDispFaciData data ) {

        //建物のレベル
        int lv = Mathf.Max( 1, data.m_level );

        //変数置くだけならアクセス簡略化しておく
        UnitLayout2 unit = m_Screen.GetUnit( UNIT_BASE, true );

        //施設であれば1x1のもので決め打ち
        UvData_And_Texture udt = m_TexUVManager.GetUVDataAndTexture( VillageMapTable.GetFaciIconName(data.m_build_type, data.m_model_level ) );
        ( unit.GetRefView( "IMG_FACI" ) as ImageView2).SetTexture( udt );

        //名前
        unit.SetTextCtrlUseRichColor2( "TXT_NAME" );
        // The name uses message 246 with the name and either the level or a question mark, or
        // message 247 with the name alone for a facility at its maximum level in FACILITIES mode;
        // every branch except that one sets the text black.
        System.String str = System.String.Empty;
        if( data.m_unknown ) {
            str = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, data.m_name, "?" );
            unit.SetTextCtrlColor( "TXT_NAME", Color.black );
        }
        else {
            if( (int)m_Mode == (int)VillageBuildDispFaciInfo.eMode.FACILITIES ) {
                // A level at or above the kind's maximum, after clamping to at least 1, selects
                // the max-level wording.
                if( lv >= VillageDefine.GetFacLevelMax( data.m_build_kind )) {
                    str = ComMessage.GetText(ComMessage.eMesData.COMMON, 247, data.m_name );
                }

                else{
                    str = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, data.m_name, lv.ToString() );
                    unit.SetTextCtrlColor( "TXT_NAME", Color.black );
                }
            }
        
            else{
                str = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, data.m_name, lv.ToString() );
                unit.SetTextCtrlColor( "TXT_NAME", Color.black );
            }
        }

        //名前
        unit.SetTextCtrlTextData( "TXT_NAME", str );

        //土地説明
        unit.SetTextCtrlTextData("TXT_DETAIL", data.m_desc);

        //開拓条件
        unit.SetTextCtrlTextData("TXT_NO_DEV", System.String.Empty);

        //サイズ
        unit.SetImageCtrlNo( "IMG_SIZE_TITLE", (int)m_Mode );
        // Size 1 to 5 maps to image 0 to 4; a 3x2 facility selects images 2 and 1.
        unit.SetImageCtrlNo( "IMG_W", (data.m_size_x - 1) );
        unit.SetImageCtrlNo( "IMG_H", (data.m_size_y - 1) );

        //モードに合わせたパラメータ設定
        //施設パラメータ
        if (m_Mode == VillageBuildDispFaciInfo.eMode.FACILITIES) {

            SetParamFacilities( data );

        }

        //施設開拓
        else {

            // Any mode other than FACILITIES, which in this enum is DEVELOP, goes to
            // SetParamDevelop.
            SetParamDevelop( data );
        }
    }

    //施設パラメータを設定
    private void SetParamFacilities( VillageBuildDispFaciData data ) {

        // Levels below 1 are clamped to 1, the same value SetParam used for the name.
        int lv = Mathf.Max( 1, data.m_level );
        UnitLayout2 unit = m_Screen.GetUnit( UNIT_BASE, true );

        //施設設定に任せる
        unit.SetRefViewDisp( "WIN_SIZE", UnitLayout2.eDISP.INVISIBLE );

        // GetStatus returns PARAM_MAX entries, so rows 0 to 3 below always exist.
        VillageFaciDispParam.Status[] status = VillageFaciDispParam.GetStatus( data.m_build_kind, lv );
        string s1, s2;

        for ( int i = 0; i < 4; i++ ) {
            s1 = s2 = string.Empty;
            // Rows whose status type is NONE come back with empty title and value texts, which
            // blanks any previous content.
            VillageFaciDispParam.GetStatusText( data.m_build_type, i, status[i], out s1, out s2 );
            unit.SetTextCtrlTextData("TXT_TITLE_" + i, s1);
            unit.SetTextCtrlTextData("TXT_PARAM_" + i, s2);

            unit.SetTextCtrlColor("TXT_TITLE_" + i, Color.black );
            unit.SetTextCtrlColor("TXT_PARAM_" + i, Color.black );

            for ( int j = 0; j < 5; j++) {
                // Star j+1 is lit when the count reaches it and written to key 4-j, so a count of
                // 3 lights stars 4, 3 and 2 of the row and hides 1 and 0; counts above 5 light all
                // five.
                UnitLayout2.eDISP star_disp = ( ( status[i].star >= ( j + 1 ) ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
                unit.SetRefViewDisp( "IMG_STAR_" + i + ( 4 - j ), star_disp );
            }
        }
    }

    //施設開拓パラメータを設定
    private void SetParamDevelop( VillageBuildDispFaciData data ) {

        //施設レベル
        int lv = Mathf.Max( 1, data.m_level );
        UnitLayout2 unit = m_Screen.GetUnit( UNIT_BASE, true );

        // Unknown facilities keep the question mark as the cost and skip every prerequisite check.
        string s_cost = "?";
        if( !data.m_unknown ) {


            //----------------------------

            //必要施設
            int need_faci_build_type = VillageDefine.GetDevLevelParam( data.m_build_kind, lv, VillageDefine.eDevLevelItem.NEED_FACI );

            //必要施設があれば
            if( need_faci_build_type > 0 ) {
                //施設がどこに配置されているか調べる
                int need_faci_lv = ComUser.ChkFacPlacement( (eBuildType)need_faci_build_type );

                //無ければ必要ゴールドを変わりに代入しておく
                if( need_faci_lv <= 0 ) {
                    // ChkFacPlacement is read as the placed level of the required facility; with
                    // none placed the plain MONEY cost is shown.
                    s_cost = VillageDefine.GetDevLevelParam( data.m_build_kind, lv, VillageDefine.eDevLevelItem.MONEY ).ToString();
                }

                //有ろうが無かろうがこっちの式を通せばその施設に合った倍率で出てくる
                else {
                    // With the facility placed, the cost comes from GetDevLevelEffParam using that
                    // placed level.
                    s_cost = VillageDefine.GetDevLevelEffParam( data.m_build_kind, lv, need_faci_lv ).ToString();
                }

                //チェック：必要施設に必要なレベルがあるか判定しないと、条件文が出ないので生成施設絡みの判定は必ず必要な施設レベルとも比べないといけない

                int need_faci_lv_need = VillageDefine.GetDevLevelParam( data.m_build_kind, lv, VillageDefine.eDevLevelItem.NEED_LEVEL );

                //必要レベルが足りない
                if( need_faci_lv < need_faci_lv_need ) {
                    // When the placed level is below NEED_LEVEL, including nothing placed against
                    // a positive need, message 270 names the facility and the required level in
                    // red; SetParam cleared this text before calling here.
                    string faci_name = VillageDefine.GetBuildTypeName( (eBuildType)need_faci_build_type );

                    string str = ComMessage.GetText(ComMessage.eMesData.COMMON, 270, faci_name, need_faci_lv_need );

                    unit.SetTextCtrlTextData( "TXT_NO_DEV", str );
                    unit.SetTextCtrlColor("TXT_NO_DEV", ComDefineData.m_TextRed );
                }
            }

            else {
                // Without a required facility, the cost is the MONEY value for this kind and
                // level.
                s_cost      = VillageDefine.GetDevLevelParam( data.m_build_kind, lv, VillageDefine.eDevLevelItem.MONEY ).ToString();
            }
        }

        //開発コストを設定
        unit.SetRefViewDisp( "VIEW_DEV_COST", UnitLayout2.eDISP.VISIBLE );
        // The cost block is shown for known and unknown facilities alike, with its title text set
        // here.
        unit.SetTextCtrlTextData("TXT_DEV_COST_TITLE", "消費" );
        unit.SetTextCtrlTextData("TXT_DEV_COST", s_cost );
        unit.SetRefViewDisp( "IMG_DEV_GOLD", UnitLayout2.eDISP.VISIBLE );

        //パラメータ取得はFACILITIESと一緒。
        VillageFaciDispParam.Status[] status = VillageFaciDispParam.GetStatus( data.m_build_kind, lv );

        string s1, s2;

        for ( int i = 0; i < 4; i++ ) {
            s1 = s2 = string.Empty;
            VillageFaciDispParam.GetStatusText( data.m_build_type, i, status[i], out s1, out s2 );
            // For unknown facilities each non-empty value becomes a question mark while titles
            // stay readable.
            if( s2 != string.Empty && data.m_unknown ) {
                s2 = "?";
            }

            unit.SetTextCtrlTextData("TXT_TITLE_" + i, s1);
            unit.SetTextCtrlTextData("TXT_PARAM_" + i, s2);

            unit.SetTextCtrlColor("TXT_TITLE_" + i, Color.black );
            unit.SetTextCtrlColor("TXT_PARAM_" + i, Color.black );

            //上記の文言にアイテムが出ている場合はアイテム画像を表示する
            //アイテム画像は No0 に設定になる。
            if( i == 0 && s2 != string.Empty ) {
                // Only row 0 has an item image, shown when that row has a value.
                unit.SetRefViewDisp( "IMG_ITEM_0", UnitLayout2.eDISP.VISIBLE );
            }

            for ( int j = 0; j < 5; j++) {
                // Development mode uses no stars, so all five in every row are hidden.
                unit.SetRefViewDisp( "IMG_STAR_" + i + ( 4 - j ), UnitLayout2.eDISP.INVISIBLE );
            }
        }
    }
}

/// <summary>
/// Static helper that builds parameter rows for a building kind and level and turns them into
/// message text; its bomb fields carry results from ChkBombDraLevel to callers later in the same
/// call chain.
/// </summary>
public static class VillageFaciDispParam
{
    //ヘッダテキスト補正値
    private const int HEAD_TEXT_OFS = 8;
    //1施設当たりの最大ヘッダ数
    public const int PARAM_MAX = 4;

    /// <summary>
    /// One parameter row: type picks which of i_param, f_param or str_param GetStatusText formats,
    /// NONE leaves the row empty, and STAR gives a title with an empty value.
    /// </summary>
    public class Status {
        public enum eType {
            NONE,
            INT,
            FLOAT,
            STRING,
            STAR,
        }

        public int              i_param     = 0;
        public float            f_param     = 0;
        public string           str_param   = string.Empty;
        public int              star        = 0;        //表示する星の数
        public eType            type        = eType.NONE;
    }

    public static bool m_InitFg = false;

    //パラメータ取得
    public static Status[] GetStatus( eBuildKind build_kind, int lv, bool bomb_chk = false, bool bomb_high = false ) {
        // Every entry is created first, so callers can index all PARAM_MAX rows even when a
        // building type fills none and all stay NONE.
        Status[] ret = new Status[PARAM_MAX];
        for( int i = 0; i < PARAM_MAX; i++ ) {
            ret[i] = new Status();
        }

        eBuildType build_type = VillageDefine.ConvBuildKindToBuildType( build_kind );      //建物の種類

        int     level   = Mathf.Max( 1, lv );       //建物のレベル
        int     param   = 0;        //パラメータ値

        // Material types skip the PARAM1 lookup and use 0; every other type reads PARAM1 at the
        // clamped level, even when its case below ignores it.
        param = ( ( build_type == eBuildType.WOOD ) || ( build_type == eBuildType.STONE ) || ( build_type == eBuildType.BONE ) || (build_type == eBuildType.SCALE) || (build_type == eBuildType.WEDGE)
                    ? 0
                    : VillageDefine.GetFacLevelParam( build_kind, level, VillageDefine.eFacLevelItem.PARAM1 )
                );

        switch( build_type ) {
            //シンボルタワー：伐採倍率
            case eBuildType.SYMBOL:
                ret[0].type     = Status.eType.INT;
                // The level indexes the table from 0, so level 1 reads row 0.
                ret[0].i_param = (int)VillageDefine.m_FacScaleParam[level - 1, 1];
                break;

            //宿屋：寝室割増
            case eBuildType.FAC_INN:
                ret[0].type     = Status.eType.INT;
                ret[0].i_param = VillageDefine.m_FacInnParam[level - 1, 3];
                break;

            //採石場：採石量一時間
            case eBuildType.FAC_MINING:

            //伐採場：伐採量一時間
            case eBuildType.FAC_FELLING:

            case eBuildType.FAC_BONE:
                ret[0].type     = Status.eType.INT;
                ret[1].type     = Status.eType.INT;
                ret[0].i_param = level;     //採石LV
                // Level 3 gives 3 in row 0 and (3-1)*5 = 10 in row 1; level 1 gives 1 and 0.
                ret[1].i_param = ( level - 1 ) * 5;     //兵力LV
                break;

            //酒場：士気割増
            case eBuildType.FAC_BAR:

            //石像（HP増強）：基礎HP＋加算値
            case eBuildType.FAC_STRENGTH_SCALE_HP:

            //潜在能力開発：初期値＋上昇上限値
            case eBuildType.FAC_SEARCH_DEVELOP:
                ret[0].type     = Status.eType.INT;
                ret[0].i_param = param;
                break;

            //魔法施設：攻撃＋探索
            case eBuildType.FAC_PL_SKILL:
                ret[0].type     = Status.eType.INT;
                ret[0].i_param = param;
                // The second row appears only when bomb_chk is set and ChkBombDraLevel finds a
                // differing item; it shows the skill level that call stored in m_BombSkillLv.
                if( bomb_chk && ChkBombDraLevel( level, bomb_high ) >= 0 ) {
                    ret[1].type     = Status.eType.INT;
                    ret[1].i_param = m_BombSkillLv;
                }
                break;

            //交易所：ゴールド変換率
            case eBuildType.FAC_COMMERCIAL:

            //地質調査所：ゴールド変換率
            case eBuildType.FAC_GEOLOGY:

            //石像（サイズ縮小）：レアリティ低下率
            case eBuildType.FAC_EMPTINESS:

            //鍛冶屋
            case eBuildType.FAC_BLACKSMITH:
                ret[0].type     = Status.eType.FLOAT;
                // PARAM1 is read as a percentage, so 150 becomes 1.5.
                ret[0].f_param = (float)param * 0.01f;
                break;

            //兵団育成：配備上限，配備可能レアリティ，訓練時間
            case eBuildType.FAC_CORPS:
                ret[0].type     = Status.eType.INT;
                ret[1].type     = Status.eType.INT;
                ret[2].type     = Status.eType.INT;
                // GetFacStrengthParam returns zeros for FAC_CORPS, so these three rows print 0.
                GetFacStrengthParam( build_type, level, out ret[0].i_param, out ret[1].i_param, out ret[2].i_param );
                break;

            //強化系施設：HP，攻撃力，防御力
            case eBuildType.FAC_STRENGTH_SHIELD:
            case eBuildType.FAC_STRENGTH_SWORD:
            case eBuildType.FAC_STRENGTH_AXE:
            case eBuildType.FAC_STRENGTH_BOW:
            case eBuildType.FAC_STRENGTH_HAMMER:
                ret[0].type     = Status.eType.INT;
                ret[1].type     = Status.eType.INT;
                ret[2].type     = Status.eType.INT;
                GetFacStrengthParam( build_type, level, out ret[0].i_param, out ret[1].i_param, out ret[2].i_param );
                break;

            //像強化：バトルEXP倍率，アイテムドロップ倍率
            case eBuildType.FAC_STATUE_BATTLE_EXP:
            case eBuildType.FAC_STATUE_ITEM_DROP:
                ret[0].type     = Status.eType.FLOAT;
                // Here the percentage is added to a base of 1, so PARAM1 20 becomes 1.2.
                ret[0].f_param = (float)param * 0.01f + 1.0f;
                break;

            //開拓パラメータ参照系

            //木材：必要な木材数
            //石材：必要な石材数
            //骨材：必要な骨材数
            //鱗：必要な鱗数
            //楔：必要な楔数
            case eBuildType.WOOD:
            case eBuildType.STONE:
            case eBuildType.BONE:
            case eBuildType.SCALE:
            case eBuildType.WEDGE:
                ret[0].type     = Status.eType.INT;
                // Rows 1 to 3 are typed STRING with an empty str_param, so they get titles and
                // format their messages with an empty argument.
                ret[1].type     = ret[2].type = ret[3].type = Status.eType.STRING;

                ret[0].i_param = VillageDefine.GetDevLevelParam( build_kind, level, VillageDefine.eDevLevelItem.GET_MATERIAL );

                //その建物の生成に応じて獲得量上昇があれば計算すべし。
                int need_faci_build_type = VillageDefine.GetDevLevelParam( build_kind, level, VillageDefine.eDevLevelItem.NEED_FACI );

                //必要施設があれば
                if( need_faci_build_type > 0 ) {
                    //施設がどこに配置されているか調べる
                    int need_faci_build_lv = ComUser.ChkFacPlacement( (eBuildType)need_faci_build_type );

                    //施設があれば
                    if( need_faci_build_lv >= VillageDefine.GetDevLevelParam( build_kind, level, VillageDefine.eDevLevelItem.NEED_LEVEL ) ) {

                        //必要施設の情報
                        OwnerFac need_faci = ComUser.GetOwnerFacFromBuildType( (eBuildType)need_faci_build_type );

                        //倍率取得
                        int rate = VillageDefine.GetFacLevelParam( need_faci.BuildKind, need_faci_build_lv, VillageDefine.eFacLevelItem.PARAM1 );

                        // Integer percent scaling truncates: 40 materials at rate 150 become 60,
                        // and 7 at rate 150 become 10.
                        ret[0].i_param = ret[0].i_param * rate / 100;
                    }           

                    //地質調査所の存在チェック
                    need_faci_build_lv = ComUser.ChkFacPlacement( eBuildType.FAC_GEOLOGY );
                    // The geology check runs only inside the required-facility branch, whether or
                    // not the level requirement was met, and stacks on any earlier scaling: 60 at
                    // rate 120 becomes 72.
                    if( need_faci_build_lv > 0 ) {

						// 地質調査所の倍率で獲得量増加
						int rate = VillageDefine.GetFacLevelParam( eBuildKind.FAC_GEOLOGY_3x3, need_faci_build_lv, VillageDefine.eFacLevelItem.PARAM1 );
						ret[0].i_param = ret[0].i_param * rate / 100;
                    }
                }

                break;
        }

        return ret;
    }

    //強化系施設パラメータ取得
    //施設建築時に一緒に入れられる
    private static void GetFacStrengthParam( eBuildType build_type, int level, out int hp, out int atk, out int def ) {

        // Each strength type picks a row set of m_FacLevelStrengthParam; types not listed keep set
        // 0, and FAC_CORPS returns zeros before any table read.
        int idx = 0;

        switch( build_type ) {

            //BARRACKS_SHIELD
            case eBuildType.FAC_STRENGTH_SHIELD:
                idx = 2;
                break;

            //BARRACKS_SWORD
            case eBuildType.FAC_STRENGTH_SWORD:
                idx = 1;
                break;

            //BARRACKS_AXE
            case eBuildType.FAC_STRENGTH_AXE:
                idx = 0;
                break;

            //BARRACKS_BOW
            case eBuildType.FAC_STRENGTH_BOW:
                idx = 3;
                break;

            //BARRACKS_HAMMER
            case eBuildType.FAC_STRENGTH_HAMMER:
                idx = 5;
                break;

            case eBuildType.FAC_CORPS:
                hp = atk = def = 0;
                return;
        }

        // The level is used directly as the row index, and columns 0 to 2 give hp, attack and
        // defence.
        hp = VillageDefine.m_FacLevelStrengthParam[idx][level, 0];
        atk = VillageDefine.m_FacLevelStrengthParam[idx][level, 1];
        def = VillageDefine.m_FacLevelStrengthParam[idx][level, 2];
    }

    //施設詳細情報取得
    public static bool GetStatusText( eBuildType build_type, int no, Status status, out string title, out string state, bool high = true ) {
        // Returns true whenever the status has a type other than NONE; with NONE both texts stay
        // empty.
        bool ret = false;
        title = string.Empty;
        state = string.Empty;

        if ( status.type != Status.eType.NONE ) {

            //タイトル
            int base_num = (int)build_type * HEAD_TEXT_OFS + no * 2;
            // Message ids are 926 + type*8 + row*2 for the title and one more for the value; a
            // type value of 3 and row 1 give 952 and 953.
            title = ComMessage.GetText(ComMessage.eMesData.COMMON, 926 + base_num );

            //ステート（状態？）はデータ型によって変わる
            if ( status.type == Status.eType.STAR ) {
                state = string.Empty;
            }

            else if ( status.type == Status.eType.INT ) {
                state = ComMessage.GetText(ComMessage.eMesData.COMMON, 926 + base_num + 1, status.i_param );
            }

            else if ( status.type == Status.eType.FLOAT ) {
                state = ComMessage.GetText(ComMessage.eMesData.COMMON, 926 + base_num + 1, status.f_param );
            }

            else if ( status.type == Status.eType.STRING ) {
                state = ComMessage.GetText(ComMessage.eMesData.COMMON, 926 + base_num + 1, status.str_param );
            }

            ret = true;

            //魔法施設：攻撃のみ養成所により演出が跳ね上がる
            if( build_type == eBuildType.FAC_PL_SKILL && no == 1 ) {
                // Row 1 of the magic facility takes the name of the item found by comparing skill
                // table levels instead of its usual title, using the placed level of that
                // facility.
                string s;
                if( GetDiffBombDraText( ComUser.ChkFacPlacement( eBuildType.FAC_PL_SKILL ), out s, high ) ) {
                    title = s;
                }
            }
        }

        return ret;

    }

    /// <summary>
    /// Results of the last DiffBombDra match; ChkBombDraLevel resets both to -1 before each search,
    /// so readers must call it first.
    /// </summary>
    private static int m_BombItemId;
    private static int m_BombSkillLv;

    //施設詳細情報を取得
    //ヒストリデータの合わせ方
    private static int ChkBombDraLevel( int level, bool high ) {
        int ret = -1;

        m_BombItemId = -1;
        m_BombSkillLv = -1;

        int lv = level; //import施設レベル

        //ボムは基本ヒストリないため適正演出を取る
        if ( lv >= 0 ) {

            int pos     = -1;
            int start   = 0;
            // Row count of m_FacSkillParam at eight columns per row; column 2 holds the level, 4
            // the item id and 5 the skill level as read below.
            int length  = VillageDefine.m_FacSkillParam.Length / 8;

            for ( int i = 0; i < length; i++ ) {
                // In the low direction, pos keeps the first row with level lv-1 seen before the
                // first row of level lv.
                if ( !high && pos == -1 && VillageDefine.m_FacSkillParam[ i , 2 ] == lv - 1 ) {
                    pos = i;
                }

                // start stops at the first row of level lv and stays 0 if there is none.
                if ( VillageDefine.m_FacSkillParam[i, 2] == lv ) {
                    start = i;
                    break;
                }
            }

            //スキルアイテムとレベルをリストに入れ込む
            List<int>   item_id     = new List<int>();
            List<int>   skill_lv    = new List<int>();
            // Collects the contiguous rows of level lv from start; afterwards start points just
            // past them.
            for( ; start < length && VillageDefine.m_FacSkillParam[ start, 2 ] == lv; start++ ) {
                item_id.Add( VillageDefine.m_FacSkillParam[ start, 4 ] );
                skill_lv.Add( VillageDefine.m_FacSkillParam[ start, 5 ] );
            }

            //現在の施設で一番近い候補を出しておく
            if ( !high ) {
                // Low direction scans level lv-1 from pos; with pos still -1 the scan does not run
                // and -1 comes back.
                ret = DiffBombDra( item_id, skill_lv, pos, lv - 1 );
            }

            else {
                // High direction scans from the row after the lv block, matching only while rows
                // there have level lv+1.
                ret = DiffBombDra( item_id, skill_lv, start, lv + 1 );
            }
        }

        return ret;
    }

    //ヒットしたか判定する
    private static int DiffBombDra( List<int> item_id_list, List<int> skil_lv_list, int index, int level ) {
        int ret = -1;

        // The scan runs while rows match the target level and the index stays inside the table.
        for (; index >= 0 && index < VillageDefine.m_FacSkillParam.Length / (int)VillageDefine.eFacSkillItem.NUM && VillageDefine.m_FacSkillParam[index, 2] == level; index++ ) {
            // A row counts when its item also appears at level lv with a different skill level;
            // the first such row wins.
            int pos = item_id_list.IndexOf( VillageDefine.m_FacSkillParam[ index, 4 ] );

            if ( pos != -1 && skil_lv_list[ pos ] != VillageDefine.m_FacSkillParam[ index, 5 ] ) {
                ret = item_id_list[ pos ];

                m_BombItemId    = ret;
                // The stored skill level is the one from level lv, not from the compared row.
                m_BombSkillLv   = skil_lv_list[ pos ];
                break;
            }
        }

        return ret;
    }

    //文言
    private static bool GetDiffBombDraText( int level, out string title, bool high ) {
        bool ret = false;
        title = string.Empty;

        // Negative levels yield no text and false, as does a search that finds no item.
        if ( level >= 0 ) {
            int item_id = ChkBombDraLevel( level , high );
            if ( item_id >= 0 ) {
                // The found item's name from ParamCommon becomes the title.
                title = ParamCommon.GetItemFromItemId( item_id ).GetName();

                ret = true;
            }
        }

        return ret;
    }

    private static int GetDiffBombDraLevel( int level , bool high ) {
        int ret = -1;

        if ( level >= 0 ) {
            int item_id = ChkBombDraLevel( level , high );
            if ( item_id >= 0 ) {
                // Reads the skill level stored by the ChkBombDraLevel call just above.
                ret = m_BombSkillLv;
            }
        }

        return ret;
    }

}
