/// <summary>
/// データの一括ダウンロード(オプションの「ダウンロード」). アセットリストのファイルを1つずつ読み込んで
/// キャッシュに入れ(読み込んだら解放する)、進み具合を ComDisp2DDownload に出す.
/// ContMain は毎フレーム呼び、ダウンロード中は 0、OK かキャンセルで閉じたら 1 を返す.
/// </summary>
public class ComDownload
{
	private ComDisp2DDownload	m_Disp2D = null;	// 画面
	private int					m_AssetNo;			// 読み込み中のデータ番号

	public ComDownload()
	{
	}

	public int ContMain()
	{
		if( m_Disp2D == null )
		{
			m_Disp2D	= new ComDisp2DDownload();
			m_AssetNo	= 0;
		}
		// キャンセルしたら先を読まない
		if( !m_Disp2D.CancelReq && m_AssetNo < AssetBundleData.ListAssetFileNum )
		{
			// Only one file is requested per frame. READ leaves m_AssetNo unchanged so the same
			// file is asked for again next frame, END frees the loaded data before moving on, and
			// any other result moves on without freeing.
			switch( AssetBundleData.ContReadReq( m_AssetNo, false, true ) )
			{
			case (int)AssetBundleLile.eError.READ:
				break;
			case (int)AssetBundleLile.eError.END:
				AssetBundleData.SetDeleteData( m_AssetNo, false, false );
				m_AssetNo++;
				break;
			default:
				m_AssetNo++;
				break;
			}
		}
		// 千分率(1000 で終わり)
		int per = 1000;
		if( m_AssetNo < AssetBundleData.ListAssetFileNum )
		{
			// Integer division truncates, e.g. 3 of 8 files done gives 375; after a cancel
			// m_AssetNo stops growing, so the value stays below 1000.
			per = m_AssetNo * 1000 / AssetBundleData.ListAssetFileNum;
		}
		if( m_Disp2D.ContMain( per ) )
		{
			m_Disp2D.SetFinish();
			m_Disp2D = null;
			return 1;
		}
		return 0;
	}
}
