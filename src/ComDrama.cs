using UnityEngine;

/// <summary>
/// Static facade over ComUpdate.Instance.DramaMgr; m_PlayFlg and m_PlayId track the last started
/// drama here, separately from the manager's own state.
/// </summary>
public static class ComDrama
{
    static bool	m_PlayFlg = false;
	static string m_PlayId = string.Empty;

	public enum eQUEST_TYPE {
		BATTLE_BEFORE,
		BATTLE_AFTER_SUCCESS,
		BATTLE_AFTER_FAILURE,
	}

	/// <summary>
	/// ドラマ用クラスインスタンス取得
	/// </summary>
	/// <value>The drama member.</value>
	static DramaManager DramaMgr { get { return ComUpdate.Instance.DramaMgr; } }
    /// <summary>
    /// ドラマ用クラスインスタンス存在確認用
    /// </summary>
    /// <value><c>true</c> if is drama mgr; otherwise, <c>false</c>.</value>
	static bool IsDramaMgr  { get { return DramaMgr != null; } }
	/// <summary>
	/// Holds the pack name passed to the last successful DramaStart, or empty after Reset or
	/// DramaReset.
	/// </summary>
	static public string PlayId { get { return m_PlayId; } }

	static public bool IsLoadingFg { get { if( IsDramaMgr ){ return DramaMgr.IsLoadingFg; } return false; } }
	/// <summary>
	/// 再生中フラグ
	/// </summary>
	static public bool PlayFlg { get { return m_PlayFlg; } }
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	static public void Reset()
	{
		m_PlayFlg = false;
		m_PlayId = string.Empty;
	}

    /// <summary>
    /// ドラマ側初期化処理開始指示
    /// </summary>
	static public void InitStart()
	{
		// Calls InitStart only while the manager reports init not finished, so repeated calls do
		// not restart initialisation.
		if( IsDramaMgr ){
			if( DramaMgr.IsInitEnd() == false ){
				DramaMgr.InitStart();
			}
		}
	}

    /// <summary>
    /// ドラマ側が初期化完了したか確認
    /// </summary>
    /// <returns><c>true</c>, if init end was ised, <c>false</c> otherwise.</returns>
	static public bool IsInitEnd()
	{
		if( IsDramaMgr ){
			return DramaMgr.IsInitEnd();
		}
		return false;
	}

	/// <summary>
	/// 村用のサウンドを設定
	/// </summary>
	/// <param name="sound">Sound.</param>
	static public void SetSound( VillageSoundMain sound = null )
	{
		if( IsDramaMgr ){
			DramaMgr.SoundBgmMgr = sound;
		}
	}

	/// <summary>
	/// チュートリアル用のサウンドを設定
	/// </summary>
	/// <param name="sound">Sound.</param>
	static public void SetSoundTuto( TutorialSoundMain sound = null )
	{
		if( IsDramaMgr ){
			DramaMgr.SoundBgmMgrTuto = sound;
		}
	}

	/// <summary>
	/// ボイス用のサウンドを設定
	/// </summary>
	/// <param name="voice">Voice.</param>
	static public void SetSoundVoice( EasySound voice = null )
	{
		if( IsDramaMgr ){
			// A null argument releases the current voice before clearing it; a non-null argument
			// replaces the old voice without calling Release on it.
			if( DramaMgr.SoundVoiceMgr != null
			&& voice == null
			){
				//	通常ボイス　解放
				DramaMgr.SoundVoiceMgr.Release();
			}
			DramaMgr.SoundVoiceMgr = voice;
		}
	}

