/*
 * Runs the tutorial's player-name entry screen: one text field and one decide button, with the
 * name checked for banned words before it is stored. ContMain waits for the layout texture bundle,
 * initializes once and fades in. After that, each frame it cleans the typed text, enables or grays
 * the button and drives the confirmation dialogs, while ContGuiMain draws the field in OnGUI. The
 * owning TutorialNameInputMain's MainStep picks the phase: WAIT_INPUT_NAME for typing and
 * confirming, WAIT_COMPLETE for the final notice. When that notice is answered, the screen fades
 * out, EndFg becomes true and ContMain returns true from then on.
 */
using UnityEngine;

public class TutorialDisp2DNameInput
{
    const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.BOTTOM;


    /// <summary>
    /// In ContDispUpdate a name shorter than this, such as an empty field of length 0, keeps the
    /// decide button disabled and grayed.
    /// </summary>
    public const int PLAYER_NAME_LENGTH_MIN = 1;
    public const int PLAYER_NAME_LENGTH_MAX = 10;


    //コントロールボタン用.
    //レイアウトに設定しているパーツ名で.
    enum eViewButton
    {
        NONE = -1,
        DECIDE,
        NUM,
    };

    //EditTextViewはレイアウトファイル(xml)に設定しているパーツ名で
    enum eViewEditText
    {
        NAME_INPUT,

        NUM,
    };

    enum eAbLayout
    {
        BTN_DECIDE,

        NUM,
    };


    Render2DManager.eLayer m_Layer = LAYER_BASE_MAIN;

    FontObject.PrefabObject m_PrefabFont;

    //トップWindowで選択したもの.
    eViewButton m_InputType = eViewButton.NONE;

    TutorialNameInputMain m_NameInputMain;
    Layout m_LayoutBase;
    UICManager m_UicManager;
    BaseUIC[] m_BaseUic;
    ImageButton[] m_ViewButton;
    EditTextView[] m_ViewEditText;
    AbsoluteLayout[] m_AbLayout;

    /// <summary>
    /// A value of 0 or less makes ContMain run its one-time start; SetFinish puts it back to -1.
    /// </summary>
    int m_CntMain;
    /// <summary>
    /// Guards InitFlashData so the layout is read and its views linked only once, even if InitStart
    /// runs again.
    /// </summary>
    bool m_InitFlashFg = false;
    /// <summary>
    /// Set when the completion notice is answered; it starts the fade-out, and m_EndFg follows once
    /// that fade-out has finished.
    /// </summary>
    bool m_EndReq;
    bool m_EndFg;

    //エラー確認.
    bool m_InputNameFg = false;
    /// <summary>
    /// Saved by the decide callback so that, on later frames, ContNameInputDecide knows which
    /// dialog is open and how to read its button.
    /// </summary>
    ComNgWord.eResult m_InputNameResult = ComNgWord.eResult.NO_INPUT;


    //名前入力が完了したかどうか.
    public bool InputNameFg
    {
        //取得.
        get
        {
            return m_InputNameFg;
        }
        //設定.
        set
        {
            m_InputNameFg = value;
        }
    }


    //入力が完了して、ダイアログ出して消えたかどうか.
    public bool EndFg
    {
        get
        {
            return m_EndFg;
        }
    }


    //-------------------------------------------------
    public TutorialDisp2DNameInput( TutorialNameInputMain main )
    {
        m_NameInputMain = main;

        m_LayoutBase = new Layout();
        m_UicManager = new UICManager();

        // Each array holds one element, matching the single id in each name list that
        // InitFlashData links by index.
        m_BaseUic = new BaseUIC[1];
        m_ViewButton = new ImageButton[1];
        m_ViewEditText = new EditTextView[1];
        m_AbLayout = new AbsoluteLayout[1];

        m_InitFlashFg = false;

        //描画用.
        m_PrefabFont = SystemManager.Instance.FontPrefab;
    }


    //-------------------------------------------------
    public void ContChangeScene()
    {
        // Releases the layout and drops every view reference; afterwards ContMain and ContGuiMain
        // have no layout to work on.
        m_LayoutBase.Destroy();
        m_LayoutBase.ClearList();
        m_LayoutBase = null;

        m_UicManager = null;
        m_BaseUic = null;
        m_ViewButton = null;
        m_ViewEditText = null;
        m_AbLayout = null;

        //使用したアセットバンドルを解放する.
        //(使用していない間は読み込んだデータを破棄する).
        ResourceManager.Instance.UnloadAsset( "Layout/tex/name_input_pack" );
    }


