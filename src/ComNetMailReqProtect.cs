/*
 * Sends a mail protect setting to the server: RequestWithArgument stores the result holder and
 * mail id, then passes the id, protect value and flag to Request, and each outcome handler resets
 * the stored id to -1.
 */
using UnityEngine;
using LitJson;

	//	メールプロテクト設定通信
public class ComNetMailReqProtect : NetBase
{
	long m_MailId = -1;
	CallBackResultData m_ResultData = null;

	public ComNetMailReqProtect()
	{
		m_MailId = -1;
	}
	public void RequestWithArgument( CallBackResultData a_resultdata,long a_mailid, int a_protect, bool a_recvflag )
	{
		m_ResultData = a_resultdata;
		m_MailId = a_mailid;
		Request( m_MailId, a_protect, a_recvflag );
	}
	protected override void DoRequest( params object[] args )
	{
		this.SetAction( HttpAdrData.GetCommonUrl() + "Mail/setMailFavorite");
		// These casts rely on the order RequestWithArgument passes to Request (long id, int
		// protect value, bool flag); a different order throws InvalidCastException.
		long mailid = ( long )args[0];
		int protect = ( int )args[1];
		bool recvflag = ( bool )args[2];
		
		AddParamAllay("mailId",mailid.ToString());
		AddParam("favorite",protect.ToString());
		if( recvflag == true )
		{
			AddParam("mode","0");
		}
		else
		{
			AddParam("mode","1");
		}

		return;
	}
	protected override void DoDidSuccess( JsonData jdata )
	{
		// Success is flagged only while a mail id is recorded; a negative id hits the assert
		// instead.
		if( m_MailId >= 0 )
		{		
			if( m_ResultData != null )
			{
	            m_ResultData.issuccess = true;
			}
		}
		else
		{
			Utility.Assert( false );
		}

		m_MailId = -1;
	}
	protected override void DoDidError( JsonData jdata )
	{
		m_MailId = -1;
	}
	protected override void DoDidFailure()
	{
		m_MailId = -1;
	}
}
