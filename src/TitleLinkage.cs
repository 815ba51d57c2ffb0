/*
 * Runs the title screen's account-linkage flow as a step machine. The caller drives it by calling
 * ContMain once per update until it returns true, and calls ContGuiMain for drawing. Each run
 * first drives the parent's login, then a top menu branches into a password-registration path or a
 * linkage path. Those paths wait on TitleDisp2DLinkage windows or ComAlart alerts, and poll
 * requests on the network objects. Handlers only write m_MainStepReq; ContMain applies it on its
 * next call and resets the per-step counter, so a handler can send its request or open its alert
 * once. Linkage failures of certain codes are counted and timestamped in ComOption, and at the
 * limit they end the flow.
 */
using System;
using UnityEngine;

/// <summary>
/// タイトル連動管理クラス
/// </summary>
public class TitleLinkage {
  // 連動失敗時間１（この時間かつLINKAGE_FAILED_LIMITの回数よりも少ない場合は連動ボタンを表示する）
  private const long LINKAGE_FAILED_TIME1   = 3000L;
  // 連動失敗時間２（この時間かつLINKAGE_FAILED_LIMITの回数以上の場合は連動ボタンを表示しない）
  private const long LINKAGE_FAILED_TIME2   = 10000L;
  // 連動失敗回数（ロック確認含む）
  public const int LANKAGE_FAILED_LIMIT = 5;

  // メインステップ
  public enum eMainStep {
    /// <summary>
    /// Order matters: several handlers advance with m_MainStep + 1. The chains ACCESS_LOGIN_P then
    /// ACCESS_GET_CODE_P then WAIT_PASSWORD1, WAIT_PASSWORD2 then ACCESS_SET_PASS then
    /// WAIT_PASSWORD3, and ACCESS_LOGIN_L through WAIT_LINKAGE3 depend on these values staying
    /// adjacent.
    /// </summary>
    INIT_START = 0,         // 初期値
    ACCESS_LOGIN,           // ログイン
    WAIT_TOP_MENU,          // 選択モード
    ACCESS_LOGIN_P,         // パスワード
    ACCESS_GET_CODE_P,      // カスタマーコード取得
    WAIT_PASSWORD1,         // パスワード入力待ち１
    WAIT_PASSWORD2,         // パスワード入力待ち２
    ACCESS_SET_PASS,        // パスワード登録
    WAIT_PASSWORD3,         // パスワード入力待ち３
    WAIT_PASSWORD4,         // パスワード入力待ち４（間違い）
    ACCESS_LOGIN_L,         // 連動ログイン
    WAIT_LINKAGE1,          // 連動入力待ち１
    WAIT_LINKAGE2,          // 連動入力待ち２
    ACCESS_SET_LINKAGE,     // 連動登録
    WAIT_LINKAGE3,          // 連動入力待ち３
    WAIT_LINKAGE4,          // 連動入力待ち４（エラー）
    WAIT_LINKAGE5,          // 連動入力待ち５（エラー）
    FINISH,                 // 終了
    NUM
  }

  // クラス変数
  private TitleMain             m_TitleMain;        // 親クラス
  private TitleDisp2DLinkage    m_Disp2DLinkage;    // タイトル連動画面管理クラス
  private TitleNetGetCustomerCode   m_NetGetCode;   // カスタマーコード取得
  private TitleNetSetCustomerPass   m_NetSetPass;   // カスタマーパスワード登録
  private TitleNetSetLinkage        m_NetSetLinkage;// ユーザー連動登録

