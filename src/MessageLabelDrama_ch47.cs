/*
 * Names 31 labels with the ints 0 through 30, in declaration order, across the c47010 run of 12
 * and the c47015 run of 19.
 */
using UnityEngine;

public class MessageLabelDrama_ch47
{
	public const int drama_ch47_c47010_0010 = 0;
	public const int drama_ch47_c47010_0020 = 1;
	public const int drama_ch47_c47010_0030 = 2;
	public const int drama_ch47_c47010_0040 = 3;
	public const int drama_ch47_c47010_0050 = 4;
	public const int drama_ch47_c47010_0060 = 5;
	public const int drama_ch47_c47010_0070 = 6;
	public const int drama_ch47_c47010_0080 = 7;
	public const int drama_ch47_c47010_0090 = 8;
	public const int drama_ch47_c47010_0100 = 9;
	public const int drama_ch47_c47010_0110 = 10;
	public const int drama_ch47_c47010_0120 = 11;
	/// <summary>
	/// c47015 begins at 12, and each step of 10 in the suffix adds one. For example, c47015_0050 is
	/// 12 + 4 = 16.
	/// </summary>
	public const int drama_ch47_c47015_0010 = 12;
	public const int drama_ch47_c47015_0020 = 13;
	public const int drama_ch47_c47015_0030 = 14;
	public const int drama_ch47_c47015_0040 = 15;
	public const int drama_ch47_c47015_0050 = 16;
	public const int drama_ch47_c47015_0060 = 17;
	public const int drama_ch47_c47015_0070 = 18;
	public const int drama_ch47_c47015_0080 = 19;
	public const int drama_ch47_c47015_0090 = 20;
	public const int drama_ch47_c47015_0100 = 21;
	public const int drama_ch47_c47015_0110 = 22;
	public const int drama_ch47_c47015_0120 = 23;
	public const int drama_ch47_c47015_0130 = 24;
	public const int drama_ch47_c47015_0140 = 25;
	public const int drama_ch47_c47015_0150 = 26;
	public const int drama_ch47_c47015_0160 = 27;
	public const int drama_ch47_c47015_0170 = 28;
	public const int drama_ch47_c47015_0180 = 29;
	/// <summary>
	/// Last value, 30, so a lookup sized from this class needs 31 entries.
	/// </summary>
	public const int drama_ch47_c47015_0190 = 30;

}
