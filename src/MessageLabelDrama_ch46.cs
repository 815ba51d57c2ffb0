/*
 * Gives each of 43 labels an int constant, 0 through 42, counting up by one per declaration. Both
 * runs, c46010 with 24 labels and c46015 with 19, share the one count. Because the constants are
 * const, callers carry the numbers themselves, so a change to a value here takes effect only where
 * code is rebuilt against this class.
 */
using UnityEngine;

public class MessageLabelDrama_ch46
{
	public const int drama_ch46_c46010_0010 = 0;
	public const int drama_ch46_c46010_0020 = 1;
	public const int drama_ch46_c46010_0030 = 2;
	public const int drama_ch46_c46010_0040 = 3;
	public const int drama_ch46_c46010_0050 = 4;
	public const int drama_ch46_c46010_0060 = 5;
	public const int drama_ch46_c46010_0070 = 6;
	public const int drama_ch46_c46010_0080 = 7;
	public const int drama_ch46_c46010_0090 = 8;
	public const int drama_ch46_c46010_0100 = 9;
	public const int drama_ch46_c46010_0110 = 10;
	public const int drama_ch46_c46010_0120 = 11;
	public const int drama_ch46_c46010_0130 = 12;
	public const int drama_ch46_c46010_0140 = 13;
	public const int drama_ch46_c46010_0150 = 14;
	public const int drama_ch46_c46010_0160 = 15;
	public const int drama_ch46_c46010_0170 = 16;
	public const int drama_ch46_c46010_0180 = 17;
	public const int drama_ch46_c46010_0190 = 18;
	public const int drama_ch46_c46010_0200 = 19;
	public const int drama_ch46_c46010_0210 = 20;
	public const int drama_ch46_c46010_0220 = 21;
	public const int drama_ch46_c46010_0230 = 22;
	public const int drama_ch46_c46010_0240 = 23;
	/// <summary>
	/// Values here start at 24, not 0. The name's 0010 suffix restarts in each run but the number
	/// does not, so the suffix alone cannot give the value.
	/// </summary>
	public const int drama_ch46_c46015_0010 = 24;
	public const int drama_ch46_c46015_0020 = 25;
	public const int drama_ch46_c46015_0030 = 26;
	public const int drama_ch46_c46015_0040 = 27;
	public const int drama_ch46_c46015_0050 = 28;
	public const int drama_ch46_c46015_0060 = 29;
	public const int drama_ch46_c46015_0070 = 30;
	public const int drama_ch46_c46015_0080 = 31;
	public const int drama_ch46_c46015_0090 = 32;
	public const int drama_ch46_c46015_0100 = 33;
	public const int drama_ch46_c46015_0110 = 34;
	public const int drama_ch46_c46015_0120 = 35;
	public const int drama_ch46_c46015_0130 = 36;
	public const int drama_ch46_c46015_0140 = 37;
	public const int drama_ch46_c46015_0150 = 38;
	public const int drama_ch46_c46015_0160 = 39;
	public const int drama_ch46_c46015_0170 = 40;
	public const int drama_ch46_c46015_0180 = 41;
	/// <summary>
	/// 42 is the top value, giving 43 slots.
	/// </summary>
	public const int drama_ch46_c46015_0190 = 42;

}
