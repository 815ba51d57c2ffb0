/*
 * Gives 43 labels the ints 0 through 42, one per constant in declaration order, split into an
 * 11-label c55010 run and a 32-label c55015 run. Values come from position alone, not from the
 * name's suffix. The c55010 run has no label with suffix 0020, yet the count has no gap. Keeping
 * the count unbroken means an inserted label forces every later value up by one.
 */
using UnityEngine;

public class MessageLabelDrama_ch55
{
	public const int drama_ch55_c55010_0010 = 0;
	/// <summary>
	/// Position, not suffix, decides the value: 0030 is second in the run, so it gets 1, and suffix
	/// divided by ten no longer predicts the value within c55010.
	/// </summary>
	public const int drama_ch55_c55010_0030 = 1;
	public const int drama_ch55_c55010_0040 = 2;
	public const int drama_ch55_c55010_0050 = 3;
	public const int drama_ch55_c55010_0060 = 4;
	public const int drama_ch55_c55010_0070 = 5;
	public const int drama_ch55_c55010_0080 = 6;
	public const int drama_ch55_c55010_0090 = 7;
	public const int drama_ch55_c55010_0100 = 8;
	public const int drama_ch55_c55010_0110 = 9;
	public const int drama_ch55_c55010_0120 = 10;
	/// <summary>
	/// c55015 opens at 11, after c55010's last value of 10.
	/// </summary>
	public const int drama_ch55_c55015_0010 = 11;
	public const int drama_ch55_c55015_0020 = 12;
	public const int drama_ch55_c55015_0030 = 13;
	public const int drama_ch55_c55015_0040 = 14;
	public const int drama_ch55_c55015_0050 = 15;
	public const int drama_ch55_c55015_0060 = 16;
	public const int drama_ch55_c55015_0070 = 17;
	public const int drama_ch55_c55015_0080 = 18;
	public const int drama_ch55_c55015_0090 = 19;
	public const int drama_ch55_c55015_0100 = 20;
	public const int drama_ch55_c55015_0110 = 21;
	public const int drama_ch55_c55015_0120 = 22;
	public const int drama_ch55_c55015_0130 = 23;
	public const int drama_ch55_c55015_0140 = 24;
	public const int drama_ch55_c55015_0150 = 25;
	public const int drama_ch55_c55015_0160 = 26;
	public const int drama_ch55_c55015_0170 = 27;
	public const int drama_ch55_c55015_0180 = 28;
	public const int drama_ch55_c55015_0190 = 29;
	public const int drama_ch55_c55015_0200 = 30;
	public const int drama_ch55_c55015_0210 = 31;
	public const int drama_ch55_c55015_0220 = 32;
	public const int drama_ch55_c55015_0230 = 33;
	public const int drama_ch55_c55015_0240 = 34;
	public const int drama_ch55_c55015_0250 = 35;
	public const int drama_ch55_c55015_0260 = 36;
	public const int drama_ch55_c55015_0270 = 37;
	public const int drama_ch55_c55015_0280 = 38;
	public const int drama_ch55_c55015_0290 = 39;
	public const int drama_ch55_c55015_0300 = 40;
	public const int drama_ch55_c55015_0310 = 41;
	/// <summary>
	/// 42 is the highest value, so the class spans 43 indices.
	/// </summary>
	public const int drama_ch55_c55015_0320 = 42;

}
