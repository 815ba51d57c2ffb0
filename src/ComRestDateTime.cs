/// <summary>
/// 日時までの残り時間、日時からの経過時間の表示用の文字列（文言は ComMessage の共通テキスト）
/// </summary>
public static class ComRestDateTime
{
	/// <summary>日時（最終アクセスなど）からの経過時間. 日時が無ければ空文字</summary>
	public static string GetDateTimeToRestDateTime( long time )
	{
		// The server clock from ComUpdate is the reference point; a zero or negative reading is
		// treated like a missing date.
		long now = ComUpdate.Instance.GetServerClockLong();
		if( time <= 0 || now <= 0 ){
			return string.Empty;
		}
		// Arguments run now then time, the reverse of GetRest; the result is split as DDHHMMSS
		// digits, so 2031545 gives 2 days and 3 hours.
		long div = UtilClock.GetDateTimeDiv( now, time, true );
		long day = div / 1000000;
		long hour = ( div / 10000 ) % 100;
		// From 31 days on, one fixed text without a number is used, so 31 and 300 days read alike.
		if( day >= 31 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_OLD_DATE_03 );
		}
		if( day > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_OLD_DATE_02, day.ToString() );
		}
		// Minutes and seconds are ignored here: 0 days 5 hours 59 minutes shows as 5 hours.
		if( hour > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_OLD_DATE_01, hour.ToString() );
		}
		// 1時間未満
		return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_00, "1" );
	}

	/// <summary>
	/// 日時までの残り時間を一番大きい単位から（日 時 分 秒）. 日時が無ければ空文字、
	/// 残りが invisible_day 日以上（0以上のとき）ならnull
	/// </summary>
	public static string GetDateTimeToRestDateTime2( long time, int invisible_day = -1 )
	{
		long div;
		if( !GetRest( time, invisible_day, out div ) ){
			// GetRest fails for a missing date or for a remainder at or past the cutoff; only the
			// date is rechecked to tell them apart, e.g. invisible_day 3 with 3 days left gives
			// null.
			return ( time <= 0 ) ? string.Empty : null;
		}
		long day = div / 1000000;
		long hour = ( div / 10000 ) % 100;
		long min = ( div / 100 ) % 100;
		long sec = div % 100;
		// Each branch starts at the largest nonzero unit and still passes the smaller ones, so 0
		// days 0 hours 7 minutes 0 seconds uses FUTURE_DATE_03 with 7 and 0.
		if( day > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_01, day.ToString(), hour.ToString(), min.ToString(), sec.ToString() );
		}
		if( hour > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_02, hour.ToString(), min.ToString(), sec.ToString() );
		}
		if( min > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_03, min.ToString(), sec.ToString() );
		}
		if( sec > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_04, sec.ToString() );
		}
		// Reached only when every field is zero.
		return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_00, "0" );
	}

	/// <summary>
	/// 日時までの残り時間を日・時・分で. 日時が無ければ空文字、
	/// 残りが invisible_day 日以上（0以上のとき）ならnull
	/// </summary>
	public static string GetDateTimeToRestDateTime3( long time, int invisible_day )
	{
		long div;
		if( !GetRest( time, invisible_day, out div ) ){
			return ( time <= 0 ) ? string.Empty : null;
		}
		long day = div / 1000000;
		long hour = ( div / 10000 ) % 100;
		long min = ( div / 100 ) % 100;
		if( day > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_USETIME_DAY_HOUR_MIN, day.ToString(), hour.ToString(), min.ToString() );
		}
		if( hour > 0 ){
			return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_USETIME_HOUR_MIN, hour.ToString(), min.ToString() );
		}
		// Seconds are dropped, so under a minute left shows 0 minutes.
		return ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_USETIME_MIN, min.ToString() );
	}

	/// <summary>残り時間（DDHHMMSS, 過ぎていれば0）. 表示しないときfalse</summary>
	private static bool GetRest( long time, int invisible_day, out long div )
	{
		// The out value must be set on every path, so it starts at 0 before the early return.
		div = 0;
		if( time <= 0 ){
			return false;
		}
		div = UtilClock.GetDateTimeDiv( time, ComUpdate.Instance.GetServerClockLong(), true );
		// A negative invisible_day turns the cutoff off; otherwise the day count must stay
		// strictly below it.
		return invisible_day < 0 || div / 1000000 < invisible_day;
	}
}
