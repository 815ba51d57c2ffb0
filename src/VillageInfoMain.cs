/*
 * Runs a small step machine for the village info view inside VillageMain, with a friend list
 * sub-view. Steps change by writing InfoStepReq, and the change takes effect at the start of the
 * next ContMain, which also resets the step counter. INIT_START moves to CONT_INFO_MAIN, which
 * fades in on its first frame. When the hub has a move reserved, CONT_INFO_MAIN moves to EXIT_ALL,
 * which resets the steps and requests the current village scene again.
 */
using UnityEngine;

public class VillageInfoMain
{
	public enum eInfoStep
	{
		INIT_START = 0,
		CONT_INFO_MAIN,
		CONT_FRIEND_LIST,
		EXIT_ALL,

		NUM
	};

	private VillageMain m_Main;

	private VillageInfoFriendMain m_FriendMain;

	private eInfoStep m_InfoStep = eInfoStep.INIT_START;

	private eInfoStep m_InfoStepReq = eInfoStep.INIT_START;

	/// <summary>
	/// Frames spent in the current step. It is reset to -1 on a step change so that the check for 0
	/// in ContInfoMain marks the step's first frame.
	/// </summary>
	private int m_CntInfoStep = -1;

	public VillageInfoMain(VillageMain parent)
	{
		m_Main = parent;

		m_FriendMain = new VillageInfoFriendMain(parent);
	}

	public eInfoStep InfoStep
	{
		set { m_InfoStep = value; }

		get { return( m_InfoStep ); }
	}

	public eInfoStep InfoStepReq
	{
		set { m_InfoStepReq = value; }

		get { return( m_InfoStepReq ); }
	}

	public int CntInfoStep
	{
		get { return(m_CntInfoStep); }
	}

	public void ContChangeScene()
	{
		m_FriendMain.ContChangeScene();
	}

	public void ContMain()
	{
		if (InfoStep != InfoStepReq) {
			InfoStep = InfoStepReq;

			m_CntInfoStep = -1;
		}

		Utility.AddCount( ref m_CntInfoStep, 1 );

		switch(InfoStep) {
		case eInfoStep.INIT_START:
			InitStart();
			break;

		case eInfoStep.CONT_INFO_MAIN:
			ContInfoMain();

			if (HubController.Instance.IsReserve()) {
				InfoStepReq = eInfoStep.EXIT_ALL;
			}
			break;

		case eInfoStep.CONT_FRIEND_LIST:
			m_FriendMain.ContMain();
			break;

		case eInfoStep.EXIT_ALL:
			ContExitWait();
			break;
		}

		// The 2D map is updated only in the INIT_START and CONT_INFO_MAIN steps.
		if (InfoStep == eInfoStep.INIT_START ||
			InfoStep == eInfoStep.CONT_INFO_MAIN)
		{
			m_Main.MapMain.MapDisp2D.ContMain( true );
		}
	}

	private void InitStart()
	{
		InfoStepReq = eInfoStep.CONT_INFO_MAIN;
	}

	private void ContExitWait()
	{
			InfoStep = eInfoStep.INIT_START;

			InfoStepReq = eInfoStep.INIT_START;

			m_Main.VilSceneOld = m_Main.VilScene;
			m_Main.SetVilSceneReq( m_Main.VilSceneOld );
	}

	private void ContInfoMain()
	{
		if (m_CntInfoStep == 0) {
			if (Fader.ChkFadeOut()) {
				Fader.StartFadeIn();
			}
		}
	}

	public void ContGuiMain()
	{
		switch( InfoStep ) {
		case eInfoStep.CONT_FRIEND_LIST:
			m_FriendMain.ContGuiMain();
			break;
		}
	}

	private void CommonExternal( VillageMain.eVilScene work_scene )
	{
		// Acts only while the info view is running. It goes back to INIT_START, then either starts
		// the reserved hub move or, if the scene request is still work_scene, returns to the
		// previous scene.
		if (InfoStepReq == eInfoStep.CONT_INFO_MAIN) {
			InfoStepReq = eInfoStep.INIT_START;
			if (HubController.Instance.IsReserve()) {
				HubController.Instance.CallMove();
			} else
			if (m_Main.VilSceneReq == work_scene) {
				m_Main.SetVilSceneReq( m_Main.VilSceneOld );
			}
		}
	}

	public void ContFriendListMainExternal()
	{
		m_FriendMain.ContMain();
		
		CommonExternal( VillageMain.eVilScene.FRIEND_LIST );
	}

	public void ContGuiFriendListMainExternal()
	{
		m_FriendMain.ContGuiMain();
	}
}
