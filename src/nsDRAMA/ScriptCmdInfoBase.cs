/*
 * Parses one comma-separated script line into indexed fields, with field 0 holding the command
 * name and fields from 1 up holding parameters. It also defines the processor base class that the
 * scenario manager calls with the raw line, plus the processors for flow control. RunCmd injects a
 * DramaManager before every call; the accessor properties read the sub-managers through it. The
 * processors for IF and JUMP move the scenario cursor through SetScriptTagJump.
 */
using System;
using UnityEngine;

namespace nsDRAMA {
public class ScriptCmdInfoBase {
	public enum EnSUPPORT {
	    EFFECTIVE,			// 有効
	    UNDER_CONSTRUCTION,	// 対応中
		UNSUPPORTED,		// 未対応
	}

	private string[] m_cmd_str;

	public ScriptCmdInfoBase ( string data, EnSUPPORT state ) {
		// Keeps every field except the last. Example: "WAIT,2,true," splits into four fields, of
		// which "WAIT", "2" and "true" are kept.
		string[] ary = data.Split(',');
		m_cmd_str = new string[ ary.Length - 1 ];
		for (int i=0; i<m_cmd_str.Length; i++) {
			m_cmd_str[i] = ary[i];
		}
	}
	public int GetElementNum() {
		if (m_cmd_str==null) return 0;
		if (m_cmd_str.Length == 0) return 0;
		return m_cmd_str.Length;
	}
	/// <summary>
	/// Field 0 is the command, so a line with three kept fields has 2 parameters.
	/// </summary>
	public int GetParamNum() {
		int info_num = GetElementNum();
		if (info_num <= 1) return 0;

		return info_num - 1;
	}
	/// <summary>
	/// Returns null for an index past the end.
	/// </summary>
	public string GetElement( int no ) {
		if (GetElementNum() <= no) return null;

		return m_cmd_str[ no ];
	}
	public string GetCommand() {
		return GetElement(0);
	}
	public string GetParamString( int no ) {
		return GetElement(no);
	}
	/// <summary>
	/// Empty or missing fields return the default; other text goes to int.Parse, which throws on
	/// non-numeric input.
	/// </summary>
	public int GetParamInt(int no, int def=0) {
		string param = GetElement(no);
		if (param == null || param == string.Empty) return def;

		return(int.Parse( param ));
	}
	public float GetParamFloat(int no, float def=0f) {
		string param = GetElement(no);
		if (param == null || param == string.Empty) return def;

		// The invariant culture makes "1.5" parse the same whatever the device locale.
		return(float.Parse(param, System.Globalization.CultureInfo.InvariantCulture));
	}
	public bool GetParamBool(int no, bool def=false) {
		string param = GetElement(no);
		if (param == null || param == string.Empty) return def;

		// Only "TRUE" and "true" are true; "True" or "1" give false.
		if (param == "TRUE" || param == "true") return true;
		return false;
	}
};

public class ScriptCmdProcBase
{
	public enum EnNEXT_PROC {
		SYNC,
		NEXT,
		START,
		WAIT, FADE, WINDOW, SLEEP, LOAD_MSG,
		TERM,
		ERROR
	};

	private DramaManager m_DramaMgr;
	
	public ScriptCmdProcBase()
	{
	}
	
	/// <summary>
	/// Null until SetDramaManager runs, which RunCmd does before each call.
	/// </summary>
	public DramaManager DramaMgr {
		get { return m_DramaMgr; }
	}
	public DramaDisp2DManager Disp2DMgr {
		get { return DramaMgr.Disp2DMgr; }
	}
	public DramaMessageManager MessageMgr {
		get { return DramaMgr.MsgMgr; }
	}
	public DramaScenarioManager ScenarioMgr {
		get { return DramaMgr.ScenarioMgr; }
	}
	public DramaSoundManager SoundMgr {
		get { return DramaMgr.SoundMgr; }
	}
	public DramaVariable Variable {
		get { return DramaMgr.Variable; }
	}

	public void SetDramaManager( DramaManager manager ) { 
		m_DramaMgr = manager; 
	}

	/// <summary>
	/// Both phases default to SYNC, so a subclass overrides only the phase it acts in.
	/// </summary>
	public virtual EnNEXT_PROC InitProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.UNSUPPORTED );
		return(EnNEXT_PROC.SYNC);
	}
	public virtual EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.UNSUPPORTED );
		return(EnNEXT_PROC.SYNC);
	}
}

public class ScriptCmdInfo : ScriptCmdInfoBase {
	public ScriptCmdInfo ( string data, EnSUPPORT state ): base ( data, state )
	{
	}

	public float wait_frame {
		get { return( GetParamFloat( 1, 0.0f ) ); }
	}
};

public class ScriptCmdProc_COMMENT  : ScriptCmdProcBase
{
	public ScriptCmdProc_COMMENT ()
	{
	}

	public override EnNEXT_PROC InitProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		return(EnNEXT_PROC.SYNC);
	}
	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		return(EnNEXT_PROC.SYNC);
	}
}

///// 全体←→個別シーン
public class ScriptCmdProc_VERSION  : ScriptCmdProcBase
{
	public ScriptCmdProc_VERSION ()
	{
	}

	public override EnNEXT_PROC InitProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		return(EnNEXT_PROC.SYNC);
	}
}

