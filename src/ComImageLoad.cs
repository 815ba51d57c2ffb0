/*
 * Downloads an image from a URL in a coroutine and reports the outcome for polling. SetStart
 * clears the state flags and starts ContAccessMain. That coroutine waits frame by frame, stops on
 * an error or a timeout, builds a TextureChain and rejects small images, then marks the download
 * complete. Callers poll ChkAccessResult until it stops returning WAIT, then read GetTexture. The
 * object survives scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ComImageLoad : MonoBehaviour
{

	/// <summary>
	/// Compared with m_WaitTime, which grows by 0.1 per frame rather than by elapsed seconds, so
	/// this allows roughly 200 frames.
	/// </summary>
	const float DOWNLOAD_TIMEOUT = 20.0f;

	UnityTool.WWWEx m_WwwImage			= null;
	TextureChain m_Texture				= null;

	float m_WaitTime					= 0.0f;
	bool m_ReleaseFg					= false;	// リリースしたかどうか？

	bool m_TimeoutFg					= false;	// タイムアウトしたかどうか？
	bool m_ErrorFg						= false;	// エラーコードが帰ってきたかどうか？

	bool m_DownloadCompFg				= false;	// ダウンロードが終了したかどうか？


	~ComImageLoad()
	{
	}

	public static ComImageLoad MakeInstance()
	{
		//インスタンス化
		GameObject pObj = Instantiate(UnityTool.Resources_Load("Script/preImageLoad")) as GameObject;

		return pObj.GetComponent<ComImageLoad>();
	}

	public void  Start ()
	{
		//シーンを跨いでも破棄しない
		DontDestroyOnLoad (this);
	}

	public void OnDestroy()
	{
		//リリース処理
		SetRelease();

		// 念のためリソース解放
		Resources.UnloadUnusedAssets();
	}

	
	public void  Update ()
	{
	}



	/// <summary>
	/// 開放
	/// </summary>
	void SetRelease()
	{
		// Guards against calling Destroy a second time on the same object.
		if ( m_ReleaseFg ) {
			return;
		}

		//GameObject消す
		Destroy ( gameObject );

		m_ReleaseFg = true;
	}


	IEnumerator ContAccessMain( string url )
	{
		m_WwwImage = new UnityTool.WWWEx(url);

		while ( m_WwwImage.IsDone() == false ) {
			// The flag is true only while this coroutine is suspended between frames.
			AssetBundleManager.Instance.yield_comimageload = true;
			yield return new WaitForEndOfFrame();
			AssetBundleManager.Instance.yield_comimageload = false;

			m_WaitTime += 0.1f;
						
			// エラーが発生したかどうかのチェック
			if ( string.IsNullOrEmpty( m_WwwImage.Error() ) == false ) {
				m_WwwImage.Dispose();
				m_WwwImage = null;

				m_ErrorFg = true;
				break;
			}

			// 時間切れチェック
			if (m_WaitTime > DOWNLOAD_TIMEOUT) {
				m_WwwImage.Dispose();
				m_WwwImage = null;

				m_TimeoutFg = true;
				break;
			}
		}

		// ロード中に破棄されているのでは？
		if ( m_WwwImage != null ) {
			m_Texture = m_WwwImage.CreateTextureChain();

			// テクスチャが抜けていたらエラー
			if ( m_Texture == null ) {
				m_WwwImage.Dispose();
				m_WwwImage = null;

				m_ErrorFg = true;
			}
			// 画像チェック
			else if ( m_Texture.width <= 32 || m_Texture.height <= 32 ) {
				m_WwwImage.Dispose();
				m_WwwImage = null;

				m_ErrorFg = true;
			}
		}

		// 終了フラグを立てる
		m_DownloadCompFg = true;
		yield break;
	}


	/// <summary>
	/// 画像取得スタート
    /// </summary>
	public void SetStart ( string url )
	{
		m_WaitTime				= 0.0f;		// 待ち時間をリセット
		m_ReleaseFg				= false;	// リリースしたかどうか？

		m_TimeoutFg				= false;	// タイムアウトしたかどうか？
		m_ErrorFg				= false;	// エラーコードが帰ってきたかどうか？

		m_DownloadCompFg		= false;	// ダウンロードが終了したかどうか？

		StartCoroutine(ContAccessMain( url ));
	}

	/// <summary>
	/// アクセスが出来たかどうかをチェック
	/// </summary>
	public eLoadStat ChkAccessResult()
	{
		// ダウンロード終了人は成功・失敗を返す
		if ( m_DownloadCompFg ) {
			// タイムアウトかまたはエラーコードが来ている
			if ( m_TimeoutFg || m_ErrorFg ) {
				return eLoadStat.FAILED;
			}

			return eLoadStat.SUCCESS;
		}

		// ダウンロード未終了
		return eLoadStat.WAIT;
	}

	/// <summary>
	/// テクスチャの取得
	/// </summary>
	public TextureChain GetTexture()
	{
		return m_Texture;
	}


	/// <summary>
	/// 解放
    /// </summary>
    public void ResetTexture()
	{
		m_Texture	= null;
	}
}
