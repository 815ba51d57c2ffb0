/*
 * Converts dates and times between server strings, DateTime, and longs whose decimal digits hold
 * each field: YYYYMMDDHHMMSS for a moment and DDHHMMSS for a length. Arithmetic goes through
 * DateTime. Packed values are split into fields, built into DateTime, combined as a TimeSpan, and
 * then packed again, so month and year carries follow the calendar. Values that are not real dates
 * become DateTime.MinValue along the way.
 */
using System;
using System.Globalization;
using System.Text;

/// <summary>
/// 日時の変換
/// 日時は long の YYYYMMDDHHMMSS（例 20140701123000）で持つ.
/// 時間の長さ（差分・加算値）は日を上の桁に詰めた DDHHMMSS（例 1日2時間3分4秒 = 1020304）で持つ
/// サーバーの日時の文字列は "yyyy-MM-dd HH:mm:ss"
/// </summary>
public static class UtilClock
{
	/// <summary>日時の文字列を YYYYMMDDHHMMSS へ. 読めなければ def</summary>
	public static long ConvDateTime( string date, long def = 0 )
	{
		if( date == null ){
			return def;
		}
		// Keeps only digits, at most 14, so separators are ignored. "2014-07-01 12:30:00" gives
		// 20140701123000, and "2014-07-01 12:30" pads to the same value. Fewer than 8 digits, as
		// in "2014-7-1", returns def.
		StringBuilder digits = new StringBuilder( 14 );
		foreach( char c in date ){
			if( c >= '0' && c <= '9' && digits.Length < 14 ){
				digits.Append( c );
			}
		}
		if( digits.Length < 8 ){
			return def;
		}
		// 日付だけのときは 0時0分0秒
		return long.Parse( digits.ToString().PadRight( 14, '0' ) );
	}

	/// <summary>YYYYMMDDHHMMSS を DateTime へ. 日時でなければ DateTime.MinValue</summary>
	public static DateTime ConvDateTimeFormat( long datetime )
	{
		int year, month, day, hour, min, sec;
		ConvDateTimeSplit( out year, out month, out day, out hour, out min, out sec, datetime );
		try{
			// A field out of range, such as month 13 or hour 24, throws here and yields MinValue.
			return new DateTime( year, month, day, hour, min, sec );
		}catch( ArgumentOutOfRangeException ){
			return DateTime.MinValue;
		}
	}

	/// <summary>DateTime を YYYYMMDDHHMMSS へ</summary>
	public static long ConvDateTimeLongYYYYMMDDHHMMSS( DateTime dt )
	{
		// Example: 2014-07-01 12:30:00 gives 20140701 × 1000000 + 123000 = 20140701123000. The L
		// suffixes keep the arithmetic in long.
		return ( dt.Year * 10000L + dt.Month * 100L + dt.Day ) * 1000000L + dt.Hour * 10000L + dt.Minute * 100L + dt.Second;
	}

