/// <summary>
/// パネル部品の定義.
/// </summary>
public static class Cpp2UnityDefine
{
	/// <summary>
	/// ComDisp2DSelUnitPanelBase に渡すタッチ情報数. 他の注文パネル(進化素材・対戦相手)と同じ17.
	/// </summary>
	public static class UnitPanelPartsNo
	{
		public const int DIALOG_UNIT_WEPSOLD_ORDER = 17;
	}
}
