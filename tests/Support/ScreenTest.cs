using System;
using Xunit;

// What the menu and social screen tests share: the start with the client's own addresses, no session and no sequence
// number (the params hold only the request's own); the weapon masters that their unit rows read (each rarity's rank limit
// and sale reward), as the title's data install loads them from the data folder the version list names; and the two
// ways a screen sends a request, each giving "action param" as the server got it.
public abstract class ScreenTest : IDisposable
{
	protected const string OK = "'sc':'0'";

	protected readonly Responder m_Server = new Responder();
	protected readonly ComDisp2DDefaultCallBack m_CallBack = new ComDisp2DDefaultCallBack();
	protected bool m_Dialog;
	readonly long m_UserId = ComUser.UserId;
	readonly int[][][] m_RankTable = ParamCommon.WeaponRankUpParam;
	readonly int[,] m_SaleTable = VillageDefine.m_WeaponSaleParam;

	protected ScreenTest(string dataVer, string dataFolder)
	{
		GameStart.Ensure();
		GameStart.DropErrorPage();
		HttpAdrData.SelectAccessType = false;
		ComVersion.DataVerNo = 99999999;
		ComUser.SessionId = null;
		URLRequestManager.SeqNo = -1;
		Responder.AssetFolder(dataVer, dataFolder);
		try { GameStart.Load(ComLoad.ContRankUpParamLoad, ComLoad.ContLoadWeaponSaleParam); }
		finally { ComVersion.VersionList = null; }
	}

	public virtual void Dispose()
	{
		m_Server.Dispose();
		GameStart.DropErrorPage();
		ComUser.SetUserId(m_UserId, false);
		ParamCommon.WeaponRankUpParam = m_RankTable;
		VillageDefine.m_WeaponSaleParam = m_SaleTable;
	}

	protected static string Reply(string param)
	{
		return "{\"param\":{" + param.Replace('\'', '"') + "}}";
	}

	// A NetBase the screen sends itself, with the arguments it passes.
	protected string Net(string action, string reply, NetBase net, params object[] args)
	{
		m_Server.Replies[action] = Reply(reply);
		int sent = m_Server.Requests.Length;
		net.Request(args);
		Assert.True(GameStart.RunUntil(() => !net.IsExecuting()));
		Assert.Equal(sent + 1, m_Server.Requests.Length);
		return m_Server.Requests[sent].ToString();
	}

	// A request the screen hands to its callback, whose step runs once a frame until it is done; a window it opens is
	// closed as the player's OK closes it (m_Dialog tells).
	protected string Net(string action, string reply, Action request)
	{
		m_Server.Replies[action] = Reply(reply);
		int sent = m_Server.Requests.Length;
		m_Dialog = false;
		request();
		Assert.True(GameStart.RunUntil(() =>
		{
			m_CallBack.ContNetMain();
			if (ComAlart.ChkWindowDisp()) { m_Dialog = true; ComAlart.SetWindowClose(); }
			return !m_CallBack.IsBusy_Net();
		}));
		Assert.Equal(sent + 1, m_Server.Requests.Length);
		return m_Server.Requests[sent].ToString();
	}
}
