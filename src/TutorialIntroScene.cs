/// <summary>
/// チュートリアルイントロシーン.
/// </summary>
public class TutorialIntroScene : SceneGame
{
	private TutorialIntroMain m_Main = null;

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void DoAwake()
	{
		m_Main = new TutorialIntroMain();
	}

	/// <summary>
	/// シーン終了.
	/// </summary>
	protected override void DoChangeScene()
	{
		// Releases the main object's members when the scene ends; after this ContMain must not be
		// called, since members are null.
		m_Main.ContChangeScene();
	}

	/// <summary>
	/// 開始処理.
	/// </summary>
	protected override void DoStart()
	{
	}

	/// <summary>
	/// 更新.
	/// </summary>
	protected override void DoUpdate()
	{
		// 0 means stay; 1 and 2 select the next scene.
		int ret = m_Main.ContMain();
		switch( ret )
		{
		case 1:
			NextScene(SceneDef.eSceneId.MODE_BATTLE);
			break;
		case 2:
			NextScene(SceneDef.eSceneId.MODE_VILLAGE);
			break;
		}
	}

	/// <summary>
	/// 別シーンへの遷移指示.
	/// </summary>
	/// <param name="next">Next.</param>
	protected override bool DoNextScene(string next)
	{
		return true;
	}

	/// <summary>
	/// ＧＵＩ表示.
	/// </summary>
	protected override void DoOnGUI()
	{
		m_Main.ContGuiMain();
	}
}
