/*
 * Holds one sound request and plays it later through Play. The request is a common sound effect, a
 * village sound effect (optionally as voice) or village background music. The constructor used
 * sets the type field, and Play switches on that field to reach the matching player; only the
 * field for that kind is meaningful. Common effects go through the static ComSound, while village
 * sounds need the VillageSoundMain passed to Play.
 */
using UnityEngine;

//■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
// サウンドデータクラス
//■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
public class CallBackSoundData
{
    // 保持タイプ
    private enum Type
    {
        /// <summary>
        /// Only the initial value; each constructor overwrites it, so Play's switch matches nothing
        /// for it.
        /// </summary>
        None = -1,			// サウンドを持っていない
        ComSoundSe,			// ComSound のSE
        VillageSoundSe,     // VillageSound のSE
        VillageSoundBgm,    // VillageSound のBGM
    };

    // サウンドの保持タイプ
    private Type type = Type.None;


    // ComSound のSE
    private ComSound.eSeList comsound_se = ComSound.eSeList.NONE;


    // VillageSound のSE
    private VillageSoundMain.eSeType villagesound_se;
    /// <summary>
    /// Makes Play call PlaySeVoice instead of PlaySe; false unless the constructor is given true.
    /// </summary>
    private bool villagesound_se_voicemode;

    // VillageSound のBGM
    private VillageSoundMain.eBgmType villagesound_bgm = VillageSoundMain.eBgmType.NUM;

	// ComSound のSE 指定でのコンストラクタ
	public CallBackSoundData( ComSound.eSeList a_se )
	{
		this.comsound_se = a_se;
		this.type = Type.ComSoundSe;
	}

	// VillageSound のSE 指定でのコンストラクタ
	public CallBackSoundData( VillageSoundMain.eSeType a_se,bool a_voicemode=false )
	{
		this.villagesound_se = a_se;
		this.villagesound_se_voicemode = a_voicemode;
		this.type = Type.VillageSoundSe;
	}

	// VillageSound のBGM 指定でのコンストラクタ
	public CallBackSoundData( VillageSoundMain.eBgmType a_bgm )
	{
		this.villagesound_bgm = a_bgm;
		this.type = Type.VillageSoundBgm;
	}

	// SEタイプを取得
	public ComSound.eSeList GetSeType()
	{
		if( this.type==Type.ComSoundSe ) {
			return this.comsound_se;
		}
		// Village effect and music requests also report NONE here.
		return ComSound.eSeList.NONE;
	}

    //==========================================================
    // 再生
    //==========================================================
    public void Play(VillageSoundMain a_villagesoundmain)
    {
        switch ( this.type )
        {
            case Type.ComSoundSe:
                ComSound.PlaySe( this.comsound_se );
                break;
            case Type.VillageSoundSe:
                // With a null player, village sounds are skipped silently.
                if(a_villagesoundmain!=null) {
                    if( this.villagesound_se_voicemode ) {
                        a_villagesoundmain.PlaySeVoice( this.villagesound_se );
                    } else {
                        a_villagesoundmain.PlaySe( this.villagesound_se );
                    }
                }
                break;
            case Type.VillageSoundBgm:
                if(a_villagesoundmain!=null) {
                    a_villagesoundmain.PlayBgm( this.villagesound_bgm );
                }
                break;
        }
	}
}
