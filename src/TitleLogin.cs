/*
 * Logs the player in as a step machine driven by repeated ContMain calls, which return true once
 * FINISH is reached. InitStart picks the login type from ComUser: an ID login, or the UUID login
 * request that the UUID, development and fallback cases all end up using. A successful login sets
 * LoginFg and decides NewGameFg. A new game finishes at once; otherwise player-name replacement is
 * set on MessageManager, and the flow runs optional user-data creation and a customer-code request
 * before finishing. Failed or errored requests open the error page through SceneGame and hold the
 * step.
 */
using System;
using UnityEngine;

/// <summary>
/// タイトルログイン
/// </summary>
public class TitleLogin {
  // ログインタイプ
  public enum eLoginType {
    NONE = -1,  // 未設定
    DORBETOR_ID,    // ID
    UUID,       // UUID
    PARTY,      // パーティ
    OTHER,      // その他
    NUM
  }

  // メインステップ
  public enum eMainStep {
    /// <summary>
    /// ContAccessCreateUserData and ContAccessGetCode advance with m_MainStep + 1, so
    /// ACCESS_CREATE_USER_DATA, ACCESS_CUSTOMER_CODE and FINISH must stay in this order.
    /// </summary>
    INIT_START = 0,         // 初期値
    ACCESS_LOGIN_DORBETOR_ID,   // IDでログイン中
    ACCESS_LOGIN_UUID,      // UUIDでログイン中
    ACCESS_DEBUG_GET_LOGIN_DATA, // デバッグ用のデータ取得
    ACCESS_CREATE_USER_DATA,// ユーザーデータを作成する
    ACCESS_CUSTOMER_CODE,   // カスタマーコード取得中
    FINISH,                 // 終了
    NUM
  }

  // クラス変数
  private TitleMain             m_TitleMain;        // 親クラス
  private TitleNetDorbetorLogin     m_NetDorbetorLogin;     // IDログイン通信
  private TitleNetLoginStart    m_NetLoginStart;    // ログイン通信
  private TitleNetGetCustomerCode     m_NetGetCode;           // カスタマーコード取
  private TitleNetCreateGameData      m_NetCreateGameData;    // ゲームデータ作成

  // パーソナルデータ
  private eMainStep   m_MainStep    = eMainStep.INIT_START;   // メインステップ
  private eMainStep   m_MainStepReq = eMainStep.INIT_START;   // メインステップリクエスト
  private int         m_CntMainStep = -1;                     // メインステップカウンタ
  /// <summary>
  /// NONE until the first InitStart; PARTY and OTHER still log in through ACCESS_LOGIN_UUID.
  /// </summary>
  private eLoginType  m_LoginType   = eLoginType.NONE;        // ログインタイプ
  /// <summary>
  /// Set on a successful login; the public setter lets the owner clear it, as TitleLinkage does
  /// after a successful linkage.
  /// </summary>
  private bool        m_LoginFg     = false;                  // ログイン済み判定
  private bool        m_NewGameFg   = false;                  // 新規ゲームフラグ

  /// <summary>
  /// ログイン済み判定フラグ（マスタは書き込み出来る）
  /// </summary>
  public bool LoginFg {
    get { return m_LoginFg; }
    set { m_LoginFg = value; }
  }

  /// <summary>
  /// 新規ゲームかどうか（マスタは読み込み専用）
  /// </summary>
  public bool NewGameFg {
    get { return m_NewGameFg; }
  }

  /// <summary>
  /// ログインタイプ
  /// </summary>
  public eLoginType LoginType {
    get { return m_LoginType; }
  }

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public TitleLogin( TitleMain parent ) {
    // インスタンス設定
    m_TitleMain       = parent;
    m_NetDorbetorLogin    = new TitleNetDorbetorLogin();
    m_NetLoginStart   = new TitleNetLoginStart();
    m_NetGetCode      = new TitleNetGetCustomerCode();
    m_NetCreateGameData = new TitleNetCreateGameData();

    // 個人設定初期化
    m_LoginFg         = false;
    m_NewGameFg       = false;
  }

