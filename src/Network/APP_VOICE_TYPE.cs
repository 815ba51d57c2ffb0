namespace Network
{
	/// <summary>
	/// ボタンに設定する音の番号（Layout2TouchInfo.SetEventSe に渡す ComSound.eSeList の値）
	/// </summary>
	public static class APP_VOICE_TYPE
	{
		public const int IN_QUEST_BOMDORA_SELECT = (int)ComSound.eSeList.YES;	// クエスト詳細：ボムドラ選択
	}
}
