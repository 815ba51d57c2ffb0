/*
 * Pairs the 139 animations of this group with resource paths: the value of each eKAIWA_ANM_DATA
 * member is the index of its string in AnmList, matching the trailing comment on each path. The
 * chr entries come first in ascending name order, followed by three win entries. The numbers
 * inside the names are not the IDs: names skip many numbers while the enum values run without gaps
 * from 0 to 138. Every member has an explicit value, so inserting or removing a path requires
 * renumbering all later members to keep the two lists aligned.
 */
using UnityEngine;
using System.Runtime;

namespace nsKAIWA
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class kaiwa_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/kaiwa_chr001a",//ANM_ID_KAIWA_CHR001A
			"2D/Animation/kaiwa_chr001e",//ANM_ID_KAIWA_CHR001E
			"2D/Animation/kaiwa_chr001f",//ANM_ID_KAIWA_CHR001F
			"2D/Animation/kaiwa_chr002a",//ANM_ID_KAIWA_CHR002A
			"2D/Animation/kaiwa_chr003a",//ANM_ID_KAIWA_CHR003A
			"2D/Animation/kaiwa_chr004a",//ANM_ID_KAIWA_CHR004A
			"2D/Animation/kaiwa_chr005a",//ANM_ID_KAIWA_CHR005A
			"2D/Animation/kaiwa_chr006a",//ANM_ID_KAIWA_CHR006A
			"2D/Animation/kaiwa_chr006b",//ANM_ID_KAIWA_CHR006B
			"2D/Animation/kaiwa_chr007a",//ANM_ID_KAIWA_CHR007A
			"2D/Animation/kaiwa_chr007b",//ANM_ID_KAIWA_CHR007B
			"2D/Animation/kaiwa_chr008a",//ANM_ID_KAIWA_CHR008A
			"2D/Animation/kaiwa_chr008b",//ANM_ID_KAIWA_CHR008B
			"2D/Animation/kaiwa_chr009a",//ANM_ID_KAIWA_CHR009A
			"2D/Animation/kaiwa_chr010a",//ANM_ID_KAIWA_CHR010A
			"2D/Animation/kaiwa_chr011a",//ANM_ID_KAIWA_CHR011A
			"2D/Animation/kaiwa_chr012a",//ANM_ID_KAIWA_CHR012A
			"2D/Animation/kaiwa_chr013a",//ANM_ID_KAIWA_CHR013A
			"2D/Animation/kaiwa_chr013b",//ANM_ID_KAIWA_CHR013B
			"2D/Animation/kaiwa_chr014a",//ANM_ID_KAIWA_CHR014A
			"2D/Animation/kaiwa_chr014c",//ANM_ID_KAIWA_CHR014C
			"2D/Animation/kaiwa_chr015a",//ANM_ID_KAIWA_CHR015A
			"2D/Animation/kaiwa_chr016a",//ANM_ID_KAIWA_CHR016A
			"2D/Animation/kaiwa_chr017a",//ANM_ID_KAIWA_CHR017A
			"2D/Animation/kaiwa_chr018a",//ANM_ID_KAIWA_CHR018A
			"2D/Animation/kaiwa_chr019a",//ANM_ID_KAIWA_CHR019A
			"2D/Animation/kaiwa_chr022a",//ANM_ID_KAIWA_CHR022A
			"2D/Animation/kaiwa_chr025a",//ANM_ID_KAIWA_CHR025A
			"2D/Animation/kaiwa_chr029a",//ANM_ID_KAIWA_CHR029A
			"2D/Animation/kaiwa_chr033a",//ANM_ID_KAIWA_CHR033A
			"2D/Animation/kaiwa_chr034a",//ANM_ID_KAIWA_CHR034A
			"2D/Animation/kaiwa_chr035a",//ANM_ID_KAIWA_CHR035A
			"2D/Animation/kaiwa_chr036a",//ANM_ID_KAIWA_CHR036A
			"2D/Animation/kaiwa_chr037a",//ANM_ID_KAIWA_CHR037A
			"2D/Animation/kaiwa_chr038a",//ANM_ID_KAIWA_CHR038A
			"2D/Animation/kaiwa_chr039a",//ANM_ID_KAIWA_CHR039A
			"2D/Animation/kaiwa_chr040a",//ANM_ID_KAIWA_CHR040A
			"2D/Animation/kaiwa_chr041a",//ANM_ID_KAIWA_CHR041A
			"2D/Animation/kaiwa_chr042a",//ANM_ID_KAIWA_CHR042A
			"2D/Animation/kaiwa_chr043a",//ANM_ID_KAIWA_CHR043A
			"2D/Animation/kaiwa_chr044a",//ANM_ID_KAIWA_CHR044A
			"2D/Animation/kaiwa_chr045a",//ANM_ID_KAIWA_CHR045A
			"2D/Animation/kaiwa_chr046a",//ANM_ID_KAIWA_CHR046A
			"2D/Animation/kaiwa_chr047a",//ANM_ID_KAIWA_CHR047A
			"2D/Animation/kaiwa_chr048a",//ANM_ID_KAIWA_CHR048A
			"2D/Animation/kaiwa_chr049a",//ANM_ID_KAIWA_CHR049A
			"2D/Animation/kaiwa_chr050a",//ANM_ID_KAIWA_CHR050A
			"2D/Animation/kaiwa_chr051a",//ANM_ID_KAIWA_CHR051A
			"2D/Animation/kaiwa_chr052a",//ANM_ID_KAIWA_CHR052A
			"2D/Animation/kaiwa_chr053a",//ANM_ID_KAIWA_CHR053A
			"2D/Animation/kaiwa_chr054a",//ANM_ID_KAIWA_CHR054A
			"2D/Animation/kaiwa_chr055a",//ANM_ID_KAIWA_CHR055A
			"2D/Animation/kaiwa_chr056a",//ANM_ID_KAIWA_CHR056A
			"2D/Animation/kaiwa_chr144a",//ANM_ID_KAIWA_CHR144A
			"2D/Animation/kaiwa_chr147a",//ANM_ID_KAIWA_CHR147A
			"2D/Animation/kaiwa_chr149a",//ANM_ID_KAIWA_CHR149A
			"2D/Animation/kaiwa_chr150a",//ANM_ID_KAIWA_CHR150A
			"2D/Animation/kaiwa_chr151a",//ANM_ID_KAIWA_CHR151A
			"2D/Animation/kaiwa_chr152a",//ANM_ID_KAIWA_CHR152A
			"2D/Animation/kaiwa_chr153a",//ANM_ID_KAIWA_CHR153A
			"2D/Animation/kaiwa_chr154a",//ANM_ID_KAIWA_CHR154A
			"2D/Animation/kaiwa_chr155a",//ANM_ID_KAIWA_CHR155A
			"2D/Animation/kaiwa_chr156a",//ANM_ID_KAIWA_CHR156A
			"2D/Animation/kaiwa_chr157a",//ANM_ID_KAIWA_CHR157A
			"2D/Animation/kaiwa_chr158a",//ANM_ID_KAIWA_CHR158A
			"2D/Animation/kaiwa_chr159a",//ANM_ID_KAIWA_CHR159A
			"2D/Animation/kaiwa_chr160a",//ANM_ID_KAIWA_CHR160A
			"2D/Animation/kaiwa_chr161a",//ANM_ID_KAIWA_CHR161A
			"2D/Animation/kaiwa_chr162a",//ANM_ID_KAIWA_CHR162A
			"2D/Animation/kaiwa_chr163a",//ANM_ID_KAIWA_CHR163A
			"2D/Animation/kaiwa_chr164a",//ANM_ID_KAIWA_CHR164A
			"2D/Animation/kaiwa_chr165a",//ANM_ID_KAIWA_CHR165A
			"2D/Animation/kaiwa_chr166a",//ANM_ID_KAIWA_CHR166A
			"2D/Animation/kaiwa_chr167a",//ANM_ID_KAIWA_CHR167A
			"2D/Animation/kaiwa_chr168a",//ANM_ID_KAIWA_CHR168A
			"2D/Animation/kaiwa_chr169a",//ANM_ID_KAIWA_CHR169A
			"2D/Animation/kaiwa_chr170a",//ANM_ID_KAIWA_CHR170A
			"2D/Animation/kaiwa_chr171a",//ANM_ID_KAIWA_CHR171A
			"2D/Animation/kaiwa_chr172a",//ANM_ID_KAIWA_CHR172A
			"2D/Animation/kaiwa_chr173a",//ANM_ID_KAIWA_CHR173A
			"2D/Animation/kaiwa_chr174a",//ANM_ID_KAIWA_CHR174A
			"2D/Animation/kaiwa_chr175a",//ANM_ID_KAIWA_CHR175A
			"2D/Animation/kaiwa_chr176a",//ANM_ID_KAIWA_CHR176A
			"2D/Animation/kaiwa_chr177a",//ANM_ID_KAIWA_CHR177A
			"2D/Animation/kaiwa_chr178a",//ANM_ID_KAIWA_CHR178A
			"2D/Animation/kaiwa_chr179a",//ANM_ID_KAIWA_CHR179A
			"2D/Animation/kaiwa_chr180a",//ANM_ID_KAIWA_CHR180A
			"2D/Animation/kaiwa_chr181a",//ANM_ID_KAIWA_CHR181A
			"2D/Animation/kaiwa_chr182a",//ANM_ID_KAIWA_CHR182A
			"2D/Animation/kaiwa_chr183a",//ANM_ID_KAIWA_CHR183A
			"2D/Animation/kaiwa_chr184a",//ANM_ID_KAIWA_CHR184A
			"2D/Animation/kaiwa_chr185a",//ANM_ID_KAIWA_CHR185A
			"2D/Animation/kaiwa_chr186a",//ANM_ID_KAIWA_CHR186A
			"2D/Animation/kaiwa_chr187a",//ANM_ID_KAIWA_CHR187A
			"2D/Animation/kaiwa_chr188a",//ANM_ID_KAIWA_CHR188A
			"2D/Animation/kaiwa_chr189a",//ANM_ID_KAIWA_CHR189A
			"2D/Animation/kaiwa_chr190a",//ANM_ID_KAIWA_CHR190A
			"2D/Animation/kaiwa_chr191a",//ANM_ID_KAIWA_CHR191A
			"2D/Animation/kaiwa_chr192a",//ANM_ID_KAIWA_CHR192A
			"2D/Animation/kaiwa_chr193a",//ANM_ID_KAIWA_CHR193A
			"2D/Animation/kaiwa_chr194a",//ANM_ID_KAIWA_CHR194A
			"2D/Animation/kaiwa_chr195a",//ANM_ID_KAIWA_CHR195A
			"2D/Animation/kaiwa_chr196a",//ANM_ID_KAIWA_CHR196A
			"2D/Animation/kaiwa_chr197a",//ANM_ID_KAIWA_CHR197A
			"2D/Animation/kaiwa_chr198a",//ANM_ID_KAIWA_CHR198A
			"2D/Animation/kaiwa_chr199a",//ANM_ID_KAIWA_CHR199A
			"2D/Animation/kaiwa_chr200a",//ANM_ID_KAIWA_CHR200A
			"2D/Animation/kaiwa_chr201a",//ANM_ID_KAIWA_CHR201A
			"2D/Animation/kaiwa_chr202a",//ANM_ID_KAIWA_CHR202A
			"2D/Animation/kaiwa_chr203a",//ANM_ID_KAIWA_CHR203A
			"2D/Animation/kaiwa_chr204a",//ANM_ID_KAIWA_CHR204A
			"2D/Animation/kaiwa_chr221a",//ANM_ID_KAIWA_CHR221A
			"2D/Animation/kaiwa_chr222a",//ANM_ID_KAIWA_CHR222A
			"2D/Animation/kaiwa_chr223a",//ANM_ID_KAIWA_CHR223A
			"2D/Animation/kaiwa_chr224a",//ANM_ID_KAIWA_CHR224A
			"2D/Animation/kaiwa_chr225a",//ANM_ID_KAIWA_CHR225A
			"2D/Animation/kaiwa_chr226a",//ANM_ID_KAIWA_CHR226A
			"2D/Animation/kaiwa_chr227a",//ANM_ID_KAIWA_CHR227A
			"2D/Animation/kaiwa_chr228a",//ANM_ID_KAIWA_CHR228A
			"2D/Animation/kaiwa_chr229a",//ANM_ID_KAIWA_CHR229A
			"2D/Animation/kaiwa_chr230a",//ANM_ID_KAIWA_CHR230A
			"2D/Animation/kaiwa_chr231a",//ANM_ID_KAIWA_CHR231A
			"2D/Animation/kaiwa_chr232a",//ANM_ID_KAIWA_CHR232A
			"2D/Animation/kaiwa_chr233a",//ANM_ID_KAIWA_CHR233A
			"2D/Animation/kaiwa_chr234a",//ANM_ID_KAIWA_CHR234A
			"2D/Animation/kaiwa_chr235a",//ANM_ID_KAIWA_CHR235A
			"2D/Animation/kaiwa_chr236a",//ANM_ID_KAIWA_CHR236A
			"2D/Animation/kaiwa_chr237a",//ANM_ID_KAIWA_CHR237A
			"2D/Animation/kaiwa_chr238a",//ANM_ID_KAIWA_CHR238A
			"2D/Animation/kaiwa_chr239a",//ANM_ID_KAIWA_CHR239A
			"2D/Animation/kaiwa_chr240a",//ANM_ID_KAIWA_CHR240A
			"2D/Animation/kaiwa_chr241a",//ANM_ID_KAIWA_CHR241A
			"2D/Animation/kaiwa_chr242a",//ANM_ID_KAIWA_CHR242A
			"2D/Animation/kaiwa_chr243a",//ANM_ID_KAIWA_CHR243A
			"2D/Animation/kaiwa_chr244a",//ANM_ID_KAIWA_CHR244A
			"2D/Animation/kaiwa_chr245a",//ANM_ID_KAIWA_CHR245A
			"2D/Animation/kaiwa_win_base",//ANM_ID_KAIWA_WIN_BASE
			"2D/Animation/kaiwa_win_item",//ANM_ID_KAIWA_WIN_ITEM
			"2D/Animation/kaiwa_win_ss",//ANM_ID_KAIWA_WIN_SS
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eKAIWA_ANM_DATA : short
		{
			/// <summary>
			/// Index 0 is the first path in AnmList; IDs count positions in the list.
			/// </summary>
			ANM_ID_KAIWA_CHR001A = 0,
			/// <summary>
			/// Entries that share a name number but differ in the trailing letter, such as 001a,
			/// 001e and 001f, each get their own consecutive ID, here 0, 1 and 2.
			/// </summary>
			ANM_ID_KAIWA_CHR001E = 1,
			ANM_ID_KAIWA_CHR001F = 2,
			ANM_ID_KAIWA_CHR002A = 3,
			ANM_ID_KAIWA_CHR003A = 4,
			ANM_ID_KAIWA_CHR004A = 5,
			ANM_ID_KAIWA_CHR005A = 6,
			ANM_ID_KAIWA_CHR006A = 7,
			ANM_ID_KAIWA_CHR006B = 8,
			ANM_ID_KAIWA_CHR007A = 9,
			ANM_ID_KAIWA_CHR007B = 10,
			ANM_ID_KAIWA_CHR008A = 11,
			ANM_ID_KAIWA_CHR008B = 12,
			ANM_ID_KAIWA_CHR009A = 13,
			ANM_ID_KAIWA_CHR010A = 14,
			ANM_ID_KAIWA_CHR011A = 15,
			ANM_ID_KAIWA_CHR012A = 16,
			ANM_ID_KAIWA_CHR013A = 17,
			ANM_ID_KAIWA_CHR013B = 18,
			ANM_ID_KAIWA_CHR014A = 19,
			ANM_ID_KAIWA_CHR014C = 20,
			ANM_ID_KAIWA_CHR015A = 21,
			ANM_ID_KAIWA_CHR016A = 22,
			ANM_ID_KAIWA_CHR017A = 23,
			ANM_ID_KAIWA_CHR018A = 24,
			/// <summary>
			/// The name numbers jump after this entry, from 019a at 25 to 022a at 26, but the ID
			/// still rises by one because it tracks position, not the number in the name.
			/// </summary>
			ANM_ID_KAIWA_CHR019A = 25,
			ANM_ID_KAIWA_CHR022A = 26,
			ANM_ID_KAIWA_CHR025A = 27,
			ANM_ID_KAIWA_CHR029A = 28,
			ANM_ID_KAIWA_CHR033A = 29,
			ANM_ID_KAIWA_CHR034A = 30,
			ANM_ID_KAIWA_CHR035A = 31,
			ANM_ID_KAIWA_CHR036A = 32,
			ANM_ID_KAIWA_CHR037A = 33,
			ANM_ID_KAIWA_CHR038A = 34,
			ANM_ID_KAIWA_CHR039A = 35,
			ANM_ID_KAIWA_CHR040A = 36,
			ANM_ID_KAIWA_CHR041A = 37,
			ANM_ID_KAIWA_CHR042A = 38,
			ANM_ID_KAIWA_CHR043A = 39,
			ANM_ID_KAIWA_CHR044A = 40,
			ANM_ID_KAIWA_CHR045A = 41,
			ANM_ID_KAIWA_CHR046A = 42,
			ANM_ID_KAIWA_CHR047A = 43,
			ANM_ID_KAIWA_CHR048A = 44,
			ANM_ID_KAIWA_CHR049A = 45,
			ANM_ID_KAIWA_CHR050A = 46,
			ANM_ID_KAIWA_CHR051A = 47,
			ANM_ID_KAIWA_CHR052A = 48,
			ANM_ID_KAIWA_CHR053A = 49,
			ANM_ID_KAIWA_CHR054A = 50,
			ANM_ID_KAIWA_CHR055A = 51,
			ANM_ID_KAIWA_CHR056A = 52,
			/// <summary>
			/// Another jump in the names: 056a sits at 52 and 144a follows at 53. Looking up an
			/// entry by its name number would give the wrong index.
			/// </summary>
			ANM_ID_KAIWA_CHR144A = 53,
			ANM_ID_KAIWA_CHR147A = 54,
			ANM_ID_KAIWA_CHR149A = 55,
			ANM_ID_KAIWA_CHR150A = 56,
			ANM_ID_KAIWA_CHR151A = 57,
			ANM_ID_KAIWA_CHR152A = 58,
			ANM_ID_KAIWA_CHR153A = 59,
			ANM_ID_KAIWA_CHR154A = 60,
			ANM_ID_KAIWA_CHR155A = 61,
			ANM_ID_KAIWA_CHR156A = 62,
			ANM_ID_KAIWA_CHR157A = 63,
			ANM_ID_KAIWA_CHR158A = 64,
			ANM_ID_KAIWA_CHR159A = 65,
			ANM_ID_KAIWA_CHR160A = 66,
			ANM_ID_KAIWA_CHR161A = 67,
			ANM_ID_KAIWA_CHR162A = 68,
			ANM_ID_KAIWA_CHR163A = 69,
			ANM_ID_KAIWA_CHR164A = 70,
			ANM_ID_KAIWA_CHR165A = 71,
			ANM_ID_KAIWA_CHR166A = 72,
			ANM_ID_KAIWA_CHR167A = 73,
			ANM_ID_KAIWA_CHR168A = 74,
			ANM_ID_KAIWA_CHR169A = 75,
			ANM_ID_KAIWA_CHR170A = 76,
			ANM_ID_KAIWA_CHR171A = 77,
			ANM_ID_KAIWA_CHR172A = 78,
			ANM_ID_KAIWA_CHR173A = 79,
			ANM_ID_KAIWA_CHR174A = 80,
			ANM_ID_KAIWA_CHR175A = 81,
			ANM_ID_KAIWA_CHR176A = 82,
			ANM_ID_KAIWA_CHR177A = 83,
			ANM_ID_KAIWA_CHR178A = 84,
			ANM_ID_KAIWA_CHR179A = 85,
			ANM_ID_KAIWA_CHR180A = 86,
			ANM_ID_KAIWA_CHR181A = 87,
			ANM_ID_KAIWA_CHR182A = 88,
			ANM_ID_KAIWA_CHR183A = 89,
			ANM_ID_KAIWA_CHR184A = 90,
			ANM_ID_KAIWA_CHR185A = 91,
			ANM_ID_KAIWA_CHR186A = 92,
			ANM_ID_KAIWA_CHR187A = 93,
			ANM_ID_KAIWA_CHR188A = 94,
			ANM_ID_KAIWA_CHR189A = 95,
			ANM_ID_KAIWA_CHR190A = 96,
			ANM_ID_KAIWA_CHR191A = 97,
			ANM_ID_KAIWA_CHR192A = 98,
			ANM_ID_KAIWA_CHR193A = 99,
			/// <summary>
			/// Values pass 100 here; the short backing type holds up to 32767, so growth of this
			/// list does not approach its range.
			/// </summary>
			ANM_ID_KAIWA_CHR194A = 100,
			ANM_ID_KAIWA_CHR195A = 101,
			ANM_ID_KAIWA_CHR196A = 102,
			ANM_ID_KAIWA_CHR197A = 103,
			ANM_ID_KAIWA_CHR198A = 104,
			ANM_ID_KAIWA_CHR199A = 105,
			ANM_ID_KAIWA_CHR200A = 106,
			ANM_ID_KAIWA_CHR201A = 107,
			ANM_ID_KAIWA_CHR202A = 108,
			ANM_ID_KAIWA_CHR203A = 109,
			ANM_ID_KAIWA_CHR204A = 110,
			/// <summary>
			/// After 204a at 110 the names resume at 221a, which takes 111.
			/// </summary>
			ANM_ID_KAIWA_CHR221A = 111,
			ANM_ID_KAIWA_CHR222A = 112,
			ANM_ID_KAIWA_CHR223A = 113,
			ANM_ID_KAIWA_CHR224A = 114,
			ANM_ID_KAIWA_CHR225A = 115,
			ANM_ID_KAIWA_CHR226A = 116,
			ANM_ID_KAIWA_CHR227A = 117,
			ANM_ID_KAIWA_CHR228A = 118,
			ANM_ID_KAIWA_CHR229A = 119,
			ANM_ID_KAIWA_CHR230A = 120,
			ANM_ID_KAIWA_CHR231A = 121,
			ANM_ID_KAIWA_CHR232A = 122,
			ANM_ID_KAIWA_CHR233A = 123,
			ANM_ID_KAIWA_CHR234A = 124,
			ANM_ID_KAIWA_CHR235A = 125,
			ANM_ID_KAIWA_CHR236A = 126,
			ANM_ID_KAIWA_CHR237A = 127,
			ANM_ID_KAIWA_CHR238A = 128,
			ANM_ID_KAIWA_CHR239A = 129,
			ANM_ID_KAIWA_CHR240A = 130,
			ANM_ID_KAIWA_CHR241A = 131,
			ANM_ID_KAIWA_CHR242A = 132,
			ANM_ID_KAIWA_CHR243A = 133,
			ANM_ID_KAIWA_CHR244A = 134,
			ANM_ID_KAIWA_CHR245A = 135,
			/// <summary>
			/// The win entries follow every chr entry because they sort after it by name; 245a at
			/// 135 is the last chr entry, and these three take 136 to 138.
			/// </summary>
			ANM_ID_KAIWA_WIN_BASE = 136,
			ANM_ID_KAIWA_WIN_ITEM = 137,
			ANM_ID_KAIWA_WIN_SS = 138,
			/// <summary>
			/// Implicitly 139, one past ANM_ID_KAIWA_WIN_SS and equal to the number of paths in
			/// AnmList; usable as a count, not as an index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
