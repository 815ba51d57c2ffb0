using UnityEngine;
/// <summary>
/// ムービーシーン.
/// </summary>
public class StoryScene : SceneGame {
	
	//--- メソッド ---
	// 初期化前.
	protected override void DoAwake(){
	}
	
	// 他のシーンに遷移する直前に呼ばれます.
	protected override void DoChangeScene()
	{
	}
	
	//初期化.
	protected override void DoStart(){
	}
	
	// 更新.
	protected override void DoUpdate(){
	}
	
	/// <summary>
	/// 次のシーンに行くとき.
	/// </summary>
	protected override bool DoNextScene ( string next )
	{
		// Allows moving to any next scene at once.
		return true;
	}
	
	/// <summary>
	/// 画面に何か表示がしたいとき.
	/// </summary>
	protected override void DoOnGUI()
	{
	}
}