  // パーソナルデータ
  private eMainStep       m_MainStep    = eMainStep.INIT_START;     // メインステップ
  /// <summary>
  /// Next step asked for by a handler; ContMain copies it into m_MainStep only at the start of its
  /// next call, so a change made during a pass takes effect one call later.
  /// </summary>
  private eMainStep       m_MainStepReq = eMainStep.INIT_START;     // メインステップリクエスト
  /// <summary>
  /// Writable from outside through InputPassWord1; ACCESS_SET_PASS sends whatever it holds, and
  /// WAIT_PASSWORD2 empties it on entry.
  /// </summary>
  private string          m_InputPassWord1 = String.Empty;          // パスワード入力１
  private string          m_InputCustomerCode = String.Empty;       // 連動コード
  private string          m_InputPassWord2 = String.Empty;          // パスワード入力２
  /// <summary>
  /// Set on the first pass of WAIT_PASSWORD1 from whether ComUser.CustomerPass is null or empty,
  /// and read outside through PassWordFg.
  /// </summary>
  private bool            m_PassWordFg  = false;                    // パスワード登録済
  /// <summary>
  /// Pass count within the current step; ContMain resets it to -1 on a step change before counting
  /// up, and handlers treat 0 as the step's first pass.
  /// </summary>
  private int             m_CntMainStep = -1;                       // メインステップカウンタ

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public TitleLinkage( TitleMain parent ) {
    m_TitleMain       = parent;

    // 画面管理インスタンス作成
    m_Disp2DLinkage   = new TitleDisp2DLinkage( this );

    // 通信インスタンス作成
    m_NetGetCode      = new TitleNetGetCustomerCode();
    m_NetSetPass      = new TitleNetSetCustomerPass();
    // Unlike the other two requests, this one is built with this instance.
    m_NetSetLinkage   = new TitleNetSetLinkage( this );
  }

  /// <summary>
  /// TitleMainを外部に公開する
  /// </summary>
  /// <value>TitleMainを返す</value>
  public TitleMain TitleMain {
    get { return m_TitleMain; }
  }

  /// <summary>
  /// パスワードが登録済かどうかを外部に公開する
  /// </summary>
  /// <value>パスワードが登録済かどうかを返す</value>
  public bool PassWordFg {
    get { return m_PassWordFg; }
  }

  /// <summary>
  /// 入力したパスワード１を外部に公開する
  /// </summary>
  /// <value>入力したパスワード１を返す</value>
  public string InputPassWord1 {
    get { return m_InputPassWord1; }
    set { m_InputPassWord1 = value; }
  }

  /// <summary>
  /// カスタマーコードを外部に公開する
  /// </summary>
  /// <value>入力したカスタマーコードを返す</value>
  public string InputCustomerCode {
    get { return m_InputCustomerCode; }
    set { m_InputCustomerCode = value; }
  }

  /// <summary>
  /// 入力したパスワード２を外部に公開する
  /// </summary>
  /// <value>入力したパスワード２を返す</value>
  public string InputPassWord2 {
    get { return m_InputPassWord2; }
    set { m_InputPassWord2 = value; }
  }

  /// <summary>
  /// シーン切替に伴って終了する処理を行う
  /// </summary>
  public void ContChangeScene() {
    // 画面管理インスタンス削除
    m_Disp2DLinkage.ContChangeScene();

    // 通信インスタンス削除
    m_NetGetCode      = null;
    m_NetSetPass      = null;
    m_NetSetLinkage   = null;

    // The display is released only after its own ContChangeScene call above. Once these fields are
    // null ContMain cannot run again, while ContGuiMain checks for null and stays callable.
    m_Disp2DLinkage   = null;
    m_TitleMain       = null;
  }