    /// <summary>
    /// 指定のドラマがドラマデータ一覧に有るかチェック
    /// </summary>
    /// <returns><c>true</c>, if drama play data was ised, <c>false</c> otherwise.</returns>
    /// <param name="questNo">Quest no.</param>
    /// <param name="type">Type.</param>
	static public bool IsDramaPlayData( string questNo, eQUEST_TYPE type )
	{
		if( IsDramaMgr ){
			nsDRAMA.DramaExecList	list = DramaResourceExec.GetInfoList( questNo );
			if( list == null ){
				return false;
			}

			// The enum value is used as the index into the quest's drama id list, so the enum
			// order must match that list's order.
			if( list.GetDramaId((int)type) != null ){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 再生許可フラグを設定
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	static public void SetDisp( bool enable )
	{
		if( IsDramaMgr ){
			DramaMgr.SetDisp( enable );
		}
	}

    /// <summary>
    /// ドラマ再生開始
    /// </summary>
    /// <returns><c>true</c>, if start was dramaed, <c>false</c> otherwise.</returns>
    /// <param name="packName">Pack name.</param>
    /// <param name="cancelFg">If set to <c>true</c> cancel fg.</param>
	static public bool DramaStart( string packName, bool cancelFg, DramaVariable var = null, Render2DManager.eLayer layer = Render2DManager.eLayer.CEN_TOP )
	{
		// A null or empty pack name returns false before any manager call, which also covers a
		// quest with no drama for the given type.
		if( packName == null
		||  packName == string.Empty 
		){
			return false;
		}

		// Unlike the other members, this does not check IsDramaMgr, so a missing manager fails
		// here instead of returning false.
		DramaMgr.Startup( packName, cancelFg, layer, var );
		DramaMgr.SetDisp( true );
		DramaMgr.Play();
		// The flag is set only after Startup, SetDisp and Play, and it gates IsDramaPlayStart and
		// IsDramaPlayEnd.
		m_PlayFlg = true;
		m_PlayId = packName;
		return true;
	}

	static public bool DramaStart( string questNo, eQUEST_TYPE type, bool cancelFg, DramaVariable var = null, Render2DManager.eLayer layer = Render2DManager.eLayer.CEN_TOP ) {
		if( IsDramaMgr ){
			nsDRAMA.DramaExecList	list = DramaResourceExec.GetInfoList( questNo );
			if( list == null ){
				return false;
			}
			return DramaStart( list.GetDramaId((int)type), cancelFg, var, layer );
		}
		return false;
	}

    /// <summary>
    /// ドラマ再生開始確認
    /// </summary>
    /// <returns><c>true</c>, if drama play start was ised, <c>false</c> otherwise.</returns>
	static public bool IsDramaPlayStart()
	{
		// Returns false until DramaStart has run, so state left over in the manager is not
		// reported as a new playback.
		if( IsDramaMgr 
		&&	m_PlayFlg	== true
		){
			return DramaMgr.IsPlayStart;
		}
		return false;
	}

    /// <summary>
    /// ドラマ再生終了確認
    /// </summary>
    /// <returns><c>true</c>, if drama play end was ised, <c>false</c> otherwise.</returns>
	static public bool IsDramaPlayEnd()
	{
		if( IsDramaMgr 
		&&	m_PlayFlg	== true
        ){
            return DramaMgr.PlayEnd;
		}
        return false;
    }

    /// <summary>
    /// ドラマ再生リセット
    /// </summary>
    static public void DramaReset()
    {
		if( IsDramaMgr ){
			DramaMgr.SetDisp( false );
			DramaMgr.SetReset();
			// Local state is cleared only when a manager exists; without one, PlayFlg and PlayId
			// keep their values.
			m_PlayFlg	= false;
			m_PlayId	= string.Empty;
		}
    }

    /// <summary>
    /// ドラマ再生リセット終了確認
    /// </summary>
    /// <returns><c>true</c>, if drama reset end was ised, <c>false</c> otherwise.</returns>
	static public bool IsDramaResetEnd()
	{
		if( IsDramaMgr ){
			return DramaMgr.IsResetEnd();
		}
		// With no manager there is nothing to reset, so this returns true and a caller waiting on
		// it does not stall.
		return true;
	}

	/// <summary>
	/// ドラマ一時停止フラグ取得
	/// </summary>
	/// <returns><c>true</c>, if drama sleep was ised, <c>false</c> otherwise.</returns>
	static public bool IsDramaSleep()
	{
		if( IsDramaMgr ){
			return DramaMgr.Sleep;
		}
		return false;
	}

	/// <summary>
	/// ドラマ一時停止フラグ解除
	/// </summary>
	static public void DramaWakeup()
	{
		if( IsDramaMgr ){
			DramaMgr.Sleep = false;
		}
	}

	static public DramaVariable GetDramaVariable()
	{
		if( IsDramaMgr ){
			return DramaMgr.Variable;
		}
		return null;
	}
}