    //-------------------------------------------------
    void InitStart()
    {
        if( !m_InitFlashFg )
        { 
            InitFlashData();
            m_InitFlashFg = true;
        }

        // Re-enables the decide button in case ContDispUpdate or a fade-out left it locked.
        for (int i = 0; i < m_BaseUic.Length; ++i)
        {
            if (m_BaseUic[i] != null)
            {
                m_BaseUic[i].IsEnable = true;
                m_ViewButton[i].TouchAnimeForbid = false;
            }
        }

        m_InputType = eViewButton.NONE;

        //エラー確認.
        m_InputNameResult = ComNgWord.eResult.NO_INPUT;

        m_EndReq = false;
        m_EndFg = false;

        m_InputNameFg = false;
    }


    //-------------------------------------------------
    void SetFinish()
    {
        // Puts the counter back to -1; EndFg, set at the same time, makes ContMain return before
        // the counter is looked at.
        m_CntMain = -1;
    }
    
    //-------------------------------------------------
    void InitFlashData()
    {
        TextureChain wChain;
        TexUVList wUVList = new TexUVList();

        //レイアウトファイルに記述したボタンid.
        string[] wBtnNameChain = 
        {
            "btn_01",
        };

        //レイアウトファイルに記述したEditTextViewのid.
        string[] wEditTextNameChain = 
        {
            "name_input",
        };

        //レイアウトファイルに記述したボタン止め.
        string[] wAbLayoutNameChain = 
        {
            "btn_decide",
        };

         //レイアウトのフォントをシーンのフォントに設定.
        m_LayoutBase.FontPrefab = m_PrefabFont;
        // The scene font gets the base layer's depth before ReadXmlWithCache builds the views from
        // the layout file.
        m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( LAYER_BASE_MAIN ) );


        m_LayoutBase.ReadXmlWithCache( "Layout/layout/name_input/name_input_layout" );

        // The bundle's textures are chained and mapped through the UV list, then applied to the
        // layout before it is put on its draw layer and shown.
        wChain = TextureChain.CreateTextureChain(AssetBundleData.InitData("name_input_pack"));

        //アセットデータの読み込み.
        wUVList.InitTex("Layout/tex/name_input_pack_uvlist", wChain);

        //UVと画像を設定
        m_LayoutBase.SettingTexture( wUVList );
        m_LayoutBase.SetDrawLayer( m_Layer );
        m_LayoutBase.SetDisp( true );

        //ボタンの取得.
        for ( int i = 0; i < wBtnNameChain.Length; i ++ )
        {
             //リンク確認.
            m_ViewButton[i] = m_LayoutBase.FindViewFromId(wBtnNameChain[i]) as ImageButton;
        }

        //EditTextViewの取得 編集可.
        for ( int i = 0; i < wEditTextNameChain.Length; i ++ )
        {
            //リンク確認.
            m_ViewEditText[i] = m_LayoutBase.FindViewFromId(wEditTextNameChain[i]) as EditTextView;
            //OnGUI内しか編集できない.
            m_ViewEditText[i].GuiTextField = true;
            //OnGUI内のみでレイアウトを有効化しないとダメ.
            m_ViewEditText[i].DrawMode = ViewBase.EDrawMode.gui;
            //空にして編集可
            m_ViewEditText[i].Text = string.Empty;
            m_ViewEditText[i].enabled = true;
        }

        //ボタン止め.
        for ( int i = 0; i < wAbLayoutNameChain.Length; i ++ )
        {
            //リンク確認.
            m_AbLayout[i] = m_LayoutBase.FindViewFromId(wAbLayoutNameChain[i]) as AbsoluteLayout;
        }

        //リンクで取得したボタンにControllerをルートに持ったUICを登録
        m_BaseUic[0] = new BaseUIC( m_LayoutBase, wBtnNameChain[0] );
        // Releasing a touch inside the button calls ContCbButtonDecide. The manager delays
        // callbacks by 6 frames, and input is enabled only after the root layout is registered.
        m_BaseUic[0].SetEventCallObject( BaseUIC.eEventType.ReleaseIn,  ContCbButtonDecide );
        m_UicManager.AddUIC( m_BaseUic[0] );

        //コールバックの遅延フレーム設定.
        m_UicManager.SetDelayCallbackFrm(6);

        //アセットデータの登録(レイアウトリソースにリンク付けが行われます)
        m_UicManager.AddRootLayout( m_LayoutBase, 0 );

        m_UicManager.InputEnable = true;

