/*
 * Runs a comma-separated scenario script held as a string array, walking it one command per
 * GetCmdID call through the shared cursor m_CmdIdx. After loading, PreRunCmd scans the whole
 * script once to record tag positions, the 2D resources it needs and the index where a skip should
 * land, then rewinds the cursor. RunCmd then advances the cursor and hands each line to the
 * processor registered for its command name. A separate step machine, driven once per frame by
 * ContMain, handles init, finish and reset requests. IsInitEnd, IsFinishEnd and IsResetEnd report
 * on it through StepReq.
 */
using System.Collections.Generic;
using nsDRAMA;

public class DramaScenarioManager {
	public enum eFINISH_TYPE {
		NORMAL,		// 済ませて先に進める
		FADE_IN,	// インのフェードが終わるまで待ってから先に進める
		FADE_OUT,	// アウトのフェードが終わるまで待ってから先に進める
	}

	/// <summary>
	/// Filled by PreRunCmd with the index of each TAG line; if a name repeats, the first index is
	/// kept.
	/// </summary>
	private Dictionary<string,int> m_TagInfoList;				// 名前-行No

	/// <summary>
	/// Keyed by resource label; each value is "TYPE,label", such as "LOAD_BG,room" or "BG,room".
	/// </summary>
	private Dictionary<string,string> m_Load2DList;		// LOAD系コマンドの名前リスト

	private ScriptCmdCallbackListBase m_CommandList;	// 各コマンドごとの処理リスト

	private ScriptCommandInfo m_CommandInfo;					// 対象シナリオの情報
	private string m_PackFileName;						// パック名

	private int m_StepCnt = -1;							// 状態遷移カウンタ
	private int m_CmdIdx = -1;							// シナリオのインデックス
	/// <summary>
	/// Set by PreRunCmd at each END; RunCmd jumps here when a skip is requested.
	/// </summary>
	private int m_FinalCmdIdx = -1;						// 一番最後のコマンドインデックス

	private enum eSTEP {								// ステップ
		NONE = 0,						// なにもしてない
		INIT_START,						// 初期化/開始
	    INIT_WAIT,						// 初期化/待ち
		MAIN_LOOP,						// メインループ
		EXIT_START,						// 終了/開始
		EXIT_WAIT,						// 終了/待ち
		RESET_START,						// リセット/開始
		RESET_WAIT,						// リセット/待ち
		NUM
	};
	private eSTEP m_Step;									// ステップ
	private eSTEP m_StepReq;								// ステップ要求

	private bool m_ReqInitFlg;							// 初期化要求
	private bool m_ReqFinishFlg;							// 終了要求
	private bool m_ReqResetFlg;							// リセット要求
	private eFINISH_TYPE m_FinishType;					// 終了タイプ

	/// <summary>
	/// Copied from m_CommandInfo only when loading reaches COMP; null until then and after
	/// ReqLoadScenario.
	/// </summary>
	private string[] m_CmdList;							// コマンドリスト

	public DramaScenarioManager( ScriptCmdCallbackListBase list )
	{
		m_TagInfoList = new Dictionary<string,int>();
		m_Load2DList = new Dictionary<string,string>();
		m_CommandInfo = new ScriptCommandInfo();
		m_CommandList = list;
	}
	private eSTEP Step{
		get{
			return m_Step;
		}
		set{
			m_Step = value;
		}
	}
	private eSTEP StepReq{
		get{
			return m_StepReq;
		}
		set{
			m_StepReq = value;
		}
	}

	/// <summary>
	/// Drops the callback list, the scenario info and both tables.
	/// </summary>
	public void ContChangeScene()
	{
		m_CommandList = null;
		m_CommandInfo = null;
		m_Load2DList = null;
		m_TagInfoList = null;
	}