  /// <summary>
  /// デストラクタ
  /// </summary>
  ~TitleLogin() {
    // As a finalizer this runs when the garbage collector collects the instance, not at a fixed
    // point in the flow.
    m_NetLoginStart     = null;
    m_NetDorbetorLogin      = null;
    m_NetGetCode        = null;
    m_NetCreateGameData = null;
  }

  /// <summary>
  /// 起動開始
  /// </summary>
  private void InitStart() {
    // Checks run in priority order: a non-empty first WebPlayerString wins over a UUID, which wins
    // over the development flag.
    if ( ComUser.WebPlayerString[ 0 ] != String.Empty ) {
      // IDログイン
      m_LoginType = eLoginType.DORBETOR_ID;
      m_MainStepReq = eMainStep.ACCESS_LOGIN_DORBETOR_ID;
    }
    else if ( ComUser.Uuid != null && ComUser.UseUuidFg ) {
      // UUIDログイン
      m_LoginType   = eLoginType.UUID;
      m_MainStepReq = eMainStep.ACCESS_LOGIN_UUID;
    }
    // デバッグ　パーティログイン
    else if (ComUser.DevelopUserFg) {
      // UUIDログイン
      m_LoginType = eLoginType.PARTY;
      // PARTY differs from UUID only in the recorded type; it uses the same request step.
      m_MainStepReq = eMainStep.ACCESS_LOGIN_UUID;
    }
    else {
      // ログインしない 通信テスト用
      m_LoginType   = eLoginType.OTHER;
      m_MainStepReq = eMainStep.ACCESS_DEBUG_GET_LOGIN_DATA;
    }
  }

