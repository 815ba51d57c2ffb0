namespace nsBUTTON
{
	/// <summary>
	/// 共通ボタン画像の種類
	/// </summary>
	public static class Factory_common_button_data
	{
		/// <summary>
		/// 2ページ目（スキルアイコン）の画像番号
		/// </summary>
		public enum Page2Type
		{
			ATTACK,
			RECOVER,
			PARAM_UP,
			PARAM_DOWN,
			AB_STATE,
		}
	}
}
