/// <summary>
/// 共通変数クラス
/// </summary>
public class DramaVariable
{
    public int      Result   = (-1);
    public bool     ComBool  = false;
    public int      ComInt   = 0;
    public string   ComStr   = string.Empty;
    public int      ComPosX  = 0;
    public int      ComPosY  = 0;

    /// <summary>
    /// Held by reference, so Init copies the backup's values as they are when Init is called, not
    /// when this object was built.
    /// </summary>
    private DramaVariable m_Backup = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DramaVariable( DramaVariable p=null )
    {
        m_Backup = p;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Without a backup, Init restores the field defaults: Result -1, false, zeros and an empty
        // string.
        if( m_Backup != null )
        {
            Result   = m_Backup.Result;
            ComBool  = m_Backup.ComBool;
            ComInt   = m_Backup.ComInt;
            ComStr   = m_Backup.ComStr;
            ComPosX  = m_Backup.ComPosX;
            ComPosY  = m_Backup.ComPosY;
        }
        else
        {
            Result   = (-1);
            ComBool  = false;
            ComInt   = 0;
            ComStr   = string.Empty;
            ComPosX  = 0;
            ComPosY  = 0;
        }
    }
}