  /// <summary>
  /// ログイン中（ID）
  /// </summary>
  private void ContAccessLoginDorbetorId() {
    // 初めてのログイン
    if ( m_CntMainStep == 0 ) {
      // Requested on the first pass only; later passes poll.
      m_NetDorbetorLogin.Request();
    }

    // 通信成功待ち
    if ( m_NetDorbetorLogin.ChkSuccess() == false ) {
      if ( m_NetDorbetorLogin.ChkFailed() ) {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetDorbetorLogin.ResultCode, m_NetDorbetorLogin.ErrorMessage, true);
      } else if ( m_NetDorbetorLogin.ChkError() ) {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetDorbetorLogin.ResultCode, m_NetDorbetorLogin.ErrorMessage, true);
      }
      // Any result other than success, including still waiting, returns here without advancing.
      return;
    }

    // ログイン成功
    m_LoginFg         = true;
    ComUser.DorbetorLoginFg = true;

    // ログインキーがあったら新規ゲーム
    if(ComUser.LoginKey != null)
    {
      // A non-null ComUser.LoginKey after the ID login marks a new game, which skips user-data
      // creation and the customer-code step.
      m_NewGameFg = true;
      m_MainStepReq = eMainStep.FINISH;
    }
    // 新規ゲーム以外
    else {
      // プレイヤーネームを表示するためにパラメータを貼り付ける
      MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
      // The replacement keyword and word are set on MessageManager before leaving the login steps.
      MessageManager.Instance.ReplaceWord = ComUser.UserName;

      // ユーザーデータ作成へ
      m_NewGameFg   = false;
      m_MainStepReq = eMainStep.ACCESS_CREATE_USER_DATA;
    }
  }

  /// <summary>
  /// ログイン中（UUID）
  /// </summary>
  private void ContAccessLoginUuid() {
    // 初めてのログイン
    if ( m_CntMainStep == 0 ) {
      m_NetLoginStart.Request();
    }

    // 通信成功待ち
    if ( m_NetLoginStart.ChkSuccess() ) {
      if (ComUser.GameCloseFg) {
        // A successful response with ComUser.GameCloseFg set is handled as an error: the error
        // page gets the fixed code -30 and the step is held.
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, -30, m_NetLoginStart.ErrorMessage, true);
        return;
      }
    } else {
      if ( m_NetLoginStart.ChkFailed() ) {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoginStart.ResultCode, m_NetLoginStart.ErrorMessage, true);
      } else if ( m_NetLoginStart.ChkError() ) {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoginStart.ResultCode, m_NetLoginStart.ErrorMessage, true);
      }
      return;
    }

    // ログイン成功
    m_LoginFg       = true;
    // Rechecks the condition InitStart uses for UUID, so the PARTY and OTHER cases, which reach
    // this step with it false, leave UuidLoginFg alone.
    if ( ComUser.Uuid != null && ComUser.UseUuidFg ) {
      ComUser.UuidLoginFg = true;
    }

    // ユーザーネームが無かったら新規ゲーム
    if ( ComUser.UserName == null ) {
      // A null ComUser.UserName after this login marks a new game.
      m_NewGameFg   = true;
      m_MainStepReq = eMainStep.FINISH;
    }

    // 新規ゲーム以外
    else {
      // プレイヤーネームを表示するためにパラメータを貼り付ける
      MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
      MessageManager.Instance.ReplaceWord = ComUser.UserName;

      // ユーザーデータ作成へ
      m_NewGameFg   = false;
      m_MainStepReq = eMainStep.ACCESS_CREATE_USER_DATA;
    }


  }

  /// <summary>
  /// デバッグ用のデータ取得
  /// </summary>
  private void ContAccessDebugGetLoginData() {
    m_NewGameFg   = false;
    // Only resets NewGameFg and hands over to the UUID login request.
    m_MainStepReq = eMainStep.ACCESS_LOGIN_UUID;
  }

  /// <summary>
  /// ユーザーデータ作成中
  /// </summary>
  private void ContAccessCreateUserData() {
    if ( ComUser.CreateUserDataReq == false ) {
      // Without a creation request this step is skipped, going straight to ACCESS_CUSTOMER_CODE.
      m_MainStepReq = m_MainStep + 1;
      return;
    }

    // ネットワーク監視管理クラスにメッセージを送って通信準備をお願いする
    if ( m_CntMainStep == 0 ) {
      m_NetCreateGameData.Request();
    }

    // 通信成功待ち
    if ( m_NetCreateGameData.ChkSuccess() ) {
      m_MainStepReq = m_MainStep + 1;
    } else if ( m_NetCreateGameData.ChkFailed() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage, true);
    } else if ( m_NetCreateGameData.ChkError() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage, true);
    }
  }

  /// <summary>
  /// カスタマーコード取得中
  /// </summary>
  private void ContAccessGetCode() {
    // ネットワーク監視管理クラスにメッセージを送って通信準備をお願いする
    if ( m_CntMainStep == 0 ) {
      m_NetGetCode.Request();
    }

    // 通信成功待ち
    if ( m_NetGetCode.ChkSuccess() ) {
      // m_MainStep + 1 here is FINISH.
      m_MainStepReq = m_MainStep + 1;
    } else if ( m_NetGetCode.ChkFailed() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetCode.ResultCode, m_NetGetCode.ErrorMessage, true);
    } else if ( m_NetGetCode.ChkError() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetCode.ResultCode, m_NetGetCode.ErrorMessage, true);
    }
  }

  /// <summary>
  /// メイン更新
  /// </summary>
  /// <returns>戻り値 true:終了する, false:継続中</returns>
  public bool ContMain() {
    // ステップのカウントアップを管理
    if ( m_MainStep != m_MainStepReq ) {
      m_MainStep = m_MainStepReq;
      // Resetting to -1 gives the new step's first pass the count 0 that the request handlers
      // check.
      m_CntMainStep = -1;
    }
    Utility.AddCount( ref m_CntMainStep, 1 );

    switch ( m_MainStep ) {
    case eMainStep.INIT_START:
      InitStart();
      break;

    case eMainStep.ACCESS_LOGIN_DORBETOR_ID:
      ContAccessLoginDorbetorId();
      break;

    case eMainStep.ACCESS_LOGIN_UUID:
      ContAccessLoginUuid();
      break;

    case eMainStep.ACCESS_DEBUG_GET_LOGIN_DATA:
      ContAccessDebugGetLoginData();
      break;

    case eMainStep.ACCESS_CREATE_USER_DATA:
      ContAccessCreateUserData();
      break;

    case eMainStep.ACCESS_CUSTOMER_CODE:
      ContAccessGetCode();
      break;

    case eMainStep.FINISH:
      // Rearms INIT_START, so the next call picks the login type again, as happens on each
      // TitleLinkage run.
      m_MainStepReq = eMainStep.INIT_START;
      return true;

    default:
      break;
    }

    return false;
  }
}
