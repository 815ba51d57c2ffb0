/*
 * Starts and watches the loads of all eight drama resource tables as one unit. Init starts every
 * table. IsLoaded is true only when no table is still waiting. GetLoadState reduces the tables'
 * states to a single state and starts the drama manager once all of them are COMP.
 */
namespace nsDRAMA
{
/// <summary>
/// Comリソース
/// </summary>
public static class ComResource
{
    /// <summary>
    /// Only NUM is used, as the count of tables (eight) that must reach COMP.
    /// </summary>
    private enum EnRESOURCE
    {
        SCRIPT = 0,
        LAYOUT,
        SPRITE,
        CHARA2D,
        ANIME,
        EXEC,
        SOUND,
        SHAKE,

        NUM,
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
        DramaResourceScript.Init();
        DramaResourceLayout.Init();
        DramaResourceSprite.Init();
        DramaResource2DChara.Init();
        DramaResourceAnime.Init();
        DramaResourceExec.Init();
        DramaResourceSound.Init();
        DramaResourceShake.Init();
    }

    /// <summary>
    /// ロード完了しているか
    /// </summary>
    public static bool IsLoaded()
    {
        // Checks stop at the first table still waiting, so the tables after it are not polled on
        // that call.
        if( !DramaResourceScript.IsLoaded() )   { return false; }
        if( !DramaResourceLayout.IsLoaded() )   { return false; }
        if( !DramaResourceSprite.IsLoaded() )   { return false; }
        if( !DramaResource2DChara.IsLoaded() )  { return false; }
        if( !DramaResourceAnime.IsLoaded() )    { return false; }
        if( !DramaResourceExec.IsLoaded() )     { return false; }
        if( !DramaResourceSound.IsLoaded() )    { return false; }
        if( !DramaResourceShake.IsLoaded() )    { return false; }

        return true;
    }

    /// <summary>
    /// ロード状態取得
    /// </summary>
    public static ComLoadBase.EnLOAD_STATE GetLoadState()
    {
        ComLoadBase.EnLOAD_STATE state = ComLoadBase.EnLOAD_STATE.NONE;
        int listNum = 0;

        // SCRIPT
        state = DramaResourceScript.GetLoadState();
        // The first table in an error state is returned as is, and the tables after it are not
        // polled.
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // LAYOUT
        state = DramaResourceLayout.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // SPRITE
        state = DramaResourceSprite.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // CHARA2D
        state = DramaResource2DChara.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // ANIME
        state = DramaResourceAnime.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // EXEC
        state = DramaResourceExec.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // SOUND
        state = DramaResourceSound.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        // SHAKE
        state = DramaResourceShake.GetLoadState();
        if( CheckLoadState( state, ref listNum ) ){ return state; }

        if( listNum >= ((int)EnRESOURCE.NUM) )
        {
            // InitStart runs on every call that finds all eight tables complete, not only on the
            // first such call.
            ComUpdate.Instance.DramaMgr.InitStart();
            return ComLoadBase.EnLOAD_STATE.COMP;
        }
        return ComLoadBase.EnLOAD_STATE.WAIT;
    }

    static bool CheckLoadState( ComLoadBase.EnLOAD_STATE state, ref int cnt )
    {
        // WAIT and NONE neither count nor stop the check, so a table whose Init never ran keeps
        // the overall state at WAIT.
        switch( state )
        {
        case ComLoadBase.EnLOAD_STATE.COMP:
            cnt++;
            break;
        case ComLoadBase.EnLOAD_STATE.LOAD_ERR:
        case ComLoadBase.EnLOAD_STATE.INIT_ERR:
            return true;
        }
        return false;
    }
}
}
