/*
 * Loads the inn guest book through Inn/getInnBook. On success it refills the owning
 * VillageInnMain's visitor list and the user's inn fund figures from the response. The error and
 * failure handlers do nothing.
 */
using LitJson;

public class VillageInnNetGuestBook : NetBase
{
	private VillageInnMain m_Main;

	public VillageInnNetGuestBook(VillageInnMain main)
	{
		m_Main = main;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Inn/getInnBook");
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		int a_listNum = 0;
		JsonData book;
		int a_loop;
		short visitorType;
		int a_i;
		// Every slot is cleared and the count set to zero first, so a response with no innBook
		// entries leaves an empty list.
		for(a_loop = 0; a_loop < m_Main.VisitorList.Length; a_loop++)
		{
			m_Main.VisitorList[a_loop].Clear();
		}
		m_Main.VisitorListNum = 0;

		// These fields use int.Parse, which throws when a value is not a number.
		ComUser.InnMoneyRest = int.Parse(NetUtil.GetJsonString(jdata, "acquireFunds"));
		ComUser.InnMoneyMax = int.Parse(NetUtil.GetJsonString(jdata, "acquireFundsMax"));
		ComUser.InnMoneyCommerce = int.Parse(NetUtil.GetJsonString(jdata, "acquireBusinessFunds"));

		book = NetUtil.GetJsonArray(jdata, "innBook");
		if(book != null && book.Count > 0)
		{
			for(a_loop = 0; a_loop < book.Count; a_loop++)
			{
				// Entries fill slots from index 0 in response order. visitorType is parsed as a
				// short and cast to eVisitorType.
				m_Main.VisitorList[a_listNum].m_UserId = long.Parse(NetUtil.GetJsonString(book[a_loop], "visitorUserId"));
				m_Main.VisitorList[a_listNum].m_Name = NetUtil.GetJsonString(book[a_loop], "visitorName");
				visitorType = short.Parse(NetUtil.GetJsonString(book[a_loop], "visitorType"));
				m_Main.VisitorList[a_listNum].m_Type = (VillageInnVisitorData.eVisitorType)visitorType;
				m_Main.VisitorList[a_listNum].m_Time = UtilClock.ConvDateTime(NetUtil.GetJsonString(book[a_loop], "visitDate"));
				m_Main.VisitorList[a_listNum].m_WeaponId = int.Parse(NetUtil.GetJsonString(book[a_loop], "mWeaponId"));
				m_Main.VisitorList[a_listNum].m_CharaId = int.Parse(NetUtil.GetJsonString(book[a_loop], "mCharacterId"));
				m_Main.VisitorList[a_listNum].m_WeaponLevel = int.Parse(NetUtil.GetJsonString(book[a_loop], "weaponLevel"));
				// noticeFlg becomes true only for the value 1.
				m_Main.VisitorList[a_listNum].m_NoticeFlg = (int.Parse(NetUtil.GetJsonString(book[a_loop], "noticeFlg")) == 1);
                m_Main.VisitorList[a_listNum].m_RewardKind = short.Parse(NetUtil.GetJsonString(book[a_loop], "rewardKind"));
                m_Main.VisitorList[a_listNum].m_RewardValue = int.Parse(NetUtil.GetJsonString(book[a_loop], "rewardValue"));
                m_Main.VisitorList[a_listNum].m_RewardCount = int.Parse(NetUtil.GetJsonString(book[a_loop], "rewardCount"));

				// weaponRank is optional and is read only when NetUtil.ChkJsonArray accepts the
				// key. If the text is not a number, TryParse stores 0.
				if(NetUtil.ChkJsonArray(book[a_loop], "weaponRank"))
				{
					int.TryParse(NetUtil.GetJsonString(book[a_loop], "weaponRank"), out m_Main.VisitorList[a_listNum].m_WeaponRank);
				}

				a_listNum++;
			}
		}

		// The count equals the number of book entries read.
		m_Main.VisitorListNum = a_listNum;
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