        AssetBundleData.SetDeleteData("name_input_pack", false, false);
    }



    //-------------------------------------------------
    void ContCbButtonDecide()
    {
        //入力エラー確認.
        string wViewText = m_ViewEditText[0].Text;

        // ChkNgWord takes the text by reference, so it may rewrite it. Emoji are then removed and
        // the cleaned text is written back before any dialog shows it.
        m_InputNameResult = ComNgWord.ChkNgWord(ref wViewText, ComNgWord.eSearchType.CHECK_NAME);

        //絵文字削除
        wViewText = ComNgWord.ChkSurrogate(wViewText);

        //格納しなおし.
        m_ViewEditText[0].Text = wViewText;

         //入力チェック.
        switch (m_InputNameResult)
        {
            // OK opens a yes/no confirmation holding the name. NG_WORD and NG_NAME share one
            // close-only message, and SPACE has its own.
            case ComNgWord.eResult.OK:
                ComAlart.SetNormalSWindowYesNo( ComUtility.SentenceID.SET_NAME_INPUT_00, 
                                                m_ViewEditText[0].Text );
                ComAlart.SetButtonSe(ComAlart.eButton.DECIDE, (int)ComSound.eSeList.IMPORTANT1);
                break;
            case ComNgWord.eResult.NG_WORD:
            case ComNgWord.eResult.NG_NAME:     //禁止ワード対策によってネームにも使える文字は限られている.
                ComAlart.SetNormalSWindowClose( ComUtility.SentenceID.SET_NAME_INPUT_02,
                                                m_ViewEditText[0].Text );
                break;
            case ComNgWord.eResult.SPACE:
                ComAlart.SetNormalSWindowClose( ComUtility.SentenceID.SET_NAME_INPUT_03,
                                                m_ViewEditText[0].Text );
                break;
        }

        // Set for every result, so from the next frame on ContDispUpdate passes dialog answers to
        // ContNameInputDecide.
        m_InputType = eViewButton.DECIDE;
        ComSound.PlaySe(ComSound.eSeList.WINDOW_CONFIRM);
    }

    //-------------------------------------------------
    //名前入力決定.
    void ContNameInputDecide()
    {
        // Polled each frame while m_InputType is DECIDE; a NONE button leaves everything as it is.
        ComAlart.eButton wResult = ComAlart.GetInputButton();

        //入力チェック.
        switch (m_InputNameResult)
        {
            case ComNgWord.eResult.OK:
                if (wResult == ComAlart.eButton.DECIDE)
                {
                    // Confirming stores the name, makes it the word substituted into messages, and
                    // raises InputNameFg for the owner to read. Cancelling only returns to typing.
                    ComUser.UserName = m_ViewEditText[0].Text;
                    //メッセージ用ワードを置き換え.
                    MessageManager.Instance.ReplaceWord = ComUser.UserName;
                    m_InputNameFg = true;
                }
                else if (wResult == ComAlart.eButton.CANCEL)
                {
                    m_InputType = eViewButton.NONE;
                }
                break;

            //エラーの場合OKしか返さない.
            case ComNgWord.eResult.NG_WORD:
            case ComNgWord.eResult.NG_NAME:  //禁止ワード対策によってネームにも使える文字は限られている.
            case ComNgWord.eResult.SPACE:
                // Error windows have a single button, so any answer returns to typing with the
                // cleaned text kept.
                if( wResult != ComAlart.eButton.NONE )
                {
                    m_InputType = eViewButton.NONE;
                }
                break;
        }
    }

    //-------------------------------------------------
    void ContWaitComplete()
    {
        // Uses the owner's step counter, so the completion notice opens only on the first frame of
        // WAIT_COMPLETE.
        if (m_NameInputMain.CntMainStep == 0)
        {
            ComAlart.SetNormalSWindowOk(ComUtility.SentenceID.SET_NAME_INPUT_01,
                                        m_ViewEditText[0].Text );
            ComAlart.SetButtonSe( ComAlart.eButton.OK, (int)ComSound.eSeList.IMPORTANT1 );
        }
        ComAlart.eButton wResult = ComAlart.GetInputButton();
        if( wResult != ComAlart.eButton.NONE )
        {
            m_EndReq = true;
        }

    }
    //-------------------------------------------------
    //表示の更新.
    void ContDispUpdate()
    {
        //イベントが実行できる状態.
        if (m_NameInputMain.MainStep == TutorialNameInputMain.eMainStep.WAIT_INPUT_NAME)
        {
            //EditTextの文字列の改行を削除.
            string wViewText = m_ViewEditText[0].Text;
            //改行を削除して格納しなおす.
            wViewText = wViewText.Replace("\r", "");
            // Line breaks and emoji are stripped every frame while typing, so the length check and
            // the decide callback never see them.
            wViewText = wViewText.Replace("\n", "");
            //絵文字削除
            wViewText = ComNgWord.ChkSurrogate(wViewText);
            //格納しなおし.
            m_ViewEditText[0].Text = wViewText;



            //ウィンドウが出ている場合は入力不可.
            if (ComAlart.ChkWindowDisp())
            {
                // With a dialog open, the button is disabled but keeps the IGNORE colour used when
                // enabled; only a too-short name gets the GRAY colour.
                m_BaseUic[0].IsEnable = false;
                m_ViewButton[0].TouchAnimeForbid = true;

                //受け取ったRGBAでレイアウトのカラーを変更.
                m_AbLayout[(int)eAbLayout.BTN_DECIDE].SetChildColor(ComDefineData.m_ButtonGrayOut[(int)ComDefineData.eButtonColot.IGNORE]);
            }

            //入力チェック.
            else if( m_ViewEditText[0].Text.Length < PLAYER_NAME_LENGTH_MIN )
            {
                m_BaseUic[0].IsEnable = false;
                m_ViewButton[0].TouchAnimeForbid = true;

                //受け取ったRGBAでレイアウトのカラーを変更.
                m_AbLayout[(int)eAbLayout.BTN_DECIDE].SetChildColor(ComDefineData.m_ButtonGrayOut[(int)ComDefineData.eButtonColot.GRAY]);
            }
            else
            {
                m_BaseUic[0].IsEnable = true;
                m_ViewButton[0].TouchAnimeForbid = false;
                //受け取ったRGBAでレイアウトのカラーを変更.
                m_AbLayout[(int)eAbLayout.BTN_DECIDE].SetChildColor(ComDefineData.m_ButtonGrayOut[(int)ComDefineData.eButtonColot.IGNORE]);
            }


            if (m_InputType == eViewButton.DECIDE)
            {
                ContNameInputDecide();
            }
        }
        else
        {
            //ボタン止め.
            for ( int i = 0; i < m_BaseUic.Length; ++i )
            {
                // Outside WAIT_INPUT_NAME the button is locked every frame, so it stays inert
                // during the completion notice and the fade-out.
                if ( m_BaseUic[i] != null )
                {
                    m_BaseUic[i].IsEnable = false;
                    m_ViewButton[i].TouchAnimeForbid = true;
                }
            }

            //キー入力できないようによけた.
            if (m_NameInputMain.MainStep == TutorialNameInputMain.eMainStep.WAIT_COMPLETE)
            {
                //「名前決定しました」
                ContWaitComplete();
            }
        }

        if (m_EndReq)
        {
            //フェードアウト開始.
            if( !Fader.ChkFadeOut() )
            {
                // The button is also locked here so nothing can be pressed once the fade-out
                // begins.
                Fader.StartFadeOut();

                //ボタン止め.
                for ( int i = 0; i < m_BaseUic.Length; ++i )
                {
                    if ( m_BaseUic[i] != null )
                    {
                        m_BaseUic[i].IsEnable = false;
                        m_ViewButton[i].TouchAnimeForbid = true;
                    }
                }
            }

            //フェードアウト修了.
            if( Fader.ChkFadeOut() )
            {
                // From here on, ContMain returns true and ContGuiMain returns at once.
                SetFinish();
                m_EndFg = true;
            }
        }

        return;
    }


    //--------------------------------------------------------
    public bool ContMain()
    {
        bool wUicUpdate = true;

        //初期化終わってたら抜ける.
        if (m_EndFg)
        {
            // Once finished, returns true on every call without updating or drawing.
            return true;
        }

        //最初に1回.
        if (m_CntMain <= 0)
        {
            // While ContLoadTexture returns true, the frame ends here with false and nothing
            // drawn; start-up runs on the first call where it returns false.
            if (AssetBundleData.ContLoadTexture("name_input_pack")){
                return false;
            }
            //初期化.
            InitStart();

            //フェードイン開始.
            Fader.StartFadeIn();
            // Set to 0 so AddCount brings it to 1 and the start branch is skipped on later frames:
            // 0, start, 0, then 1.
            m_CntMain = 0;
        }

        //ループカウント.
        Utility.AddCount( ref m_CntMain, 1 );

        //表示の更新.
        ContDispUpdate();

        //UIコントローラの更新.
        if (wUicUpdate)
        {
            // Display state and dialogs are updated first, then the UI controller handles touches,
            // then the layout is updated and drawn.
            m_UicManager.Update( true, true );
        }

        //レイアウトの更新.
        m_LayoutBase.UpdateAll();

        //レイアウトの描画.
        m_LayoutBase.Draw();


        return false;
    }


    //--------------------------------------------------------
    public void ContGuiMain()
    {
        //初期化終わってたら抜ける.
        if (m_EndFg)
        {
            return;
        }

        // The field is drawn in black only while no alert window is shown; otherwise the keyboard
        // cooldown is reset.
        if (!ComAlart.ChkWindowDisp())
        {
            //描画処理.
            GUI.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

            m_LayoutBase.GUITextDraw();
        }
        else
        {
            //OnGUIで編集不可能状態なので.
            UnityTool.KeyBoard_ResetCooldown();
        }

    }

}