  /// <summary>
  /// TOPメニュー画面
  /// </summary>
  private void ContWaitTopMenu() {
    // The window is driven every pass; a result that matches no case keeps the step, so the menu
    // goes on waiting.
    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.TOP_MENU ) ) {
    case TitleDisp2DLinkage.eLayoutButton.LINKAGE:     // ユーザー連動
      m_MainStepReq = eMainStep.ACCESS_LOGIN_L;
      break;
    case TitleDisp2DLinkage.eLayoutButton.PASSWORD:    // パスワード登録
      m_MainStepReq = eMainStep.ACCESS_LOGIN_P;
      break;
    case TitleDisp2DLinkage.eLayoutButton.CANCEL:      // 戻る
      m_MainStepReq = eMainStep.FINISH;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// ログイン中
  /// </summary>
  private void ContAccessLogin() {
    // Drives the parent's TitleLogin step machine and advances to WAIT_TOP_MENU on the pass it
    // reports completion. Since FINISH resets to INIT_START, every run of this flow calls the
    // login again.
    if ( m_TitleMain.Login.ContMain() ) {
      m_MainStepReq = m_MainStep + 1;
    }
  }

  /// <summary>
  /// カスタマーコード取得通信中
  /// </summary>
  private void ContAccessGetCode() {
    // ネットワーク監視管理クラスにメッセージを送って通信準備をお願いする
    if ( m_CntMainStep == 0 ) {
      // Sent only on the step's first pass; later passes just poll the status checks below.
      m_NetGetCode.Request();
    }

    // 通信成功待ち
    if ( m_NetGetCode.ChkSuccess() ) {
      m_MainStepReq = m_MainStep + 1;
    } else if ( m_NetGetCode.ChkFailed() ) {
      // Failed and error results both open the error page and leave the step unchanged.
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetCode.ResultCode, m_NetGetCode.ErrorMessage, true);
    } else if ( m_NetGetCode.ChkError() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetCode.ResultCode, m_NetGetCode.ErrorMessage, true);
    }
  }

  /// <summary>
  /// パスワード入力１
  /// </summary>
  private void ContWaitPassword1() {
    if ( m_CntMainStep == 0 ) {
      // The registration state is read once on entry. With no stored password the confirmation
      // window is skipped and the flow goes straight to password input.
      if ( ComUser.CustomerPass == null || ComUser.CustomerPass == string.Empty ) {
        m_PassWordFg = false;
      } else {
        m_PassWordFg = true;
      }

      // パスワード未登録なら入力画面へ
      if ( !m_PassWordFg ) {
        m_MainStepReq = eMainStep.WAIT_PASSWORD2;
        return;
      }
    }

    // Reached only when a password exists; SET and RESET both lead to the same input step.
    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.PASSWORD_START2 ) ) {
    case TitleDisp2DLinkage.eLayoutButton.SET:          // パスワードの設定
    case TitleDisp2DLinkage.eLayoutButton.RESET:        // パスワードの再設定
      m_MainStepReq = eMainStep.WAIT_PASSWORD2;
      break;
    case TitleDisp2DLinkage.eLayoutButton.CANCEL:
      m_MainStepReq = eMainStep.FINISH;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// パスワード入力２
  /// </summary>
  private void ContWaitPassword2() {
    if ( m_CntMainStep == 0 ) {
      // Cleared on entry, so text from an earlier attempt is not sent again unless it is
      // re-entered.
      m_InputPassWord1 = String.Empty;
    }

    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.PASSWORD_INPUT ) ) {
    case TitleDisp2DLinkage.eLayoutButton.SET:  // パスワード登録
    case TitleDisp2DLinkage.eLayoutButton.RESET:// パスワード再登録
      // m_MainStep + 1 here is ACCESS_SET_PASS.
      m_MainStepReq = m_MainStep + 1;
      break;

    case TitleDisp2DLinkage.eLayoutButton.CANCEL:
      m_MainStepReq = eMainStep.FINISH;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// カスタマーパスワード登録通信中
  /// </summary>
  private void ContAccessSetPass() {
    if ( m_CntMainStep == 0 ) {
      m_NetSetPass.Request(
        m_InputPassWord1);  // カスタマーパスワード
    }

    // 通信成功待ち
    if ( m_NetSetPass.ChkSuccess() ) {
      // Stored in ComUser only after the request succeeds, which makes a later WAIT_PASSWORD1
      // treat the password as registered.
      ComUser.CustomerPass = m_InputPassWord1;
      m_MainStepReq = m_MainStep + 1;
    } else if ( m_NetSetPass.ChkFailed() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSetPass.ResultCode, m_NetSetPass.ErrorMessage, true);
    } else if ( m_NetSetPass.ChkError() ) {
      // Error code -20220 goes to the WAIT_PASSWORD4 alert; any other error code, like a failed
      // result, opens the error page.
      if ( m_NetSetPass.ResultCode == -20220 ) {
        m_MainStepReq = eMainStep.WAIT_PASSWORD4;
      }
      else {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSetPass.ResultCode, m_NetSetPass.ErrorMessage, true);
      }
    }
  }

  /// <summary>
  /// パスワード入力３
  /// </summary>
  private void ContWaitPassword3() {
    // Only OK is handled, and it ends the flow.
    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.PASSWORD_AFTER ) ) {
    case TitleDisp2DLinkage.eLayoutButton.OK:         // OK
      m_MainStepReq = eMainStep.FINISH;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// パスワード入力４（パスワード間違い）
  /// </summary>
  private void ContWaitPassword4() {
    // The alert is opened once on entry; later passes only poll its button.
    if ( m_CntMainStep == 0 ) {
      // ウィンドウ作成
      ComAlart.SetNormalSWindowOk( ComAlart.eAlartType.ERR_PASSWOED_NO_INPUT );
    }

    ComAlart.eButton btn = ComAlart.GetInputButton();
    switch ( btn ) {
    case ComAlart.eButton.OK:   // もどる
      // Going back to WAIT_PASSWORD1 rechecks ComUser.CustomerPass, which the unsuccessful request
      // left unchanged.
      m_MainStepReq = eMainStep.WAIT_PASSWORD1;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// 連動入力１
  /// </summary>
  private void ContWaitLinkage1() {
    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.LINKAGE_INPUT ) ) {
    case TitleDisp2DLinkage.eLayoutButton.DECIDE: // 決定
      // m_MainStep + 1 here is WAIT_LINKAGE2.
      m_MainStepReq = m_MainStep + 1;
      break;
    case TitleDisp2DLinkage.eLayoutButton.CANCEL:
      m_MainStepReq = eMainStep.FINISH;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// 連動入力２
  /// </summary>
  private void ContWaitLinkage2() {
    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.LINKAGE_AFTER ) ) {
    case TitleDisp2DLinkage.eLayoutButton.OK:         // 決定
      m_MainStepReq = m_MainStep + 1;
      break;
    case TitleDisp2DLinkage.eLayoutButton.BACK:       // もどる
      // BACK returns to code input; WAIT_LINKAGE1 has no entry handling, so InputCustomerCode
      // keeps its value.
      m_MainStepReq = eMainStep.WAIT_LINKAGE1;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// ユーザー連動通信中
  /// </summary>
  private void ContAccessSetLinkage() {
    // ネットワーク監視管理クラスにメッセージを送って通信準備をお願いする
    if ( m_CntMainStep == 0 ) {
      // The request takes no arguments here; the TitleNetSetLinkage instance was built with this
      // object.
      m_NetSetLinkage.Request();
    }

    // 通信成功待ち
    if ( m_NetSetLinkage.ChkSuccess() ) {
      // On success the parent's login flag is cleared before moving to WAIT_LINKAGE3.
      m_TitleMain.Login.LoginFg = false;
      m_MainStepReq = m_MainStep + 1;
    } else if ( m_NetSetLinkage.ChkFailed() ) {
      SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSetLinkage.ResultCode, m_NetSetLinkage.ErrorMessage, true);
    } else if ( m_NetSetLinkage.ChkError() ) {
      // Errors are split by result code. -20229 and -20230 go to the counted failure alert in
      // WAIT_LINKAGE5. -20228, -20232, -20233 and -20234 go to the input alert in WAIT_LINKAGE4.
      // Anything else opens the error page.
      if ( m_NetSetLinkage.ResultCode == -20229 || m_NetSetLinkage.ResultCode == -20230 ) {
        m_MainStepReq = eMainStep.WAIT_LINKAGE5;
      } else if (m_NetSetLinkage.ResultCode == -20228 || m_NetSetLinkage.ResultCode == -20232 || m_NetSetLinkage.ResultCode == -20233 || m_NetSetLinkage.ResultCode == -20234) {
        m_MainStepReq = eMainStep.WAIT_LINKAGE4;
      }
      else {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSetLinkage.ResultCode, m_NetSetLinkage.ErrorMessage, true);
      }
    }
  }

  /// <summary>
  /// 連動入力３
  /// </summary>
  private void ContWaitLinkage3() {
    // Only OK is handled, and it ends the flow.
    switch ( m_Disp2DLinkage.ContMain( TitleDisp2DLinkage.eWindowType.LINKAGE_COMP ) ) {
    case TitleDisp2DLinkage.eLayoutButton.OK:         // OK
      m_MainStepReq = eMainStep.FINISH;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// 連動入力４（コード入力エラー）
  /// </summary>
  private void ContWaitLinkage4() {
    // The alert kind comes from the same result code that routed here; -20234, like any code not
    // listed, falls through to ERR_CUSTOMER_CODE_INPUT_02.
    if (m_CntMainStep == 0) {
      ComAlart.eAlartType alartType;

      // カスタマーコード入力エラーアラートの分割
      if ( m_NetSetLinkage.ResultCode == -20228 ) {
        alartType = ComAlart.eAlartType.ERR_CUSTOMER_CODE_NO_INPUT;
      }
      else if ( m_NetSetLinkage.ResultCode == -20232 ) {
        alartType = ComAlart.eAlartType.ERR_CUSTOMER_CODE_INPUT_00;
      }
      else if ( m_NetSetLinkage.ResultCode == -20233 ) {
        alartType = ComAlart.eAlartType.ERR_CUSTOMER_CODE_INPUT_01;
      }
      else {
        alartType = ComAlart.eAlartType.ERR_CUSTOMER_CODE_INPUT_02;
      }

      // ウィンドウ作成
      ComAlart.SetNormalSWindowOk( alartType );
    }

    ComAlart.eButton btn = ComAlart.GetInputButton();
    switch ( btn ) {
    case ComAlart.eButton.OK:   // もどる
        // Returns to code input without touching the failure count.
        m_MainStepReq = eMainStep.WAIT_LINKAGE1;
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// 連動入力５（エラー）
  /// </summary>
  private void ContWaitLinkage5() {
    // Stays 0 unless the recorded failure series is still inside its time window, in which case it
    // takes the stored count.
    int alartNum = 0;
    if ( m_CntMainStep == 0 ) {
      // 失敗回数の取得
      if ( ChkLinkageFailedTime() ) {
        alartNum = ComOption.LinkageFailedNum;
      }

      // 失敗回数の保存
      if ( alartNum == 0 ) {
        // A 0 starts a new series: the clock is stamped and the count set to 1. Counts 1 to 3 are
        // incremented without restamping, so the window runs from the series' first failure. A
        // count of 4 or more becomes the limit 5 with a fresh stamp, which starts the longer
        // LINKAGE_FAILED_TIME2 window. Example: five failures inside the first window give 1, 2,
        // 3, 4, 5.
        ComOption.LinkageFailedClock = UtilClock.GetDateTime().ToString();
        ComOption.LinkageFailedNum   = 1;
      } else if ( alartNum < (TitleLinkage.LANKAGE_FAILED_LIMIT - 1) ) {
        ComOption.LinkageFailedNum++;
      } else {
        ComOption.LinkageFailedClock = UtilClock.GetDateTime().ToString();
        ComOption.LinkageFailedNum   = TitleLinkage.LANKAGE_FAILED_LIMIT;
      }
      ComOption.ContSave();

      // 失敗回数により表示するアラートの分け
      ComAlart.eAlartType alartType;
      // Count 5 selects ERR_LINK_SEARCH_05, count 4 selects ERR_LINK_SEARCH_04, and counts 1 to 3
      // select ERR_LINK_SEARCH_01.
      if (ComOption.LinkageFailedNum >= TitleLinkage.LANKAGE_FAILED_LIMIT ) {
        alartType = ComAlart.eAlartType.ERR_LINK_SEARCH_05;
      } else if ( ComOption.LinkageFailedNum >= (TitleLinkage.LANKAGE_FAILED_LIMIT - 1) )  {
        alartType = ComAlart.eAlartType.ERR_LINK_SEARCH_04;
      } else {
        alartType = ComAlart.eAlartType.ERR_LINK_SEARCH_01;
      }

      // ウィンドウ作成
      ComAlart.SetNormalSWindowOk( alartType );
    }

    ComAlart.eButton btn = ComAlart.GetInputButton();
    switch ( btn ) {
    case ComAlart.eButton.OK:   // もどる
      // At the limit OK ends the flow instead of going back to code input.
      if ( ComOption.LinkageFailedNum >= TitleLinkage.LANKAGE_FAILED_LIMIT ) {
        // リンク不可画面へ以降
        m_MainStepReq = eMainStep.FINISH;
      } else {
        m_MainStepReq = eMainStep.WAIT_LINKAGE1;
      }
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// 連動失敗回数チェック
  /// </summary>
  /// <returns> true:取得成功, false:取得失敗 </returns>
  public bool ChkLinkageFailedTime() {
    // 文字列が空の場合は失敗
    if ( ComOption.LinkageFailedClock == string.Empty || ComOption.LinkageFailedClock == null ) {
      // No stored clock means no series in progress, so ContWaitLinkage5 starts a new one.
      return false;
    }

    long preTime, postTime;
    // Below the limit, LINKAGE_FAILED_TIME1 is added to the stored clock; at the limit,
    // LINKAGE_FAILED_TIME2 is added. True means that end still lies after UtilClock.GetDateTime().
    // The stored string is the ToString of an earlier GetDateTime value, and a failed parse
    // returns false.
    if ( ComOption.LinkageFailedNum < TitleLinkage.LANKAGE_FAILED_LIMIT ) {
      // クロック取得
      if ( long.TryParse( ComOption.LinkageFailedClock, out preTime ) ) {
        // 現在時間
        preTime = UtilClock.AddDayTime( preTime,TitleLinkage.LINKAGE_FAILED_TIME1);
        postTime = UtilClock.GetDateTime();
        if ( preTime > postTime ) {
          return true;
        }
      }
    } else {
      // クロック取得
      if ( long.TryParse( ComOption.LinkageFailedClock, out preTime ) ) {
        // 現在時間
        preTime = UtilClock.AddDayTime( preTime,TitleLinkage.LINKAGE_FAILED_TIME2);
        postTime = UtilClock.GetDateTime();
        if ( preTime > postTime ) {
          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// メイン更新
  /// </summary>
  /// <returns>戻り値 true:終了する, false:継続中</returns>
  public bool ContMain() {
    // ステップのカウントアップを管理
    if ( m_MainStep != m_MainStepReq ){
      // Resetting to -1 lets the count-up just after leave 0 on the new step's first pass, which
      // the handlers test for.
      m_MainStep    = m_MainStepReq;
      m_CntMainStep = -1;
    }
    Utility.AddCount( ref m_CntMainStep, 1 );

    switch ( m_MainStep ) {
    case eMainStep.INIT_START:
      // INIT_START, ACCESS_LOGIN_P and ACCESS_LOGIN_L do nothing but advance one step, each taking
      // one call.
      m_MainStepReq = m_MainStep + 1;
      break;
    case eMainStep.ACCESS_LOGIN:
      ContAccessLogin();
      break;
    case eMainStep.WAIT_TOP_MENU:
      ContWaitTopMenu();
      break;
    case eMainStep.ACCESS_LOGIN_P:
    case eMainStep.ACCESS_LOGIN_L:
      m_MainStepReq = m_MainStep + 1;
      break;
    case eMainStep.ACCESS_GET_CODE_P:
      ContAccessGetCode();
      break;
    case eMainStep.WAIT_PASSWORD1:
      ContWaitPassword1();
      break;
    case eMainStep.WAIT_PASSWORD2:
      ContWaitPassword2();
      break;
    case eMainStep.ACCESS_SET_PASS:
      ContAccessSetPass();
      break;
    case eMainStep.WAIT_PASSWORD3:
      ContWaitPassword3();
      break;
    case eMainStep.WAIT_PASSWORD4:
      ContWaitPassword4();
      break;
    case eMainStep.WAIT_LINKAGE1:
      ContWaitLinkage1();
      break;
    case eMainStep.WAIT_LINKAGE2:
      ContWaitLinkage2();
      break;
    case eMainStep.ACCESS_SET_LINKAGE:
      ContAccessSetLinkage();
      break;
    case eMainStep.WAIT_LINKAGE3:
      ContWaitLinkage3();
      break;
    case eMainStep.WAIT_LINKAGE4:
      ContWaitLinkage4();
      break;
    case eMainStep.WAIT_LINKAGE5:
      ContWaitLinkage5();
      break;
    case eMainStep.FINISH:
      // Only the request is reset here; the step itself changes to INIT_START at the start of the
      // next call.
      m_MainStepReq = eMainStep.INIT_START;
      return true;
    default:
      break;
    }

    return false;
  }

  /// <summary>
  /// 連動画面のGUI更新
  /// </summary>
  public void ContGuiMain() {
    // The display is null after ContChangeScene, hence the check.
    if ( m_Disp2DLinkage != null )   m_Disp2DLinkage.ContGuiMain();
  }
}
