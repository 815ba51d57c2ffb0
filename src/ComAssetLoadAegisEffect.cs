/// <summary>
/// 精霊(アイギス)のエフェクトの絵のアセットローダー. 番号は精霊番号(負は何も読まない).
/// </summary>
public class ComAssetLoadAegisEffect : ComAssetLoadAegis
{
	// コンストラクタ.
	public ComAssetLoadAegisEffect(int spiritNo)
	{
		ParamSpirit spirit = ParamCommon.GetSpirit(spiritNo);
		if (spirit != null)
		{
			// Same as the parent's public constructor, but it loads the spirit's A texture files.
			AssetInit(spirit.GetAssetTextureAFileName(), spirit.GetResourceTextureAFileName());
		}
	}
};