	/// <summary>
	/// Resets the counter to -1 when a new step takes effect, so the AddCount below starts the
	/// step's count again; the NONE step does nothing.
	/// </summary>
	public void ContMain()
	{
		if (Step != StepReq){
			Step = StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		switch( Step ){
		case eSTEP.INIT_START:		initStart();	break;
		case eSTEP.INIT_WAIT:		initWait();	break;
		case eSTEP.MAIN_LOOP:		mainLoop();	break;
		case eSTEP.EXIT_START:		exitStart();	break;
		case eSTEP.EXIT_WAIT:		exitWait();	break;
		case eSTEP.RESET_START:		resetStart(); break;
		case eSTEP.RESET_WAIT:		resetWait();	break;
		}
	}

	// タグ情報管理機能
	private void clearTagList(){
		m_TagInfoList.Clear();
	}
	/// <summary>
	/// Returns false and keeps the old index when the name is already registered.
	/// </summary>
	private bool regTagValue( string name, int line_no ){
		if (m_TagInfoList.ContainsKey(name)) return false;	// すでに登録済み

		m_TagInfoList[name] = line_no;
		return true;		// 正しく登録できた
	}
	private int getTagValue( string name ){
		int ret;
		if (m_TagInfoList.TryGetValue(name,out ret)) return ret;

		return -1;
	}

	/// <summary>
	/// Only queues INIT_WAIT; the next ContMain moves into it, and the step after that reaches
	/// MAIN_LOOP.
	/// </summary>
	private void initStart()
	{
		clearTagList();
		m_Load2DList.Clear();

		StepReq = eSTEP.INIT_WAIT;
	}
	/// <summary>
	/// Clearing both flags here lets SetFinish and SetReset be accepted again.
	/// </summary>
	private void initWait()
	{
		m_ReqResetFlg = false;
		m_ReqFinishFlg = false;

		StepReq = eSTEP.MAIN_LOOP;
	}
	/// <summary>
	/// Rewrites its own step each frame, so ContMain calls it again until the chosen fade reports
	/// done; with NORMAL it goes straight to EXIT_WAIT.
	/// </summary>
	private void exitStart(){
		StepReq = eSTEP.EXIT_START;		// リセット終了で復活する

		if (m_FinishType == eFINISH_TYPE.FADE_IN){
			if (!Fader.ChkFadeIn()) return;	// フェイド終了待ち
		}else if (m_FinishType == eFINISH_TYPE.FADE_OUT){
			if (!Fader.ChkFadeOut()) return;	// フェイド終了待ち
		}
		
		StepReq = eSTEP.EXIT_WAIT;
	}
	/// <summary>
	/// Returns the machine to NONE, which makes IsFinishEnd true.
	/// </summary>
	private void exitWait(){
		Step = eSTEP.NONE;
		StepReq = eSTEP.NONE;
		m_StepCnt = -1;

		m_ReqInitFlg = false;
		m_ReqResetFlg = false;
	}
	private void resetStart(){
		StepReq = eSTEP.RESET_WAIT;
	}
	/// <summary>
	/// A reset is a re-init: this reaches MAIN_LOOP by way of INIT_WAIT.
	/// </summary>
	private void resetWait(){
		initStart();
	}
	private void mainLoop()
	{
	}

	/// <summary>
	/// Ignored while an init or reset is already pending.
	/// </summary>
	public void InitStart(){
		if (!m_ReqInitFlg && !m_ReqResetFlg){
			m_ReqInitFlg = true;
			initStart();
		}
	}
	/// <summary>
	/// Becomes true as soon as initWait has queued MAIN_LOOP, one frame before Step itself changes.
	/// </summary>
	public bool IsInitEnd(){
		return (StepReq == eSTEP.MAIN_LOOP);
	}
	public void SetFinish( eFINISH_TYPE type=eFINISH_TYPE.NORMAL ){
		if (!m_ReqFinishFlg && !m_ReqResetFlg){
			m_ReqFinishFlg = true;
			m_FinishType = type;
			exitStart();
		}
	}
	public bool IsFinishEnd(){
		return (StepReq == eSTEP.NONE);
	}
	/// <summary>
	/// Also blocks InitStart and SetFinish until initWait clears the flag.
	/// </summary>
	public void SetReset(){
		if (!m_ReqResetFlg){
			m_ReqResetFlg = true;
			resetStart();
		}
	}
	public bool IsResetEnd(){
		return (StepReq == eSTEP.MAIN_LOOP);
	}
	

	// シナリオ・コマンド再生用

	public void SetScriptCmdCallbackList( ScriptCmdCallbackListBase list ) {
		m_CommandList = list;
	}

	/// <summary>
	/// Needs the cursor at -1, as left by ReqLoadScenario, so that list_count matches m_CmdIdx for
	/// each line; the cursor is left at -1 again at the end.
	/// </summary>
	public bool PreRunCmd()
	{
		if (! IsLoadedScenario() ) return false;
		
		List<string> msgFlList = new List<string>();
		int msgFlCnt = 0;
		string prevCmd = string.Empty;

		clearTagList();
		m_Load2DList.Clear();

		if (m_CmdList != null)
		{
		for (int list_count=0; list_count<m_CmdList.Length; list_count++) {
			string cmd_id = GetCmdID();
			if (cmd_id == "TAG") {
				string[] info = GetCmdInfo().Split(',');
				// A line such as "TAG,loop" is stored with its own index.
				regTagValue( info[1], list_count );
			}else if (cmd_id == "TALK_OPEN" || cmd_id == "TALK_MSG" || cmd_id == "TEXT_OPEN" || cmd_id == "TEXT_MSG") {
				string[] info = GetCmdInfo().Split(',');	// [1]メッセージ
				msgFlList.Add( info[1] );
				msgFlCnt++;
			}else if (cmd_id == "LOAD_BG") {
				string[] info = GetCmdInfo().Split(',');	// [1]ラベル
				m_Load2DList[ info[1] ] = cmd_id + ","+ info[1];
			}else if (cmd_id == "LOAD_2D") {
				string[] info = GetCmdInfo().Split(',');	// [1]ラベル
				m_Load2DList[ info[1] ] = cmd_id + ","+ info[1];
			}else if (cmd_id == "LOAD_2D_CHARA") {
				string[] info = GetCmdInfo().Split(',');	// [1]ラベル
				m_Load2DList[ info[1] ] = cmd_id + ","+ info[1];
			}else if (cmd_id == "SET_BG") {
				string[] info = GetCmdInfo().Split(',');	// [1]ラベル
				// An earlier LOAD_BG entry for the same label is kept; anything else becomes
				// "BG,label".
				if (m_Load2DList.ContainsKey( info[1] )) {
					if (m_Load2DList[ info[1] ].Split(',')[0] != "LOAD_BG") {
						m_Load2DList[ info[1] ] = "BG,"+ info[1];
					}
				}else{
					m_Load2DList[ info[1] ] = "BG,"+ info[1];
				}
			}else if (cmd_id == "ATTACH_2D") {
				// ATTACH_2D and SET_2D_CHARA take their label from field 3 rather than field 1.
				string[] info = GetCmdInfo().Split(',');	// [3]ラベル
				if (m_Load2DList.ContainsKey( info[3] )) {
					if (m_Load2DList[ info[3] ].Split(',')[0] != "LOAD_2D") {
						m_Load2DList[ info[3] ] = "2D,"+ info[3];
					}
				}else{
					m_Load2DList[ info[3] ] = "2D,"+ info[3];
				}
			}else if (cmd_id == "SET_2D" || cmd_id == "ARROW_2D") {
				string[] info = GetCmdInfo().Split(',');	// [1]ラベル
				if (m_Load2DList.ContainsKey( info[1] )) {
					if (m_Load2DList[ info[1] ].Split(',')[0] != "LOAD_2D") {
						m_Load2DList[ info[1] ] = "2D,"+ info[1];
					}
				}else{
					m_Load2DList[ info[1] ] = "2D,"+ info[1];
				}
			}else if (cmd_id == "SET_2D_CHARA") {
				string[] info = GetCmdInfo().Split(',');	// [3]ラベル
				if (m_Load2DList.ContainsKey( info[3] )) {
					if (m_Load2DList[ info[3] ].Split(',')[0] != "LOAD_2D_CHARA") {
						m_Load2DList[ info[3] ] = "2DC,"+ info[3];
					}
				}else{
					m_Load2DList[ info[3] ] = "2DC,"+ info[3];
				}
			}else if (cmd_id == "END") {
				// A fade directly before END is kept in the skip. Example: FADE_OUT at 9 and END
				// at 10 give 8; RunCmd jumps to 8, and GetCmdID then advances to 9, so the fade
				// still runs.
				if (prevCmd == "FADE_IN" || prevCmd == "FADE_OUT") {
					m_FinalCmdIdx = m_CmdIdx - 2;
				}else{
					m_FinalCmdIdx = m_CmdIdx - 1;
				}
			} else if (cmd_id == "TERM") {
				break;
			}
			prevCmd = cmd_id;
		}
		}
		m_CmdIdx = -1;
		return true;
	}

	/// <summary>
	/// Each call advances the cursor by one line. Lines whose names are not registered come back as
	/// "ERROR", which has no processor, so they return SYNC. InitProc selects InitProcCmd over
	/// MainProcCmd.
	/// </summary>
	public ScriptCmdProcBase.EnNEXT_PROC RunCmd( DramaManager manager,  bool InitProc, bool cancelFg )
	{
		if (cancelFg && m_CmdIdx < m_FinalCmdIdx) {
			m_CmdIdx = m_FinalCmdIdx;
		}

		string cmd_id = GetCmdID();
		string info   = GetCmdInfo();

		ScriptCmdProcBase proc = m_CommandList.GetScriptCmdProcBase( cmd_id );
		if (proc!=null) {
			// Processor instances are shared, so the manager is set again before each call.
			proc.SetDramaManager(manager);

			if (InitProc) {
				return( proc.InitProcCmd( info ) );
			}else{
				return( proc.MainProcCmd( info ) );
			}
		}else{
			ScriptCmdInfoBase unsp_info = new ScriptCmdInfoBase( info, ScriptCmdInfoBase.EnSUPPORT.UNSUPPORTED );

		}
		return( ScriptCmdProcBase.EnNEXT_PROC.SYNC );
	}

	public void ReqLoadScenario( string label )
	{
		m_CommandInfo.ReqLoadScript( label );
		m_CmdList = null;
		m_CmdIdx = -1;
	}
	/// <summary>
	/// Returns true for any finished load, including a failed one; callers use IsLoadedError to
	/// tell the two apart.
	/// </summary>
	public bool IsLoadedScenario()
	{
		if (m_CommandInfo.IsLoaded()){
			if (m_CommandInfo.GetLoadState() == ComLoadBase.EnLOAD_STATE.COMP){
				m_CmdList = m_CommandInfo.GetCommandList();
			}
			return true;
		}
		return false;
	}
	public bool IsLoadedError()
	{
		if (m_CommandInfo.IsLoaded()){
			switch (m_CommandInfo.GetLoadState()) {
			case ComLoadBase.EnLOAD_STATE.LOAD_ERR:
			case ComLoadBase.EnLOAD_STATE.INIT_ERR:
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Always advances the cursor first. A first field of one character or none, or one starting
	/// with "#", counts as a comment.
	/// </summary>
	public string GetCmdID()
	{
		m_CmdIdx++;
		if (m_CmdList==null) return "ERROR";
		if (m_CmdList.Length <= m_CmdIdx) return "ERROR";
		string[] info_list = m_CmdList[ m_CmdIdx ].Split(',');
		if (info_list[0].Length <= 1) return "COMMENT";
		if (info_list[0].Substring(0,1) == "#") return "COMMENT";

		if (m_CommandList.GetScriptCmdProcBase( info_list[0] ) != null){
			return( info_list[0] );
		}else{
			return( "ERROR" );
		}
	}
	/// <summary>
	/// Returns " " when the cursor is out of range.
	/// </summary>
	public string GetCmdInfo()
	{
		if (m_CmdList != null && 0 <= m_CmdIdx && m_CmdIdx < m_CmdList.Length){
			return m_CmdList[ m_CmdIdx ];
		}
		return " ";
	}
	public void SetScriptTagJump( string name ) {
		int line_no = getTagValue( name );
		if (0 <= line_no) {
			// Sets the index one before the tag, so the next GetCmdID lands on the TAG line
			// itself; unknown names (-1) leave the cursor unchanged.
			m_CmdIdx = line_no - 1;
		}
	}

	public string[] GetVoiceNameList() {
		if (m_CmdList == null) return null;

		List<string> nameList = new List<string>();

		// Rescans from the start, then restores the cursor so that playback continues where it
		// was.
		int cmdIndex = m_CmdIdx;
		m_CmdIdx = -1;
		for (int list_count=0; list_count<m_CmdList.Length; list_count++) {
			string cmd_id = GetCmdID();
			if (cmd_id == "TALK_OPEN" || cmd_id == "TALK_MSG" || cmd_id == "TEXT_OPEN" || cmd_id == "TEXT_MSG") {
				string[] info = GetCmdInfo().Split(',');	// [1]メッセージ,[2]呼び出しバインダ
				nameList.Add( info[1] );
			}else if (cmd_id == "SE") {
				string[] info = GetCmdInfo().Split(',');	// [1]boy01(PACK_ABC_DEF_GHI) 二人称+SE名(+PACKのとき Underscore付きでパック名)
				// "SE,PACK_abc" adds "abc"; SE names without the prefix are skipped.
				if (info[1].StartsWith( "PACK_" )) {
					nameList.Add( info[1].Substring("PACK_".Length) );
				}
			}else if (cmd_id == "TERM") {
				break;
			}
		}
		m_CmdIdx = cmdIndex;

		return nameList.ToArray();
	}

	/// <summary>
	/// Returns the "TYPE,label" values, not the labels, in dictionary enumeration order.
	/// </summary>
	public string[] GetLoad2DLabelList() {
		string[] labelList = new string[ m_Load2DList.Count ];

		int i = 0;
		foreach (string label in m_Load2DList.Values) {
			labelList[ i ] = label;
			i++;
		}

		return labelList;		
	}

	public string[] GetPartVoiceNameList() {
		if (m_CmdList == null) return null;

		List<string> nameList = new List<string>();

		// Saves and restores the cursor just as GetVoiceNameList does.
		int cmdIndex = m_CmdIdx;
		m_CmdIdx = -1;
		for (int list_count=0; list_count<m_CmdList.Length; list_count++) {
			string cmd_id = GetCmdID();
			if (cmd_id == "PART_VOICE") {
				string[] info = GetCmdInfo().Split(',');		// [1]ボイス名
				nameList.Add( info[1] );
			}else if (cmd_id == "TERM") {
				break;
			}
		}
		m_CmdIdx = cmdIndex;

		return nameList.ToArray();
	}
}