	/// <summary>DateTime をサーバーの日時の文字列へ</summary>
	public static string ConvDateTimeStringYYYYMMDDHHMMSS( DateTime dt )
	{
		return dt.ToString( "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture );
	}

	/// <summary>YYYYMMDDHHMMSS（または DDHHMMSS）を各桁へ分ける</summary>
	public static void ConvDateTimeSplit( out int year, out int month, out int day, out int hour, out int min, out int sec, long datetime )
	{
		// Example: 20140701123000 splits to 2014, 7, 1, 12, 30, 0. A length of 1020304 splits to
		// day 1, hour 2, min 3, sec 4, with year and month 0. Day takes only two digits here, so
		// 100 days or more spill into month.
		sec		= (int)( datetime % 100 );
		min		= (int)( ( datetime / 100 ) % 100 );
		hour	= (int)( ( datetime / 10000 ) % 100 );
		day		= (int)( ( datetime / 1000000 ) % 100 );
		month	= (int)( ( datetime / 100000000 ) % 100 );
		year	= (int)( datetime / 10000000000 );
	}

	/// <summary>端末の今の日時（YYYYMMDDHHMMSS）</summary>
	public static long GetDateTime()
	{
		return ConvDateTimeLongYYYYMMDDHHMMSS( DateTime.Now );
	}

	/// <summary>端末の今の日付（YYYYMMDD）と時刻（HHMMSS）</summary>
	public static void GetDayAndTime( out int day, out int time )
	{
		DateTime now = DateTime.Now;
		day = now.Year * 10000 + now.Month * 100 + now.Day;
		time = now.Hour * 10000 + now.Minute * 100 + now.Second;
	}

	/// <summary>日時 a − 日時 b を DDHHMMSS で. zero_clamp なら負のときは0</summary>
	public static long GetDateTimeDiv( long a, long b, bool zero_clamp = false )
	{
		TimeSpan span = ConvDateTimeFormat( a ) - ConvDateTimeFormat( b );
		// Example: a = 20140702000000 and b = 20140701120000 give 12 hours, packed as 120000.
		// Swapped, they give -120000, or 0 when clamped.
		if( span.Ticks < 0 && zero_clamp ){
			return 0;
		}
		return ConvTimeSpan( span );
	}

	/// <summary>日時に DDHHMMSS の長さ（負なら引く）を足す</summary>
	public static long AddDayTime( long datetime, long add )
	{
		long len = Math.Abs( add );
		// Splits the magnitude into day, hour, minute and second. TimeSpan carries oversized
		// fields, so 90 in the minute digits adds 1:30. Example: 20140701123000 plus 1020304 gives
		// 20140702143304.
		TimeSpan span = new TimeSpan( (int)( len / 1000000 ), (int)( ( len / 10000 ) % 100 ), (int)( ( len / 100 ) % 100 ), (int)( len % 100 ) );
		DateTime dt = ConvDateTimeFormat( datetime );
		dt = ( add < 0 ) ? dt - span : dt + span;
		return ConvDateTimeLongYYYYMMDDHHMMSS( dt );
	}

	private static long ConvTimeSpan( TimeSpan span )
	{
		// Packs the magnitude and then reapplies the sign, so no field of a negative span comes
		// out negative. Days are not limited to two digits here.
		long sign = ( span.Ticks < 0 ) ? -1 : 1;
		if( span.Ticks < 0 ){
			span = span.Negate();
		}
		return sign * ( span.Days * 1000000L + span.Hours * 10000L + span.Minutes * 100L + span.Seconds );
	}

	//------------------------------------------
	// 表示用の文字列
	//------------------------------------------
	/// <summary>"yyyy/MM/dd HH:mm"</summary>
	public static string ConvDateTimeString1( long datetime )
	{
		return ConvDateTimeFormat( datetime ).ToString( "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture );
	}

	/// <summary>"yyyy/MM/dd"</summary>
	public static string ConvDateTimeString3( long datetime )
	{
		return ConvDateTimeFormat( datetime ).ToString( "yyyy/MM/dd", CultureInfo.InvariantCulture );
	}

	/// <summary>"HH:mm"</summary>
	public static string ConvDateTimeString4( long datetime )
	{
		return ConvDateTimeFormat( datetime ).ToString( "HH:mm", CultureInfo.InvariantCulture );
	}

	/// <summary>DDHHMMSS の長さを "分:秒"（時と日は分に含める）で</summary>
	public static string ConvDateTimeString5( long time )
	{
		// Folds days and hours into minutes. Example: 1020304 gives 1×1440 + 2×60 + 3 = 1563,
		// shown as "1563:04", and 530 gives "05:30".
		long min = ( time / 1000000 ) * 24 * 60 + ( ( time / 10000 ) % 100 ) * 60 + ( time / 100 ) % 100;
		return min.ToString( "d2" ) + ":" + ( time % 100 ).ToString( "d2" );
	}

	/// <summary>"MM/dd HH:mm"</summary>
	public static string ConvDateTimeString6( long datetime )
	{
		return ConvDateTimeFormat( datetime ).ToString( "MM/dd HH:mm", CultureInfo.InvariantCulture );
	}

	/// <summary>"MM/dd"</summary>
	public static string ConvDateTimeString7( long datetime )
	{
		return ConvDateTimeFormat( datetime ).ToString( "MM/dd", CultureInfo.InvariantCulture );
	}
}
