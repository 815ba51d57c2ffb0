/*
 * Holds one process-wide busy flag, with the instance that raised it and a check counter. Every
 * access is taken under a single lock.
 */
using UnityEngine;

/*
 * スレッドロックを抑制するようにした
 */
public static class BaseUICStaticFlag
{
	/// Obj Lock 用
	private static object lockobject = new object();

	private static bool s_BusyFlag = false;
	private static int  s_Timer = 0;
	private static BaseUIC s_BaseUIC = null;

	public static void SetBusy( BaseUIC a_baseuic )
	{
		lock( lockobject )
		{
			s_BaseUIC = a_baseuic;
			s_BusyFlag = true;
			s_Timer = 0;
		}
	}

	public static bool IsBusy()
	{
		lock( lockobject )
		{
			return s_BusyFlag;
		}
	}

	public static void UnSetBusy()
	{
		// コールバック回数を強制リセット
		lock( lockobject )
		{
			s_BaseUIC = null;
			s_BusyFlag = false;
			s_Timer = 0;
		}
	}

	public static void DeadLockCheck()
	{
		lock( lockobject )
		{
			if( s_BusyFlag == true )
			{
				s_Timer++;
				// After 30 checks with the flag still set, the owner's parked event is dropped and
				// the flag is cleared.
				if( s_Timer >= 30 ) {
					if( s_BaseUIC != null ) {
						s_BaseUIC.DelayCallBackReset();
					}
					s_BusyFlag = false;
				}
			}
		}
	}
}