public class ScriptCmdProc_START  : ScriptCmdProcBase
{
	public ScriptCmdProc_START ()
	{
	}

	public override EnNEXT_PROC InitProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		// Sets DramaMgr.InitProcMode to false and returns START to the caller.
		DramaMgr.InitProcMode = false;
		return(EnNEXT_PROC.START);
	}
}

public class ScriptCmdProc_END  : ScriptCmdProcBase
{
	public ScriptCmdProc_END ()
	{
	}

	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		return(EnNEXT_PROC.SYNC);
	}
}

///// ウェイト
public class ScriptCmdProc_WAIT  : ScriptCmdProcBase
{
	public ScriptCmdProc_WAIT ()
	{
	}

	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );

		// Converts seconds to frames minus one. Example: 0.5 with a frame rate of 60 gives 29.
		DramaMgr.WaitFrame = (int)(info.wait_frame*AppEnv.GetFrameRate()) - 1;
		// The count check ensures field 2 exists before it is read as the cancel flag.
		if (2 <= info.GetParamNum() && info.GetParamBool(2)) {
			DramaMgr.WaitCancelFg = true;
		}

		return(EnNEXT_PROC.WAIT);
	}
}

public class ScriptCmdProc_TERM  : ScriptCmdProcBase
{
	public ScriptCmdProc_TERM ()
	{
	}

	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		return(EnNEXT_PROC.TERM);
	}
}

///// スリープ
public class ScriptCmdProc_SLEEP  : ScriptCmdProcBase
{
	public ScriptCmdProc_SLEEP ()
	{
	}

	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		DramaMgr.Sleep = true;
		// Result becomes the optional parameter 1, or -1 when it is absent.
		Variable.Result = -1;
		if( 1 <= info.GetParamNum() ){
			Variable.Result = info.GetParamInt( 1 );
		}
		return(EnNEXT_PROC.SLEEP);
	}
}

public class ScriptCmdProc_TAG  : ScriptCmdProcBase
{
	public ScriptCmdProc_TAG ()
	{
	}

	/// <summary>
	/// No work at run time; PreRunCmd already recorded the tag position.
	/// </summary>
	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );

		return( EnNEXT_PROC.SYNC );
	}
}

public class ScriptCmdProc_IF : ScriptCmdProcBase
{
    public ScriptCmdProc_IF ()
    {
    }

    /// <summary>
    /// Long form: "IF,RESULT,&gt;=,3,done," compares Result with 3 and jumps to "done". Short form:
    /// "IF,RESULT,3,done," tests only for equality. COM_BOOL and COM_STR accept only the short
    /// form. A false test still returns SYNC, and playback continues on the next line.
    /// </summary>
    public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
        ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );

        int param_count = info.GetParamNum();
        if (param_count < 3) {
            return EnNEXT_PROC.ERROR;
        }

        string varName = info.GetParamString(1);
        if (varName == "RESULT") {
            if (param_count >= 4) {
                int val = info.GetParamInt(3);
                
                switch (info.GetParamString(2)) {    // 比較演算子
                case "==": if (Variable.Result == val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case ">=": if (Variable.Result >= val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case "<=": if (Variable.Result <= val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case ">":  if (Variable.Result >  val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case "<":  if (Variable.Result <  val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                default:
                    return EnNEXT_PROC.ERROR;
                }                
            } else {
                int val = info.GetParamInt(2);
                if (Variable.Result == val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(3) ); }
            }
        } else if (varName == "COM_BOOL") {
            if (param_count >= 4) {
                return EnNEXT_PROC.ERROR;
            } else {
                bool val = info.GetParamBool(2);
                if (Variable.ComBool == val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(3) ); }
            }
        } else if (varName == "COM_INT") {
            if (param_count >= 4) {
                int val = info.GetParamInt(3);
                
                switch (info.GetParamString(2)) {    // 比較演算子
                case "==": if (Variable.ComInt == val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case ">=": if (Variable.ComInt >= val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case "<=": if (Variable.ComInt <= val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case ">":  if (Variable.ComInt >  val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                case "<":  if (Variable.ComInt <  val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(4) ); } break;
                default:
                    return EnNEXT_PROC.ERROR;
                }    
            } else {
                int val = info.GetParamInt(2);
                if (Variable.ComInt == val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(3) ); }
            }
        } else if (varName == "COM_STR") {
            if (param_count >= 4) {
                return EnNEXT_PROC.ERROR;
            } else {
                string val = info.GetParamString(2);

                if (Variable.ComStr == val) { ScenarioMgr.SetScriptTagJump( info.GetParamString(3) ); }
            }
        } else {
            return EnNEXT_PROC.ERROR;
        }
        
        return( EnNEXT_PROC.SYNC );
    }

}

public class ScriptCmdProc_JUMP  : ScriptCmdProcBase
{
	public ScriptCmdProc_JUMP ()
	{
	}

	public override EnNEXT_PROC MainProcCmd( string cmd_str ) {
		ScriptCmdInfo info = new ScriptCmdInfo( cmd_str, ScriptCmdInfoBase.EnSUPPORT.EFFECTIVE );
		// With no tag name this returns ERROR; an unknown tag leaves the cursor unchanged.
		if (info.GetParamNum()<1) {
			return EnNEXT_PROC.ERROR;
		}
		ScenarioMgr.SetScriptTagJump( info.GetParamString(1) );

		return( EnNEXT_PROC.SYNC );
	}
}
}
