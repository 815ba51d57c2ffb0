/*
 * Loads a drama script as text through ComLoadBase and splits it into lines: ReqLoadScript builds
 * the path and starts the load, and GetCommandList returns the lines once IsLoaded is true.
 */
using UnityEngine;

using nsDRAMA;

// コマンド情報ロード.
class ScriptCommandInfo : ComLoadBase
{
	//---------------------------------------------------
	/// public functions
	//---------------------------------------------------
	public ScriptCommandInfo(){}

	//----------------------------------------
	/// 
	/// 読み込み開始リクエスト
	/// 
	/// <param name="label">スクリプトのラベル</param>
	//----------------------------------------
	public void ReqLoadScript(string label)
	{
		string file = string.Empty;


		file += "Drama/";

		// Only the first nine characters pick the file, so labels that share them share one
		// script; a shorter label makes Substring throw.
		file += DramaResourceScript.GetScriptFileName( label.Substring(0,9) );
		file += ".bytes";

		ReqLoad( file, true );	// コンテンツ独自のパスを格納
	}

	//----------------------------------------
	/// 
	/// 読み込んだスクリプトを行ごとのコマンドリストで返す
	/// 
	//----------------------------------------
	public string[] GetCommandList()
	{
		if( IsLoaded() == true )
		{
			string text = GetText();
			if( text != null )
			{
				// Splits on '\n' only; the method returns null before loading finishes or when
				// there is no text.
				return text.Split('\n');
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}
}
