/*
 * Names 20 labels with the ints 0 through 19 in declaration order, 14 in the c54010 run and 6 in
 * c54015.
 */
using UnityEngine;

public class MessageLabelDrama_ch54
{
	public const int drama_ch54_c54010_0010 = 0;
	public const int drama_ch54_c54010_0020 = 1;
	public const int drama_ch54_c54010_0030 = 2;
	public const int drama_ch54_c54010_0040 = 3;
	public const int drama_ch54_c54010_0050 = 4;
	public const int drama_ch54_c54010_0060 = 5;
	public const int drama_ch54_c54010_0070 = 6;
	public const int drama_ch54_c54010_0080 = 7;
	public const int drama_ch54_c54010_0090 = 8;
	public const int drama_ch54_c54010_0100 = 9;
	public const int drama_ch54_c54010_0110 = 10;
	public const int drama_ch54_c54010_0120 = 11;
	public const int drama_ch54_c54010_0130 = 12;
	public const int drama_ch54_c54010_0140 = 13;
	/// <summary>
	/// c54015 starts at 14, one past c54010's last value, 13.
	/// </summary>
	public const int drama_ch54_c54015_0010 = 14;
	public const int drama_ch54_c54015_0020 = 15;
	public const int drama_ch54_c54015_0030 = 16;
	public const int drama_ch54_c54015_0040 = 17;
	public const int drama_ch54_c54015_0050 = 18;
	/// <summary>
	/// Largest value, 19, for 20 slots in total.
	/// </summary>
	public const int drama_ch54_c54015_0060 = 19;

}
