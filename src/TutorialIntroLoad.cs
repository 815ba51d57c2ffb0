/*
 * Loads the intro tutorial's asset bundles, one step per bundle, with ContMain called each frame.
 * INIT_START waits for the intro's progress. Each load step then picks an AssetBundleDef kind and
 * retries its read until it reports done. When a read is done, the step advances by one in
 * declaration order: LOAD_GROUND, LOAD_BTL_SE, LOAD_BTL_BG, then FINISH, where ContMain returns
 * true. Step changes go through m_LoadStepReq and apply at the start of the next call.
 */
using UnityEngine;

//チュートリアル用、ローディング.
public class TutorialIntroLoad
{
    enum eLoadStep
    {
        INIT_START = 0,
        LOAD_GROUND,
        LOAD_BTL_SE,
        LOAD_BTL_BG,
        FINISH,
        LOAD_BTL_WEAPON,
        LOAD_BTL_CHARA,
        LOAD_BTL_ENEMY,
        NUM
    };

    private TutorialIntroMain m_IntroMain;

    //ロードステップ.
    eLoadStep m_LoadStep;
    eLoadStep m_LoadStepReq;

    int m_LoadStepSub;

    //使用するアセットバンドル番号格納先.
    AssetBundleDef.eKind m_AssetDataNo = AssetBundleDef.eKind.NUM;

    int m_CntLoadStep = -1;


    //使用する武器.
    int[] m_PlayerWeaponIdList = new int[]
    {
        (int)WeaponDef.eWpnID.BOW_OHCHO,        //盾.
        (int)WeaponDef.eWpnID.GUN_GATYA,        //回復.
        (int)WeaponDef.eWpnID.KATANA_BURN,      //攻撃.
    };

    //使用するキャラ.
    int[] m_PlayerCharaIdList = new int[]
    {
        (int)eCharaNamedType.NAMED_ICHIRI,      //盾.
        (int)eCharaNamedType.NAMED_M120,        //回復.
        (int)eCharaNamedType.NAMED_EXECUTOR,    //攻撃.
    };

    //使用するエネミー.
    int[] m_EnemyIdList = new int[]
    {
        (int)eCharaNamedType.NAMED_CR_TEST,
        (int)eCharaNamedType.NAMED_CF_HAIRY,     //ヘアリー.
    };



    //
    //コンストラクタ.
    //
    public TutorialIntroLoad( TutorialIntroMain parent )
    {
        m_IntroMain = parent;
    }


    //
    //終了時の後処理.
    //
    public void ContChangeScene()
    {
    }


    //
    //アセットバンドル読み込み.
    //
    bool ContAssetBundleRead(int asset_no)
    {
        //読み込み.
        int wAssetResetReq = AssetBundleData.ContReadReq(asset_no,false, true);

        // Returns true for END, after SetDeleteData is called on the bundle, and also for ERREAL.
        // Any other result returns false so the caller tries again next frame.
        switch( wAssetResetReq )
        {
            //読み込み完了.
            case (int)AssetBundleLile.eError.END:

                //使用中リスト使用していない場合は破棄する.
                AssetBundleData.SetDeleteData( asset_no );
                return true;

            //エラーリトライ.
            case (int)AssetBundleLile.eError.ERREAL:
                return true;
        }

        return false;
    }

    //
    //アセット読み込み制御.
    //
    bool ContLoadAssetData()
    {
        int wAssetDataNo = 0;

        // m_LoadStepSub is reset on a step's first frame and counts bundles finished in that step.
        if( m_CntLoadStep == 0 )
        {
            m_LoadStepSub = 0;
        }

        //ロードステップ毎に格納することで、ステップを変えるのも簡単に出来る.
        switch( m_LoadStep )
        {
            // Each load step only chooses the bundle kind; a case that assigns nothing keeps the
            // kind set by the previous step.
            case eLoadStep.LOAD_GROUND:
                m_AssetDataNo = AssetBundleDef.eKind.MOD_GROUND;
                //読み込もうとしていたアセットをコントロールしているアセットバンドルの番号に変更.
                break;
            case eLoadStep.LOAD_BTL_SE:
                m_AssetDataNo = AssetBundleDef.eKind.SE_DATA;
                //読み込もうとしていたアセットをコントロールしているアセットバンドルの番号に変更.
                break;


            case eLoadStep.LOAD_BTL_BG:
                m_AssetDataNo = AssetBundleDef.eKind.MOD_BG;
                //読み込もうとしていたアセットをコントロールしているアセットバンドルの番号に変更.
                break;

            case eLoadStep.LOAD_BTL_WEAPON:
                break;

            case eLoadStep.LOAD_BTL_CHARA:
                break;

            case eLoadStep.LOAD_BTL_ENEMY:
                break;
        }

        // The kind is mapped to a bundle number and one read attempt is made per call, so a step
        // can stay here over several frames.
        wAssetDataNo = AssetBundleData.GetAssetDataNo(m_AssetDataNo);
        //アセットへの参照確保、1つ読み込み完了.
        if (ContAssetBundleRead( wAssetDataNo ) )
        {
            m_LoadStepSub++;
            return true;
        }
        return false;
    }


    //
    //処理ステップ制御.
    //
    public bool ContMain(bool stop)    //戻り値stop戦闘に入る直前に処理を停止させたい場合.
    {
        bool wResult = false;

        //ステップ切り替え.
        if (m_LoadStep != m_LoadStepReq) 
        {
            m_LoadStep = m_LoadStepReq;
            // Reset to -1 so the first frame of a step runs with count 0, which ContLoadAssetData
            // uses to reset its sub-counter.
            m_CntLoadStep = -1;
        }
        Utility.AddCount( ref m_CntLoadStep, 1 );


        switch (m_LoadStep) 
        {
            //初期化.
            case eLoadStep.INIT_START:
                // Loading waits until the intro's main step is past WAIT_INTRO5, so it does not compete
                // with earlier intro steps.
                if( (int)m_IntroMain.MainStep > (int)TutorialIntroMain.eMainStep.WAIT_INTRO5 )
                {
                    m_LoadStepReq = m_LoadStep + 1;
                }
                break;

            
            //終了.
            case eLoadStep.FINISH:
                // Nothing in FINISH changes the request, so ContMain keeps returning true once
                // this step is reached.
                wResult = true;
                break;

            //それぞれアセットごとに読み込みが必要.
            default:
                // Every step other than INIT_START and FINISH loads a bundle. When a load
                // completes with stop set, ContMain returns true on that frame while still
                // advancing the step.
                if (ContLoadAssetData())
                {
                    //停止要求.
                    if (stop)
                    {
                        wResult = true;
                    }

                    m_LoadStepReq = m_LoadStep + 1;
                }
                break;
        }
        return wResult;
    }
}
