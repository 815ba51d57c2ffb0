/*
 * Turns server JSON and game values into request text, plain values and on-screen strings, and
 * sets the starting visibility of layout children. The Json_ builders join JSON text that is
 * already formatted, using plain string concatenation. The Json_ readers go through NetUtil and
 * LitJson, treat an empty string or an empty array as missing, and fall back to 0, empty text or
 * the current time instead of throwing. TextFormatConvert maps a format key and boxed parameters
 * to display text, mostly through ComMessage.GetText with the COMMON message data; several of its
 * keys call it again with another key, so times and ranks are laid out the same way everywhere.
 * SetLayoutDefault picks a table of child view ids by the root view's ID and hands it to
 * SetLayoutDefault_Single, which finds each child and shows or hides it. Nothing is cached between
 * calls, so the methods have no required call order.
 */
using UnityEngine;

using System;

using System.Xml.XPath;

/// <summary>
/// Holds static helpers only; the class has no instance fields or methods of its own, so there is
/// nothing to construct and no state shared between callers.
/// </summary>
public class LayoutDataTool
{
	/// <summary>
	/// These are compile-time constants, so their text is copied into every assembly that reads
	/// them; changing one means rebuilding the code that uses it, not only this class.
	/// </summary>
	public const string s_FadeKey_View = "FADEKEY_VIEW";
	public const string s_FadeKey_FadeOut = "FADEKEY_FADEOUT";
	public const string s_FadeKey_None = "FADEKEY_NONE";

	//通信のunionType(ユニオン所属)
	public enum eUnionTypeFlag { COMMON_ONLY, ALL, MINE_ONLY }
	//通信のfriendType(0:なし 1:申請中 2:フレンド)
	public enum eFriendTypeFlag { NONE, REQUEST, FRIEND }

	/// <summary>
	/// グラフィックレイヤー番号を返す
	/// </summary>
	/// <returns>The layer.</returns>
	/// <param name="a_offset">A_offset.</param>
	/// <param name="a_layer">A_layer.</param>
	public static Render2DManager.eLayer GetLayer(int a_offset, Render2DManager.eLayer a_layer = Render2DManager.eLayer.BOTTOM) {
		// The offset is added to the enum's integer value with no range check, so a result past
		// the last defined layer is still returned as an undefined eLayer value.
		Render2DManager.eLayer l = (Render2DManager.eLayer)((int)a_layer + a_offset);

		// With the default BOTTOM layer and an offset of 2, the result is the layer whose integer
		// value is two above BOTTOM. A negative offset moves below it in the same way, and passing
		// another a_layer makes the count start from that layer instead.
		return l;
	}

	/// <summary>
	/// a_value goes in as is, without quotes or escaping, so callers must pass text that is already
	/// valid JSON, such as a quoted string, a number or a nested fragment.
	/// </summary>
	public static string Json_String_Pair(string a_name, string a_value) {
		// For a_name "score" and a_value "10" the result is "score":10. To send text, the caller
		// wraps a_value in quotes itself. a_name is not escaped either, so it must not contain a
		// quote or a backslash.
		string name = "\"" + a_name + "\":" + a_value;
		return name;
	}

	/// <summary>
	/// Each element is cast to string and joined with commas inside brackets without quoting, so
	/// elements must already be JSON text; a non-string element throws InvalidCastException.
	/// </summary>
	public static string Json_String_ArrayList(params object[] a_string_list) {
		// Both a null and an empty argument list produce an empty JSON array.
		if (a_string_list == null)
			return "[]";
		// An array length is never below zero, so this test is a plain emptiness check; it returns
		// before the loop, which on an empty list would also have produced "[]".
		if (a_string_list.Length <= 0)
			return "[]";

		// Each += builds a new string, so the work grows with the square of the output length;
		// this only becomes noticeable for long lists.
		string SendIDList = "[";
		for (int i = 0; i < a_string_list.Length; ++i) {
			// The comma follows every element but the last, so the elements "1", "2" and "3"
			// become [1,2,3] with no trailing comma, and a single element "7" becomes [7].
			if (i < a_string_list.Length - 1) {
				// A null element casts to null and appends as nothing, so the elements "1", null
				// and "3" give [1,,3]; callers must pass no null entries.
				SendIDList += (string)a_string_list[i] + ",";
			}
			else {
				SendIDList += (string)a_string_list[i];
			}
		}
		SendIDList += "]";

		return SendIDList;
	}

	/// <summary>
	/// Same joining rule as Json_String_ArrayList but inside braces, so each element should be a
	/// "name":value pair, for example one built by Json_String_Pair.
	/// </summary>
	public static string Json_String_AssociateList(params object[] a_string_list) {
		if (a_string_list == null)
			return "{}";
		if (a_string_list.Length <= 0)
			return "{}";

		// Example: passing Json_String_Pair("id", "5") and Json_String_Pair("name", "\"abc\"")
		// gives {"id":5,"name":"abc"}. The comma rule is the same as in the array builder, so no
		// comma follows the last pair and one pair gives just {pair}.
		string SendIDList = "{";
		for (int i = 0; i < a_string_list.Length; ++i) {
			if (i < a_string_list.Length - 1) {
				SendIDList += (string)a_string_list[i] + ",";
			}
			else {
				SendIDList += (string)a_string_list[i];
			}
		}
		SendIDList += "}";

		return SendIDList;
	}

	/// <summary>
	/// A key counts as present only if it holds a non-empty string, a non-empty array, or any other
	/// non-null kind; an empty string or empty array counts as absent.
	/// </summary>
	public static bool Json_IsExistItem(LitJson.JsonData a_json, string a_key) {
		// The key check runs first, so the a_json[a_key] lookups below only happen for a key that
		// NetUtil.ChkJsonArray accepted; when the check fails, the method returns false without
		// looking at the value.
		bool flag = NetUtil.ChkJsonArray(a_json, a_key);
		if (flag) {
			if (a_json[a_key].IsString) {
				// GetJsonString is given null as its default, so a null return is treated exactly
				// like an empty string and the key reads as absent.
				string value = NetUtil.GetJsonString(a_json, a_key, null);
				if (value != null) {
					if (value.Length > 0) {
						return true;
					}
					else {
						return false;
					}
				}
				else {
					return false;
				}
			}
			else if (a_json[a_key].IsArray) {
				// Count is the number of array elements, so a value of [] gives 0 and reads as
				// absent, while [0] or [""] has one element and reads as present, whatever that
				// element holds.
				if (a_json[a_key].Count > 0) {
					return true;
				}
				else {
					return false;
				}
			}
			else {
				// Numbers, booleans and objects reach this branch. An object with no members still
				// counts as present, because only strings and arrays are tested for emptiness.
				return true;
			}
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Returns null both when the key is absent and when it holds an empty string or empty array,
	/// so callers cannot tell these cases apart.
	/// </summary>
	public static LitJson.JsonData Json_GetItem(LitJson.JsonData a_json, string a_key) {
		// A non-empty value is returned as its node of any kind, so a caller still has to test
		// IsString, IsInt or the like before converting it.
		if (Json_IsExistItem(a_json, a_key) == true) {
			return a_json[a_key];
		}
		else {
			return null;
		}
	}

	/// <summary>
	/// Only string-typed values are returned; a numeric JSON value under the key gives an empty
	/// string, not its digits.
	/// </summary>
	public static string Json_GetStringValue(LitJson.JsonData a_json, string a_key) {
		// A null a_json is handled here, so the key-based long, int and date getters below, which
		// all read through this method, share the same empty-text fallback for it.
		if (a_json != null) {
			bool flag = NetUtil.ChkJsonArray(a_json, a_key);
			if (flag) {
				if(a_json[a_key].IsString) {
					string value = NetUtil.GetJsonString(a_json, a_key, null);
					if(value != null) {
						return value;
					}
				}
			}
		}
		// The fallback is empty text rather than null, so callers can use Length or hand the
		// result to TryParse without a null check, as the getters below do.
		return string.Empty;
	}

	/// <summary>
	/// By index, int and long elements are turned into their decimal text, so this overload does
	/// accept numeric array entries, unlike the key overload.
	/// </summary>
	public static string Json_GetStringValue(LitJson.JsonData a_json, int a_index) {
		if (a_json != null) {
			// a_index must be zero or more, since only the upper bound is compared with Count. A
			// non-array a_json gives empty text at once, as does an index at or past the end.
			if (a_json.IsArray == true && a_index < a_json.Count) {
				LitJson.JsonData data = a_json[a_index];
				if (data != null) {
					string value = null;
					// An int element is formatted with ToString, so [42] gives "42" and
					// Json_GetLongValue by index can parse it back to 42; a long element takes the
					// next branch the same way.
					if (data.IsInt) {
						value = ((int)data).ToString();
					}
					else if (data.IsLong) {
						value = ((long)data).ToString();
					}
					else {
						// Any other kind goes through LitJson's explicit string conversion; for a
						// JSON string element this is the element's text.
						value = (string)data;
					}
					if(value != null) {
						return value;
					}
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Because the key lookup returns only string values, a key holding a JSON number parses as 0
	/// here; the value must be sent as a quoted string.
	/// </summary>
	public static long Json_GetLongValue(LitJson.JsonData a_json, string a_key) {
		long value = 0;

		// long.TryParse here uses the default integer style, which accepts leading and trailing
		// white space and a leading sign. So " -12 " parses to -12, while "12.0" or "1,000" fails
		// and gives 0.
		if (long.TryParse(Json_GetStringValue(a_json , a_key), out value)) {
			//パース成功。とくになにもしない。
		}
		else {
			// TryParse leaves value at 0 on failure anyway; this branch only makes the fallback
			// explicit.
			value = 0;
		}

		return value;
	}

	/// <summary>
	/// By index a JSON number is accepted, because the index overload of Json_GetStringValue
	/// formats ints and longs. For [5, "7"], index 0 gives 5, index 1 gives 7, and an index past
	/// the end gives 0.
	/// </summary>
	public static long Json_GetLongValue(LitJson.JsonData a_json, int a_index) {
		long value = 0;
		
		if (long.TryParse(Json_GetStringValue(a_json , a_index), out value)) {
			//パース成功。とくになにもしない。
		}
		else {
			value = 0;
		}

		return value;
	}

	/// <summary>
	/// Same rule as the long version: a missing, non-string or out-of-range value gives 0, since
	/// int.TryParse rejects anything past int limits.
	/// </summary>
	public static int Json_GetIntValue(LitJson.JsonData a_json, string a_key) {
		int value = 0;

		// For "3000000000" int.TryParse fails and the result is 0, while Json_GetLongValue would
		// return the full value, so a value that can exceed int range should be read as long.
		if (int.TryParse(Json_GetStringValue(a_json , a_key), out value)) {
			//パース成功。とくになにもしない。
		}
		else {
			value = 0;
		}

		return value;
	}

	/// <summary>
	/// A string shorter than 19 characters, including an absent key, falls back to the current time
	/// instead of failing, so a missing date reads as "now".
	/// </summary>
	public static long Json_GetDateValue(LitJson.JsonData a_json, string a_key) {
		// Json_GetStringValue never returns null, so the null test only covers that case; the real
		// filter is the length.
		string data = Json_GetStringValue(a_json, a_key);
		if (data != null && data.Length >= 19) {
			// Only the length is tested before the string reaches UtilClock.ConvDateTime with 0 as
			// its second argument, so any text of 19 or more characters is handed on whatever its
			// layout.
			return UtilClock.ConvDateTime(data, 0);
		}
		else {
			// Both branches return a long of the same kind, so a caller cannot tell a parsed date
			// from the fallback; to detect a missing date, test the key with Json_IsExistItem
			// first.
			return UtilClock.GetDateTime();
		}
	}
	
	/// <summary>
	/// Picks the display text for a format key; a_param must hold exactly the boxed types each case
	/// unboxes (long, int, string, or the named classes), because an unboxing cast to a different
	/// type throws InvalidCastException, so an int boxed where long is read fails.
	/// </summary>
	public static string TextFormatConvert(string a_format_id, params object[] a_param) {
		// str starts empty and most keys append to it. A few keys assign to it instead, and the
		// default case replaces it with the key.
		string str = string.Empty;
		switch(a_format_id) {
		// The "---" key yields empty text without reading a_param, so it can be called with no
		// parameters at all.
		case "---": {}		break;
			
		//	文字列
		case "TextFormat_Common_Simple_Label": {
				// Any key that reads a_param[0] needs at least one argument. Calling such a key
				// with none throws IndexOutOfRangeException, and passing a null array throws
				// NullReferenceException.
				string A_New_Fomat = (string)a_param[0];
				str += A_New_Fomat;
			}	break;																	//	ラベル
		// The caption key works exactly like the label key: the text is appended as given, without
		// the line-break removal that the name keys apply.
		case "TextFormat_Common_Simple_Caption":  {
				string A_New_Fomat2 = (string)a_param[0];
				str += A_New_Fomat2;
			}	break;																	//	ラベル
			
		//	数値系
		case "TextFormat_Common_Simple_PowerValue": {
				// Splits the value into three groups of three digits; for 1234567 this gives low
				// 567, middle 234, high 1.
				long value = (long)a_param[0];
				long low = value % 1000;
				// Removing the low group before dividing keeps each step exact. For 1234567: minus
				// 567 is 1234000, divided by 1000 is 1234, and the low three digits of that, 234,
				// become the middle group.
				value -= low;
				value /= 1000;
				long middle = value % 1000;
				value -= middle;
				value /= 1000;
				// The top group is taken modulo 1000, so digits above the ninth are dropped, and
				// 1234567890 shows as high 234.
				long high = value % 1000;

				string str_low = string.Empty;
				string str_middle = string.Empty;
				string str_high = string.Empty;

				if(high > 0) {
					str_high = high.ToString();
					// The lower groups are zero-padded to three digits only when a higher group is
					// shown, so 1005 becomes "1" and "005".
					str_middle = middle.ToString("d3");
					str_low = low.ToString("d3");
					// All three group strings are passed even when one is empty, so the message
					// text decides which of them appear and in what order.
					str += ComMessage.GetText( ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_ValueData_TenThousand , str_low , str_middle , str_high );
				}
				else if(middle > 0) {
					str_middle = middle.ToString();
					str_low = low.ToString("d3");
					// For 12005 this branch passes low "005", middle "12" and an empty high; the
					// leading group is not padded and only the trailing one gets zeros.
					str += ComMessage.GetText( ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_ValueData_Thousand , str_low , str_middle , str_high );
				}
				else {
					str_low = low.ToString();
					// A value under 1000 reaches this branch with no padding, so 7 shows as "7",
					// and both higher group strings stay empty.
					str += ComMessage.GetText( ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_ValueData_1000 , str_low , str_middle , str_high );
				}
			}	break;	//	戦力
		case "TextFormat_Common_Simple_GachaName":	{
				// The gacha name is appended with no null or line-break handling. Appending a null
				// string adds nothing, so a null name gives empty text.
				string str_GachaName = (string)a_param[0];
				str += str_GachaName;
			}	break;		//	ガチャ名
		case "TextFormat_Common_Simple_UnionName":	{
				string obj_str_UnionName = (string)a_param[0];
				// Null names become empty, and line breaks are removed so the name stays on one
				// line in its label; the same rule is repeated for the other name cases below.
				if(obj_str_UnionName == null) {
					obj_str_UnionName = string.Empty;
				}
				else {
					obj_str_UnionName = obj_str_UnionName.Replace("\n",string.Empty);
					obj_str_UnionName = obj_str_UnionName.Replace("\r",string.Empty);
				}
				str += obj_str_UnionName;
			}	break;	//	君主団名
		case "TextFormat_Common_Simple_UserName": {
				string obj_name = (string)a_param[0];
				if(obj_name == null) {
					obj_name = string.Empty;
				}
				else {
					obj_name = obj_name.Replace("\n",string.Empty);
					obj_name = obj_name.Replace("\r",string.Empty);
				}
				str += obj_name;
			}	break;//	プレイヤー名
		case "TextFormat_Common_Simple_Count": {
				// Count keys unbox a long, so a caller holding an int must widen it before boxing,
				// for example by passing (long)n; passing an int throws.
				long A_New_Fomat_81 = (long)a_param[0];
				str += A_New_Fomat_81.ToString();
			}	break;																	//	数量
		case "TextFormat_Common_Simple_BaseNumber": {
				long A_New_Fomat_82 = (long)a_param[0];
				str += A_New_Fomat_82.ToString();
			}	break;																	//	基準数値
		case "TextFormat_Common_Simple_ValueNumber": {
				long A_New_Fomat_83 = (long)a_param[0];
				str += A_New_Fomat_83.ToString();
			}	break;																	//	値数値
		case "TextFormat_Common_Simple_ValueOfMax": {
				long A_New_Fomat_84 = (long)a_param[0];
				long A_New_Fomat_85 = (long)a_param[1];
				// Two long parameters are joined with a slash without the message table, so 3 and
				// 10 give "3/10"; a missing second parameter throws IndexOutOfRangeException.
				str += A_New_Fomat_84.ToString()+"/"+A_New_Fomat_85.ToString();
			}	break;																	//	x/x書式
		case "TextFormat_Common_Simple_WeaponName": {
				string str_name = (string)a_param[0];
				// The limit is read before the name is cleaned, so a missing or non-long second
				// parameter throws even when the name itself is valid.
				long limit = (long)a_param[1];
				if(str_name == null) {
					str_name = string.Empty;
				}
				else {
					str_name = str_name.Replace("\n",string.Empty);
					str_name = str_name.Replace("\r",string.Empty);
				}
		        str += str_name;

				// Only a positive limit adds the "+n" suffix, so limit 0 shows the bare name.
				if(limit > 0) {
					str += "+"+limit.ToString();
				}

			}	break;	//	エイギス名
		case "TextFormat_Common_Simple_CharaName": {
				string A_New_Fomat_erg;
				A_New_Fomat_erg = (string)a_param[0];
				if(A_New_Fomat_erg == null) {
					A_New_Fomat_erg = string.Empty;
				}
				else {
					A_New_Fomat_erg = A_New_Fomat_erg.Replace("\n",string.Empty);
					A_New_Fomat_erg = A_New_Fomat_erg.Replace("\r",string.Empty);
				}
				str += A_New_Fomat_erg;
			}	break;	//	キャラ名
		case "TextFormat_Common_Simple_WeaponLevel": {
				// This key and the HP, cost, attack, defence, recover and skill level keys below
				// print a long with ToString and nothing else, so they differ only in the key the
				// caller uses.
				long A_New_Fomat_90 = (long)a_param[0];
				str += A_New_Fomat_90.ToString();
			}	break;//	エイギスレベル
		case "TextFormat_Common_Simple_CharaLevel": {
				long A_New_Fomat_107 = (long)a_param[0];
				str += A_New_Fomat_107.ToString();
				
			}	break;	//	キャラレベル
		case "TextFormat_Common_Simple_WeaponHp": {
				long A_New_Fomat_147 = (long)a_param[0];
				str += A_New_Fomat_147.ToString();
			}	break;	//	エイギスHP
		case "TextFormat_Common_Simple_WeaponCost": {
				long A_New_Fomat_178 = (long)a_param[0];
				str += A_New_Fomat_178.ToString();
				
			}	break;	//	エイギスコスト
		case "TextFormat_Common_Simple_WeaponAttack": {
				long A_New_Fomat_4 = (long)a_param[0];
				str += A_New_Fomat_4.ToString();
			}	break;	//	エイギス攻撃支援
		case "TextFormat_Common_Simple_WeaponDefence": {
				long A_New_Fomat_8 = (long)a_param[0];
				str += A_New_Fomat_8.ToString();
			}	break;	//	エイギス防御支援
		case "TextFormat_Common_Simple_WeaponRecover": {
				long A_New_Fomat_12 = (long)a_param[0];
				str += A_New_Fomat_12.ToString();
			}	break;	//	エイギス回復支援
		case "TextFormat_Common_Simple_WeaponSkillName": {
				string obj_str_name = (string)a_param[0];
				if(obj_str_name == null) {
					obj_str_name = string.Empty;
				}
				else {
					obj_str_name = obj_str_name.Replace("\n",string.Empty);
					obj_str_name = obj_str_name.Replace("\r",string.Empty);
				}
				str += obj_str_name;
			}	break;	//	エイギススキル名
		case "TextFormat_Common_Simple_WeaponSkillLevel": {
				long A_New_Fomat_31_161 = (long)a_param[0];
				str += A_New_Fomat_31_161.ToString();
			}	break;	//	エイギススキルレベル
		case "TextFormat_Common_Simple_WeaponSkillInfo": {
				// Skill info text is appended as given and keeps its line breaks, unlike the skill
				// name key just above, which strips them.
				string A_New_Fomat_41_161 = (string)a_param[0];
				str += A_New_Fomat_41_161;
			}	break;
		case "TextFormat_Common_Simple_ItemName": {
				string A_New_Fomat_171 = (string)a_param[0];
				if(A_New_Fomat_171 == null) {
					A_New_Fomat_171 = string.Empty;
				}
				else {
					A_New_Fomat_171 = A_New_Fomat_171.Replace("\n",string.Empty);
					A_New_Fomat_171 = A_New_Fomat_171.Replace("\r",string.Empty);
				}
				// ToString on a string returns that same string, so this appends the cleaned name
				// just as the other name keys do.
				str += A_New_Fomat_171.ToString();
			}	break;																	//	アイテム名
		case "TextFormat_Common_Simple_ItemNo": {
				long A_New_Fomat_187 = (long)a_param[0];
				str += A_New_Fomat_187.ToString();
			}	break;																	//	アイテムID
		case "TextFormat_Common_Simple_CharaInfo": {
				string obj_chara_info = (string)a_param[0];
				if(obj_chara_info == null) {
					obj_chara_info = string.Empty;
				}
				else {
					obj_chara_info = obj_chara_info.Replace("\n",string.Empty);
					obj_chara_info = obj_chara_info.Replace("\r",string.Empty);
				}
				str += obj_chara_info;
			}	break;																	//	キャラ情報

		case "TextFormat_Common_Simple_MailCount": {
			long mail_count = (long)a_param[0];
			// Appending a long to a string calls its ToString, so this matches the other count
			// cases.
			str += mail_count;
		} break;

		case "TextFormat_Common_Simple_UnreadMailCount": {
			long unread_mail_count = (long)a_param[0];
			str += unread_mail_count;
		} break;

		case "TextFormat_Common_Simple_PlayerLevel": {
			long player_level = (long)a_param[0];
			str += player_level.ToString();
		} break;

		case "TextFormat_Common_Simple_OpenUserId": {
			string str_open_user_id = (string)a_param[0];
			if(str_open_user_id == null) {
				str_open_user_id = string.Empty;
			}
			else {
				str_open_user_id = str_open_user_id.Replace("\n",string.Empty);
				str_open_user_id = str_open_user_id.Replace("\r",string.Empty);
			}
			str += str_open_user_id;
		} break;

		case "TextFormat_Common_Simple_MailSubject": {
			string str_subject = (string)a_param[0];
			if(str_subject == null) {
				str_subject = string.Empty;
			}
			else {
				str_subject = str_subject.Replace("\n",string.Empty);
				str_subject = str_subject.Replace("\r",string.Empty);
			}
			str += str_subject;
		} break;

		case "TextFormat_Common_Simple_BbsThreadName": {
			string str_thread_name = (string)a_param[0];
			if(str_thread_name == null) {
				str_thread_name = string.Empty;
			}
			else {
				str_thread_name = str_thread_name.Replace("\n",string.Empty);
				str_thread_name = str_thread_name.Replace("\r",string.Empty);
			}
			str += str_thread_name;
		} break;

		case "TextFormat_Common_Simple_BbsResCount": {
			long res_count = (long)a_param[0];
			str += res_count.ToString();
		} break;

		case "TextFormat_Common_Simple_BombDoraName": {
			// The bomb-dora name and info keys append their text with no cleaning, so line breaks
			// in them are kept and a null value adds nothing.
			string str_name = (string)a_param[0];
			str += str_name;
		} break;

		case "TextFormat_Common_Simple_BombDoraInfoText": {
			string str_info = (string)a_param[0];
			str += str_info;
		} break;

		case "TextFormat_Common_Simple_MaterialCount": {
			long count = (long)a_param[0];
			str += count.ToString();
		} break;

		case "TextFormat_Common_Simple_MagicStoneCount": {
			long count = (long)a_param[0];
			str += count.ToString();
		} break;

		case "TextFormat_Common_Simple_ItemCount": {
			long count = (long)a_param[0];
			str += count.ToString();
		} break;

		case "TextFormat_Common_Simple_WeaponRankPoint": {
			// The rank point always gets a "+" in front, with no test on its sign, so 3 shows "+3"
			// and 0 shows "+0".
			long rank = (long)a_param[0];
			str += "+"+rank.ToString();
		} break;

		case "TextFormat_Common_Simple_UnitSupportValue": {
			long support_value = (long)a_param[0];
			str += support_value.ToString();
		} break;

		case "TextFormat_Common_Simple_ExpeditionQuestTitle": {
			string str_title = (string)a_param[0];
			// The quest title is appended as given; unlike the name keys, it keeps line breaks.
			str += str_title;
		} break;

		case "TextFormat_Common_Simple_UseTime_Min": {
			// The input is in minutes; the variable named sec holds the leftover minutes, and 1500
			// gives day 1, hour 1 and 0 minutes.
			long min = (long)a_param[0];
			long sec = min % 60;
			// For a value that is not negative, (min - sec) / 60 equals min / 60. For 2000
			// minutes, sec is 20 and min becomes 33 hours; then hour is 9 and day is 1, giving 1
			// day, 9 hours and 20 minutes.
			min = (min - sec) / 60;
			long hour = min % 24;
			min = (min - hour) / 24;
			long day = min;

			// Only the largest non-zero unit picks the message, so 0 days falls through to hours
			// and then to minutes alone.
			if (day > 0) {
				// The hour and minute values are passed even when zero, so 1440 minutes shows 1
				// day, 0 hours and 0 minutes in the day form.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_USETIME_DAY_HOUR_MIN , day.ToString() , hour.ToString() , sec.ToString());
			}
			else if (hour > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_USETIME_HOUR_MIN , hour.ToString() , sec.ToString());
			}
			else {
				// Under an hour only the minutes are passed, so 45 shows 45 minutes and 0 shows 0
				// minutes.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_USETIME_MIN , sec.ToString());
			}

		} break;

		case "TextFormat_Common_Simple_UseTime_MinAndHour": {
			// Whole hours are not folded into days here, so 1500 minutes shows as 25 hours and 0
			// minutes.
			long min = (long)a_param[0];
			long sec = min % 60;
			min = (min - sec) / 60;
			long hour = min;
			
			// An input under 60 gives hour 0 and takes the minutes-only message, so 59 shows 59
			// minutes, while 60 shows 1 hour and 0 minutes.
			if (hour > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_USETIME_HOUR_MIN , hour.ToString() , sec.ToString());
			}
			else {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , ( int ) ComMessage.eTextData.COMMON_USETIME_MIN , sec.ToString());
			}
			
		} break;

		case "TextFormat_Common_Simple_ShortTime": {
			long time = (long)a_param[0];

			int year;
			int month;
			int day;
			int hour;
			int min;
			int sec;
			
			// ConvDateTimeSplit returns the time's parts through out parameters. Only year, month
			// and day are compared below; hour, minute and second are left unused.
			UtilClock.ConvDateTimeSplit(out year, out month, out day, out hour, out min, out sec, time);

			DateTime now = DateTime.Now;
			// A time on today's local date shows the short form, and any other date shows the date
			// form; the check uses the device clock, not the server clock.
			if(year == now.Year && month == now.Month && day == now.Day) {
				// ConvDateTimeString4 is the formatter the HHMM key uses, and ConvDateTimeString3
				// is the one the YYYYMMDD key uses, so this key picks between those two outputs.
				str += UtilClock.ConvDateTimeString4(time);
			}
			else {
				str += UtilClock.ConvDateTimeString3(time);
			}

		} break;

		case "TextFormat_Common_Simple_FullTime": {
			long date = (long)a_param[0];
			// FullTime uses ConvDateTimeString1, the same formatter the gacha stamp period keys
			// apply to both ends of their period.
			str += UtilClock.ConvDateTimeString1(date);
		} break;
			
		case "TextFormat_Common_Simple_YYYYMMDD": {
			long date = (long)a_param[0];
			str += UtilClock.ConvDateTimeString3(date);
		} break;
			
		case "TextFormat_Common_Simple_HHMM": {
			long date = (long)a_param[0];
			str += UtilClock.ConvDateTimeString4(date);
		} break;

		case "TextFormat_Common_Simple_FutureDate_Sec": {
			long date = (long)a_param[0];
			// The remaining time comes back packed as decimal digits DD HH MM SS; for example
			// 1020304 is 1 day, 2 hours, 3 minutes, 4 seconds.
			long wk_date = ComUpdate.Instance.GetServerClockLong();
			// If either clock value is not positive, 99999999 is used, which unpacks to 99 days,
			// 99 hours, 99 minutes, 99 seconds.
			long wk = 99999999;
			if(wk_date > 0 && date > 0) {
				// The target date comes first and the server clock second, which gives the time
				// still left until the date, in the packed form described above.
				wk = UtilClock.GetDateTimeDiv(date, wk_date);
			}
			// Unpacking 3000510 gives sec 10, min 5, hour 0 and day 3. day takes every digit above
			// the hour pair, so it is not limited to two digits like the other parts.
			long sec = wk % 100;
			long min = (wk/100) % 100;
			long hour = (wk/10000) % 100;
			long day = (wk/1000000);
			// The message is chosen by the largest unit that is not zero, so 3 days and 0 hours
			// still uses the day form and shows the zero hour, minute and second values.
			if(day > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_01 , day.ToString(), hour.ToString(), min.ToString(), sec.ToString());
			}
			else if(hour > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_02 , hour.ToString(), min.ToString(), sec.ToString());
			}
			else if(min > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_03 , min.ToString(), sec.ToString());
			}
			else if(sec > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_04 , sec.ToString());
			}
			else {
				// A zero or negative remainder falls to the zero message with "0".
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_00 , "0");
			}
		} break;
						
		case "TextFormat_Common_Simple_FutureDate_HourAndSec": {
			long date = (long)a_param[0];
			long wk_date = ComUpdate.Instance.GetServerClockLong();
			// The same fallback as in the seconds key applies: a clock or date that is not
			// positive gives 99999999. That is 99 days and 99 hours, which become 99 + 99*24 =
			// 2475 hours here.
			long wk = 99999999;
			if(wk_date > 0 && date > 0) {
				wk = UtilClock.GetDateTimeDiv(date, wk_date);
			}
			long sec = wk % 100;
			long min = (wk/100) % 100;
			long hour = (wk/10000) % 100;
			long day = (wk/1000000);
			// Days are folded into hours, so 1020304 shows as 26 hours, 3 minutes, 4 seconds.
			hour += day*24;
			if(hour > 0) {
				// Because days are already in the hour count, this key has no day message;
				// anything from one hour up takes the hour form.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_02 , hour.ToString(), min.ToString(), sec.ToString());
			}
			else if(min > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_03 , min.ToString(), sec.ToString());
			}
			else if(sec > 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_04 , sec.ToString());
			}
			else {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_00 , "0");
			}
		} break;
			
		case "TextFormat_Common_Simple_FutureDate_HHHHMMSS": {
			long date = (long)a_param[0];
			long wk_date = ComUpdate.Instance.GetServerClockLong();
			long wk = 99999999;
			if(wk_date > 0 && date > 0) {
				wk = UtilClock.GetDateTimeDiv(date, wk_date);
			}
			// A negative difference shows as all zeros.
			if(wk >= 0) {
				// With the 99999999 fallback this gives 2475 hours, and the minute and second
				// pairs are shown as unpacked, so the text is "2475:99:99".
				long WK_sec = wk%100;
				long WK_min = (wk/100)%100;
				long WK_hour = (wk/10000)%100;
				long WK_day = (wk/1000000);
				WK_hour += WK_day*24;
				// Hours are padded to at least two digits but never cut, so 26 hours shows as "26"
				// and 100 hours as "100".
				if(WK_hour <= 0) {
					// Reaching this branch means exactly zero hours, because wk is not negative
					// here.
					str += "00:";
				}
				else if(WK_hour < 10) {
					str += "0" + WK_hour.ToString() + ":";
				}
				else {
					str += WK_hour.ToString() + ":";
				}
				// d2 pads minutes and seconds to two digits, so 5 hours, 5 minutes and 7 seconds
				// gives "05:05:07".
				str += WK_min.ToString("d2") + ":" + WK_sec.ToString("d2");
			}
			else {
				str += "00:00:00";
			}
		} break;
		
		case "TextFormat_Common_Simple_FutureDate_MMSS": {
			long date = (long)a_param[0];
			long wk_date = ComUpdate.Instance.GetServerClockLong();
			long wk = 99999999;
			if(wk_date > 0 && date > 0) {
				wk = UtilClock.GetDateTimeDiv(date, wk_date);
			}
			if(wk >= 0) {
				long WK_sec = wk%100;
				// Minutes take every digit above the seconds, so any hour and day digits stay in
				// the packed number instead of being converted to minutes.
				long WK_min = (wk/100);
				// For 10203, which is 1 hour, 2 minutes and 3 seconds, WK_min is 102 and the text
				// is "102:03". The 99999999 fallback gives "999999:99".
				str += WK_min.ToString("d2") + ":" + WK_sec.ToString("d2");
			}
			else {
				// A negative difference shows as "00:00", matching the all-zero text of the
				// HHHHMMSS key.
				str += "00:00";
			}
		} break;

		case "TextFormat_Common_Simple_OldDate": {
			long date = (long)a_param[0];
			long wk_date = ComUpdate.Instance.GetServerClockLong();
			long wk = 99999999;
			if(wk_date > 0 && date > 0) {
				// The arguments are in the opposite order from the future cases, giving the time
				// that has passed since the date.
				wk = UtilClock.GetDateTimeDiv(wk_date, date);
			}
			// day is not taken modulo 100, so any number of days counts; the 99999999 fallback
			// gives 99 days and therefore the fixed message for 31 days or more.
			long day = wk/1000000;
			long hour = (wk/10000) % 100;
			long min = (wk/100) % 100;
			
			// One slot is enough because each branch below passes a single number to its message.
			string[] str_param = new string[1];
			
			// Anything 31 days or older shows one fixed message with no number.
			if(day >= 31) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_SIMPLE_OLD_DATE_03);
			}
			else if(day > 0) {
				str_param[0] = day.ToString();
				// A day count from 1 to 30 takes this branch, so 5 days passes "5".
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_OLD_DATE_02 , str_param);
			}
			else if(hour > 0) {
				str_param[0] = hour.ToString();
				// Under a day only the hour count is passed, so 3 hours and 40 minutes passes "3"
				// and the minutes are dropped.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_OLD_DATE_01 , str_param);
			}
			else if (min > 0) {
				// Under an hour, whether or not any minutes have passed, the same message with "1"
				// is shown.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_00 , "1");
			}
			else {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SIMPLE_FUTURE_DATE_00 , "1");
			}
		}	break;
			
		case "TextFormat_Text_LastPlayTime": {
				// This key and the other fixed-text keys that follow read no parameters, so they
				// can be called with none; each returns one message from the COMMON data.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_NowPlaying);
			} break;

		case "TextFormat_Text_NotFoundPlayerInfo": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_NOT_FOUND_PLAYER_INFO);
		} break;
			
		case "TextFormat_Text_LabelRecver": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_RECVER);
		} break;
			
		case "TextFormat_Text_LabelSender": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SENDER);
		} break;

		case "TextFormat_Text_RecruitOn": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_RECRUIT_ON);
		} break;

		case "TextFormat_Text_RecruitOff": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_RECRUIT_OFF);
		} break;

		case "TextFormat_Text_AutoJoinOn": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_AUTO_JOIN_ON);
		} break;
			
		case "TextFormat_Text_AutoJoinOff": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_AUTO_JOIN_OFF);
		} break;
			
		case "TextFormat_Text_BestSearch": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BestSearch);
		} break;
						
 		case "TextFormat_Text_NameSearch": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_NameSearch);
		} break;
			
		case "TextFormat_Text_UnionJoinRequestIsEmpty": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_UNION_JOIN_REQUEST_IS_EMPTY);
		} break;

		case "TextFormat_Mail_SenderUserNameAndOpenID": {
			string obj_user_name = (string)a_param[0];
			if(obj_user_name == null) {
				obj_user_name = string.Empty;
			}
			else {
				obj_user_name = obj_user_name.Replace("\n",string.Empty);
				obj_user_name = obj_user_name.Replace("\r",string.Empty);
			}
			// The ID is cleaned the same way as the name, so the test below sees it without line
			// breaks.
			string obj_open_user_id = (string)a_param[1];
			if(obj_open_user_id == null) {
				obj_open_user_id = string.Empty;
			}
			else {
				obj_open_user_id = obj_open_user_id.Replace("\n",string.Empty);
				obj_open_user_id = obj_open_user_id.Replace("\r",string.Empty);
			}
			str += obj_user_name;
			// The open ID is put in parentheses only when it is non-empty and not "0".
			if(obj_open_user_id.Length > 0 && obj_open_user_id != "0") {
				// For name "abc" and ID "123" the result is "abc(123)". With ID "0", an empty ID
				// or a null ID it is just "abc".
				str += "(";
				str += obj_open_user_id;
				str += ")";
			}
		} break;
			
		case "TextFormat_Mail_OneLine": {
			string aStr_OneLine = (string)a_param[0];
			// The one-line and body keys append their text as given, so line breaks are kept and a
			// null value adds nothing.
			str += aStr_OneLine;
		} break;

		case "TextFormat_Mail_Body": {
			string aStr_Body = (string)a_param[0];
			str += aStr_Body;
		} break;
			
		case "TextFormat_Mail_FromMaster": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_FROM_MASTER);
		} break;
			
		case "TextFormat_Mail_ItemCount": {
			long item_count = (long)a_param[0];
			// The item count is passed to the mail alert message as decimal text, so 3 items pass
			// "3".
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MAIL_ALART_GET , item_count.ToString());
		} break;
			
		case "TextFormat_Mail_ResultDialogTitle": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MAIL_ALART);
		} break;

		case "TextFormat_Mail_ResultDialogGuide": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MAILCHECK);
		} break;
			
		case "TextFormat_Mail_Guide": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MAILGUIDE);
		} break;
			
			
		case "TextFormat_Union_OsiraseText": {
			string obj_str_text = (string)a_param[0];
			// These cases replace the result rather than appending, so a null parameter makes the
			// method return null.
			str = obj_str_text;
		} break;

		case "TextFormat_Union_BbsWriteComment": {
			string obj_str_comment = (string)a_param[0];
			str = obj_str_comment;
		} break;

		case "TextFormat_Union_UserComment": {
			string obj_str_comment = (string)a_param[0];
			str = obj_str_comment;
		} break;

		case "TextFormat_Union_UserAchieveCount": {
			long aLong_res_count = (long)a_param[0];
			// A negative count yields empty text, so a caller can pass a negative value to hide
			// the count.
			if(aLong_res_count >= 0) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_UNION_TORCH , aLong_res_count.ToString());
			}
			else {
				str += string.Empty;
			}
		} break;

		case "TextFormat_Union_RecruitText": {
			string aStr_RecruitText = (string)a_param[0];
			str = aStr_RecruitText;
		} break;

		case "TextFormat_Union_UserLevel": {
			long user_level = (long)a_param[0];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_PLAYER_LEVEL , user_level.ToString());
		} break;

		case "TextFormat_Union_Ranking": {
			string str_name = (string)a_param[0];
			long rank = (long)a_param[1];
			// The name and rank are joined with " : ", so "abc" and 3 give "abc : 3". A null name
			// appends nothing, giving " : 3".
			str += str_name + " : " + rank.ToString();
		} break;

		case "TextFormat_Union_RecruitTextGuide": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_RECRUIT_TEXT_GUIDE);
		} break;
			
		case "TextFormat_Union_Torch_UserName": {
			string user_name = (string)a_param[0];
			long torch = (long)a_param[1];
			if(user_name == null) {
				user_name = string.Empty;
			}
			else {
				user_name = user_name.Replace("\n",string.Empty);
				user_name = user_name.Replace("\r",string.Empty);
			}
			// With a negative torch count only the cleaned name is shown, without the count
			// message.
			if(torch >= 0) {
				// The cleaned name and the count go to one message, which decides how they are
				// laid out; a torch count of 0 still takes this branch.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_UNION_TORCH_USER_NAME , user_name , torch.ToString());
			}
			else {
				str += user_name;
			}
		} break;

		case "TextFormat_UserInfo_UserComment" : {
			string obj_str_comment = (string)a_param[0];
			// This key replaces the result with the comment, like the union comment keys, so a
			// null comment here also makes the method return null.
			str = obj_str_comment;
		} break;

		case "TextFormat_SelList_ItemCount": {
			long item_count = (long)a_param[0];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_ITEM_COUNT , item_count.ToString());
		} break;

		case "TextFormat_SelList_RewardItemCount": {
			long item_count = (long)a_param[0];
			// The reward count gets a lowercase x in front without the message table, so 3 gives
			// "x3".
			str += "x" + item_count.ToString();
		} break;

		case "TextFormat_SelList_NoExistPairWeapon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_NO_EXIST_PAIR_WEAPON);
		} break;

		case "TextFormat_SelList_NoEquipWeapon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON, (int)ComMessage.eTextData.COMMON_NO_EQUIP_WEAPON);
		} break;
			
		case "TextFormat_SelList_FilterButtonInfo": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_FILTER_SETTING_INFO);
		} break;
			
		case "TextFormat_SelList_GuideText_Expedition": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_EXPEDITION_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_ExpeditionChara": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_EXPEDITION_1ST_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_ExpeditionWeapon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_EXPEDITION_2ND_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_TradeWeapon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_TRADE_WEAPON_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Organize_Once": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_ORGANIZE_CHARA_ONCE_GUIDE);
		} break;

		case "TextFormat_SelList_GuideText_Organize_Multi": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_ORGANIZE_CHARA_MULTI_GUIDE);
		} break;

		case "TextFormat_SelList_GuideText_Equip_Weapon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_EQUIP_WEAPON_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Gacha_Result": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_GACHA_RESULT_GUIDE);
		} break;

		case "TextFormat_SelList_GuideText_Gacha_Stamp": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_GACHA_STAMP_RESULT_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_Hp": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_HP_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_Attack": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_ATTACK_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_Defence": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_DEFENCE_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_Recover": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_RECOVER_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_VsHuman": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_VS_HUMAN_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_VsDragon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_VS_DRAGON_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_VsBeast": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_VS_BEAST_GUIDE);
		} break;
			
		case "TextFormat_SelList_GuideText_Support_VsInsect": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_WEAPON_SUPPORT_VS_INSECT_GUIDE);
		} break;

		case "TextFormat_SelList_GuideText_Gacha_Pickup": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_GACHAHELP_39);
		} break;
			
		case "TextFormat_SelList_MainSkillInfo": {
			string str_message = (string)a_param[0];
			str += str_message;
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_0": {
			// The SortItem_0 entry of each sort list passes one extra empty-string argument to
			// GetText, while the other sort entries pass none.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_NONE , string.Empty);
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_1": {
			// The weapon, gacha, organize and support sort lists reuse the same COMMON_SORT texts,
			// so changing one message changes every list that shows it.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_LV_HIGHT	);
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_2": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_LV_LOW	);
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_3": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_RARE	);
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_4": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_COST	);
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_5": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_HATE	);
		} break;
			
		case "TextFormat_SelList_Equip_Weapon_SortItem_6": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_STAR	);
		} break;
			
		case "TextFormat_SelList_Gacha_SortItem_0": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_NONE , string.Empty);
		} break;
			
		case "TextFormat_SelList_Gacha_SortItem_1": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_LV_HIGHT	);
		} break;
			
		case "TextFormat_SelList_Gacha_SortItem_2": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_LV_LOW	);
		} break;
			
		case "TextFormat_SelList_Gacha_SortItem_3": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_RARE	);
		} break;
			
		case "TextFormat_SelList_Gacha_SortItem_4": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_HATE	);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_0": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_NONE , string.Empty);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_1": {
			// The organize and support lists use the MP sort texts in positions 1 and 2, where the
			// weapon and gacha lists use the level texts.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_MP_HIGHT	);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_2": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_MP_LOW	);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_3": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_RARE	);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_4": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_COST	);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_5": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_LEADER	);
		} break;
			
		case "TextFormat_SelList_Organize_SortItem_6": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_EQUIP_SLOT	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_0": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_NONE , string.Empty);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_1": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_MP_HIGHT	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_2": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_MP_LOW	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_3": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_RARE	);
		} break;

		case "TextFormat_SelList_Support_SortItem_4": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_COST	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_5": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_LEADER	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_6": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_EQUIP_SLOT	);
		} break;

		case "TextFormat_SelList_Support_SortItem_7_Hp": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_HP	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_Attack": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_ATK	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_Defence": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_DEF	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_Recover": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_REC	);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_VsHuman": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_VS_HUMAN);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_VsDragon": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_VS_DRAGON);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_VsBeast": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_VS_BEAST);
		} break;
			
		case "TextFormat_SelList_Support_SortItem_7_VsInsect": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_SORT_SUPPORT_VS_INSECT);
		} break;
			
		case "TextFormat_UserInfo_FreeUnion": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_NoEntry);
		} break;
			
		case "TextFormat_BombDora_LockMessage": {
			// The lock count is passed to the lock message as decimal text.
			long lock_count = (long)a_param[0];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_LOCK , lock_count.ToString());
		} break;

		case "TextFormat_BombDora_MaterialLabel": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_MATERIAL_LABEL);
		} break;

		case "TextFormat_BombDora_CountLabel": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_COUNT_LABEL);
		} break;
			
		case "TextFormat_BombDora_TimeLabel": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_TIME_LABEL);
		} break;
			
		case "TextFormat_BombDora_ResultDialogTitle": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_ALART_TITLE);
		} break;
			
		case "TextFormat_BombDora_ResultDialogGuide": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_ALART_GUIDE);
		} break;
			
		case "TextFormat_BombDora_ResultCount": {
			long result_count = (long)a_param[0];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_BOM_ALART_COUNT , result_count.ToString());
		} break;
			
		case "TextFormat_MagicStone_WindowTitle": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MagicStone_WindowTitle);
		} break;
			
		case "TextFormat_MagicStone_FreeCaption": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MagicStone_FreeCaption);
		} break;
			
		case "TextFormat_MagicStone_Charge": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_MagicStone_Charge);
		} break;

		case "TextFormat_ShopAgreement_OneLine": {
			string text = (string)a_param[0];
			str += text;
		} break;
			
		case "TextFormat_ZalvobexDialog_Message": {
			long stage = (long)a_param[0];
			// Values other than 0, 1 and 2 fall back to the message for 0.
			switch (stage) {
			case 0:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_No2DiaShop);
				break;
			case 1:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_No3DiaShop);
				break;
			case 2:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_No4DiaShop);
				break;
			default:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_No2DiaShop);
				break;
			}
		} break;
			
		case "TextFormat_Organize_SupportName": {
			long out_type = (long)a_param[0];
			// Only values 0 to 7 have text; any other value gives an empty string.
			switch(out_type) {
			case 0:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_MAXHP);		break;
			case 1:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_ATTACK);		break;
			case 2:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_DEFENSE);		break;
			case 3:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_RECOVER);		break;
			case 4:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_TAIJIN);		break;
			case 5:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_TAIRYU);		break;
			case 6:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_TAIGAIRIKU);	break;
			case 7:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_LABEL_SATDATA_TAIGAISORA);	break;
			}
		} break;

		case "TextFormat_Organize_SupportValue": {
			long value = (long)a_param[0];
			// The value is passed to the support message as decimal text, so 25 passes "25".
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.COMMON_ORGANIZE_WEP_SUPPORT , value.ToString());
		} break;
			
		case "TextFormat_Gacha_CastInfo": {
			// This key appends nothing and returns empty text, unlike an unknown key, which
			// returns the key itself.
			str += string.Empty;
		} break;

		// Convert.ToInt64 accepts any boxed numeric type and numeric strings, unlike the unboxing
		// casts elsewhere, so both int and long work here, and a null parameter gives 0.
		case "TextFormat_Gacha_PayMagicStone_Count": {
			long pay_magic_stone = System.Convert.ToInt64(a_param[0]);	// ComUser's int count
			str += pay_magic_stone.ToString();
		} break;

		case "TextFormat_Gacha_FreeMagicStone_Count": {
			long free_magic_stone = System.Convert.ToInt64(a_param[0]);	// ComUser's int count
			str += free_magic_stone.ToString();
		}	break;
			
		case "TextFormat_Gacha_PayMagicStone_Name": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_PAY_MAGICSTONE_NAME);
		}	break;
			
		case "TextFormat_Gacha_FreeMagicStone_Name": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_FREE_MAGICSTONE_NAME);
		} break;
			
		case "TextFormat_Gacha_UseItemCount":{
			string item_name = (string)a_param[0];
			// The gacha item count keys convert only the count; the name is still unboxed as
			// string, so the first parameter must be a string or null.
			long value = System.Convert.ToInt64(a_param[1]);	// the gacha passes its int counts
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_13 , item_name , value.ToString());
		} break;

		case "TextFormat_Gacha_UsePayItemCount":{
			string item_name = (string)a_param[0];
			long value = System.Convert.ToInt64(a_param[1]);	// the gacha passes its int counts
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_PAY_ITEM_COUNT , item_name , value.ToString());
		} break;
			
		case "TextFormat_Gacha_FirstSaleInfo":{
			// Both values must be boxed longs; they are passed to the message as decimal text in
			// parameter order.
			long move_box_count = (long)a_param[0];
			long box_num = (long)a_param[1];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_FIRST_SALE_INFO , move_box_count.ToString() , box_num.ToString());
		}	break;

		case "TextFormat_Gacha_StampBonusInfo":{
			// Read as int, not long like the other cases, so callers must box int values here.
			int now_cast_type = (int)a_param[0];
			int cast_type = (int)a_param[1];
			
			// The pair (1,1) and any pair outside 1 to 3 produce empty text.
			if(now_cast_type == 1 && cast_type == 1) {
				// 表示しない
			}
			else if(now_cast_type == 1 && cast_type == 2) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_30);
			}
			else if(now_cast_type == 1 && cast_type == 3) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_31);
			}
			
			else if(now_cast_type == 2 && cast_type == 1) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_28);
			}
			else if(now_cast_type == 2 && cast_type == 2) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_32);
			}
			else if(now_cast_type == 2 && cast_type == 3) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_33);
			}
			
			else if(now_cast_type == 3 && cast_type == 1) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_29);
			}
			else if(now_cast_type == 3 && cast_type == 2) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_34);
			}
			else if(now_cast_type == 3 && cast_type == 3) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHHA_ANNOTATION_35);
			}
		}	break;
			
		case "TextFormat_Gacha_ButtonInfo":{
			string str_message = (string)a_param[0];
			str += str_message;
		}	break;

		case "TextFormat_Gacha_Annotation":{
			long aStr_01 = (long)a_param[0];
			long aStr_02 = (long)a_param[1];
			// The two longs are handed to GetText as they are, not turned into text first as most
			// other keys do.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION , aStr_01, aStr_02);
		}	break;

		case "TextFormat_Gacha_WeaponKindAndWeaponName":{
			long aLong_id = (long)a_param[0];
			long aLong_limit = (long)a_param[1];
			
			// ParamCommon.GetWeapon is given the id narrowed to int, and its result is used
			// without a null check.
			ParamWeapon dummy_data = ParamCommon.GetWeapon((int) aLong_id);
			// The limit suffix is added only when positive, the same rule as in the WeaponName
			// key, and the name with its suffix goes into whichever kind message is chosen.
			string str_name = dummy_data.GetName();
			if(aLong_limit > 0) {
				str_name = str_name + "+" + aLong_limit.ToString();
			}
			switch(dummy_data.GetParam(2)) {	//	0:近接物理 1:遠隔物理 2:近接魔法 3:遠隔魔法 4:自動物理 5:自動魔法 6:ニュートラル
			case 0:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_04 , str_name);	break;
			case 1:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_05 , str_name);	break;
			case 2:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_06 , str_name);	break;
			case 3:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_07 , str_name);	break;
			case 4:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_08 , str_name);	break;
			case 5:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_09 , str_name);	break;
			case 6:		str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_10 , str_name);	break;
			// An unknown kind uses the same text as kind 6.
			default:	str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_ANNOTATION_10 , str_name);	break;
			}
		}	break;

		case "TextFormat_Gacha_ItemNameAndCount":{
			string aStr_name = (string)a_param[0];
			long aLong_count = (long)a_param[1];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_ITEM_NAME_COUNT , aStr_name , aLong_count.ToString());
		}	break;

		case "TextFormat_Gacha_ItemCount": {
			long count = System.Convert.ToInt64(a_param[0]);	// an int item count
			// The count is passed as decimal text; like the other Convert.ToInt64 keys, this one
			// accepts an int as well as a long.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_PRICE_ITEM , count.ToString());
		}	break;

		case "TextFormat_Gacha_StampGuide": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_STAMP_INFO);
		} break;

		case "TextFormat_Gacha_StampDate_Nomal": {
			long date_01 = (long)a_param[0];
			long date_02 = (long)a_param[1];
			// Both ends of the stamp period use ConvDateTimeString1, the FullTime formatter, and
			// the event key below does the same with its own message.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_STAMP_NORMAL , UtilClock.ConvDateTimeString1(date_01), UtilClock.ConvDateTimeString1(date_02));
		} break;

		case "TextFormat_Gacha_StampDate_Event": {
			long date_01 = (long)a_param[0];
			long date_02 = (long)a_param[1];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_STAMP_EVENT , UtilClock.ConvDateTimeString1(date_01), UtilClock.ConvDateTimeString1(date_02));
		} break;

		case "TextFormat_Gacha_StampTitle": {
			string str_title = (string)a_param[0];
			str += str_title;
		} break;
			
		case "TextFormat_Gacha_Error": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_CHECK_NAME);
		} break;
			
		case "TextFormat_Gacha_ToMail": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_CHECK_INFO);
		} break;

		case "TextFormat_Gacha_Attention_ItemName": {
			string aStr_Value1 = (string)a_param[0];
			long aLong_Value2 = (long)a_param[1];
			// The item name and the count go to the check message, the count as decimal text.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.GACHA_USE_CHECK_ITEM , aStr_Value1, aLong_Value2.ToString());
		} break;
			
		case "TextFormat_Gacha_Attention_ItemInfo": {
			string aStr_Value1 = (string)a_param[0];
			str += aStr_Value1;
		} break;
						
		case "TextFormat_Expedition_Top_Header": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_TOP_HEADER);
		} break;

		case "TextFormat_Expedition_Top_Footer": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_TOP_FOOTER);
		} break;
			
		case "TextFormat_Expedition_ListItem_Fix": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_ITEM_FIX);
		} break;
			
		case "TextFormat_Expedition_ListItem_Execute": {
			long date = (long)a_param[0];
			// Reuses the hours-and-minutes format so the time here follows the same rules, days
			// folded into hours.
			string date_text = TextFormatConvert("TextFormat_Common_Simple_FutureDate_HourAndSec" , date);
			// The nested call reads the server clock, so rebuilding this text later gives a
			// smaller remaining time.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_ITEM_EXECUTION , date_text);
		} break;
			
		case "TextFormat_Expedition_ListItem_Rank": {
			long rank = (long)a_param[0];
			// The rank is boxed as a long again, which matches the long unbox in the
			// RankInfo_Value key; a rank outside 1 to 10 puts empty text into the message.
			string rank_text = TextFormatConvert("TextFormat_Expedition_RankInfo_Value" , rank);
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_ITEM_RANK , rank_text);
		} break;
			
		case "TextFormat_Expedition_RankInfo_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_TITLE);
		} break;

		case "TextFormat_Expedition_WeaponInfo_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RECOMMEND_TITLE);
		} break;

		case "TextFormat_Expedition_TimeInfo_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_TIME_TITLE);
		} break;

		case "TextFormat_Expedition_PlaceInfo_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_PLACE_TITLE);
		} break;

		case "TextFormat_Expedition_GetExp_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_GET_EXP_TITLE);
		} break;

		case "TextFormat_Expedition_GetGold_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_GET_GOLD_TITLE);
		} break;

		case "TextFormat_Expedition_GetMaterial_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_GET_MATERIAL_TITLE);
		} break;

		case "TextFormat_Expedition_LogWindow_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_TITLE);
		} break;
			
		case "TextFormat_Expedition_RankInfo_Value": {
			long rank = (long)a_param[0];
			// Ranks run 1 to 10 and map to the 00 to 09 texts; anything else gives empty text.
			switch(rank) {
			case 1:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_00);
				break;
			case 2:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_01);
				break;
			case 3:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_02);
				break;
			case 4:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_03);
				break;
			case 5:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_04);
				break;
			case 6:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_05);
				break;
			case 7:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_06);
				break;
			case 8:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_07);
				break;
			case 9:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_08);
				break;
			case 10:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_RANK_09);
				break;
			}

		} break;
			
		case "TextFormat_Expedition_WeaponInfo_Value": {
			// The cast throws InvalidCastException unless a_param[0] is an
			// ExpeditionTool.RecommandParam.
			ExpeditionTool.RecommandParam param = (ExpeditionTool.RecommandParam)a_param[0];
			// The array is sized by the recommend list count, and each kind found fills the next
			// slot in a fixed order.
			string[] arr = new string[param.recommend_list.Count];
			int count = 0;
			int i;
			// Every slot is cleared to empty first, though only the first count slots are joined
			// below.
			for(i = 0 ; i < arr.Length ; i++) {
				arr[i] = string.Empty;
			}

			// Kinds 0, 1, 2, 3 and 5 are tested in that order. The array has recommend_list.Count
			// slots, so that count has to be at least the number of kinds found, or a write here
			// throws IndexOutOfRangeException.
			if(param.GetWeaponKind(0) == true) {
				arr[count] = ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TYPE_MELEE_PHYSIC);
				count++;
			}
			if(param.GetWeaponKind(1) == true) {
				arr[count] = ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TYPE_RANGE_PHYSIC);
				count++;
			}
			if(param.GetWeaponKind(2) == true) {
				arr[count] = ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TYPE_MELEE_MAGIC);
				count++;
			}
			if(param.GetWeaponKind(3) == true) {
				arr[count] = ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TYPE_RANGE_MAGIC);
				count++;
			}
			if(param.GetWeaponKind(5) == true) {
				arr[count] = ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TYPE_NEUTRAL);
				count++;
			}

			// Kinds found are joined with "/", with no separator after the last one.
			for(i = 0 ; i < count ; i++) {
				if(i < count - 1) {
					str += arr[i] + "/";
				}
				else {
					str += arr[i];
				}
			}
		} break;
			
		// Unlike most keys, this one unboxes place as int, so passing a long throws
		// InvalidCastException.
		case "TextFormat_Expedition_PlaceInfo_Value": {
			int place = (int)a_param[0];
			// place is 1-based: place 1 maps to EXPEDITION_PLACE_CITY itself, and each next place
			// to the next text id.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , ((int)ComMessage.eTextData.EXPEDITION_PLACE_CITY + place) - 1);
		} break;

		case "TextFormat_Expedition_GetExp_Value": {
			// The exp, gold and material value keys print a long with ToString and no message, so
			// 1500 shows "1500" with no digit grouping.
			long exp = (long)a_param[0];
			str += exp.ToString();
		} break;

		case "TextFormat_Expedition_GetGold_Value": {
			long gold = (long)a_param[0];
			str += gold.ToString();
		} break;

		case "TextFormat_Expedition_GetMaterial_Value": {
			long material = (long)a_param[0];
			str += material.ToString();
		} break;

		case "TextFormat_Expedition_ItemCount": {
			// The count is passed to the expedition item count message as decimal text.
			long count = (long)a_param[0];
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_ITEM_COUNT , count.ToString());
		} break;

		case "TextFormat_Expedition_Info": {
			string info = (string)a_param[0];
			str += info;
		} break;

		case "TextFormat_Expedition_StateExecute": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_STATE_EXECUTE);
		} break;

		case "TextFormat_Expedition_Time_Title": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_TIME_LABEL);
		} break;
			
		case "TextFormat_Expedition_Rate": {
			long rate = (long)a_param[0];
			// The rate is passed as decimal text; no sign or scaling is added here.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_PLAN_RATE , rate.ToString());
		} break;
			
		case "TextFormat_Expedition_Notification": {
			string title = (string)a_param[0];
			// The title goes into the finish notification unchanged, with no line-break removal or
			// null check.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_FINISH_NOTIFICATION , title);
		} break;

		case "TextFormat_Expedition_NoticeFlag": {
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_FINISH_GUIDE);
		} break;

		case "TextFormat_Expedition_Log": {

			ExpeditionTool.LogListItem param = (ExpeditionTool.LogListItem)a_param[0];

			// An unlisted log type gives empty text; only s_LogType_Reward passes the log's string data
			// into its message.
			switch(param.logtype) {
			// Case labels must be constants, so the ExpeditionTool log type values used here are
			// constants. Each one maps to its own EXPEDITION_LOG text, numbered 01 to 29 in case
			// order.
			case ExpeditionTool.s_LogType_WeaponKind_Axe_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_01);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Axe_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_02);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Sword_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_03);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Sword_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_04);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Shield_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_05);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Shield_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_06);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Bow_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_07);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Bow_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_08);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Hammer_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_09);
				break;
			case ExpeditionTool.s_LogType_WeaponKind_Hammer_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_10);
				break;
			case ExpeditionTool.s_LogType_WeaponMasterId_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_11);
				break;
			case ExpeditionTool.s_LogType_WeaponMasterId_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_12);
				break;
			case ExpeditionTool.s_LogType_WeaponLevelAverage_Over10:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_13);
				break;
			case ExpeditionTool.s_LogType_WeaponLevelAverage_Over:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_14);
				break;
			case ExpeditionTool.s_LogType_WeaponLevelAverage_Under:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_15);
				break;
			case ExpeditionTool.s_LogType_WeaponLevelAverage_Under10:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_16);
				break;
			case ExpeditionTool.s_LogType_WeaponSkillId_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_17);
				break;
			case ExpeditionTool.s_LogType_WeaponSkillId_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_18);
				break;
			case ExpeditionTool.s_LogType_WeaponUniqueSkillLevelAverage_Over:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_19);
				break;
			case ExpeditionTool.s_LogType_WeaponUniqueSkillLevelAverage_Under:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_20);
				break;
			case ExpeditionTool.s_LogType_WeaponRankPoint_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_21);
				break;
			case ExpeditionTool.s_LogType_WeaponRankPoint_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_22);
				break;
			case ExpeditionTool.s_LogType_CharaMasterId_Exist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_23);
				break;
			case ExpeditionTool.s_LogType_CharaMasterId_NoExist:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_24);
				break;
			case ExpeditionTool.s_LogType_CharaLevelAverage_Over:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_25);
				break;
			case ExpeditionTool.s_LogType_CharaLevelAverage_Under:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_26);
				break;
			case ExpeditionTool.s_LogType_Success:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_27);
				break;
			case ExpeditionTool.s_LogType_Failed:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_28);
				break;
			case ExpeditionTool.s_LogType_Reward:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.EXPEDITION_LOG_29, param.stringdata);
				break;
			}

		} break;

		case "TextFormat_ArenaTop_Title":{
			// The title is appended as given; the NoTitle key below is the one that supplies a
			// fixed text.
			string title = (string)a_param[0];
			str += title;
		}	break;

		case "TextFormat_ArenaTop_NoTitle":{
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORMAL_MODE);
		} break;

		case "TextFormat_ArenaTop_Date":{

			long start = (long)a_param[0];
			long end = (long)a_param[1];
			long now_clock = ComUpdate.Instance.GetServerClockLong();

			// The period text comes first on every call; ConvDateTimeString6 formats both the
			// start and the end.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORMAL_PERIOD , UtilClock.ConvDateTimeString6(start) , UtilClock.ConvDateTimeString6(end));

			// Once the end time has passed by server clock, the attention text is added after the
			// period.
			if (end > now_clock) {
				
			}
			else {
				// An end equal to the server clock already adds the attention text, since only an
				// end later than the clock skips it.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORMAL_ATTENTION);
			}

		} break;

		case "TextFormat_ArenaTop_Category_Name":{
			
			long cat_num = (long)a_param[0];
			
			// Categories run 1 to 4; any other value shows the normal title.
			switch (cat_num) {
			case 1:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORMAL_TITLE);
				break;
			case 2:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_UNION_TITLE);
				break;
			case 3:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_FRIEND_TITLE);
				break;
			case 4:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_ROBOT_TITLE);
				break;
			default:
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORMAL_TITLE);
				break;
			}
			
			
		} break;

		case "TextFormat_ArenaTop_Rank_Label":{
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_RANK_LABEL);
		} break;

		case "TextFormat_ArenaTop_RankPoint_Label":{
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_RANK_POINT_LABEL);
		} break;

		case "TextFormat_ArenaTop_Rank_Value":{
			
			long rank = (long)a_param[0];
			
			// Rank 0 or less shows the no-rank text.
			if(rank > 0) {
				// The rank is passed to GetText as a long, not as text.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_RANK , rank);
			}
			else {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NO_RANK);
			}
			
		} break;

		case "TextFormat_ArenaTop_RankPoint_Value":{
			
			long point = (long)a_param[0];
			
			// Rank points and total points are printed as a bare long with ToString, with no
			// message around them.
			str += point.ToString();
			
		} break;

		case "TextFormat_ArenaTop_Arrival_TotalPoint_Label":{
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_ALL_RANK_POINT_LABEL);
		} break;

		case "TextFormat_ArenaTop_Arrival_TotalPoint_Value":{
			
			long point = (long)a_param[0];
			
			str += point.ToString();
			
		} break;

		case "TextFormat_ArenaTop_Arrival_Date":{
			
			long start = (long)a_param[0];
			long end = (long)a_param[1];
			
			// The ranking period uses ConvDateTimeString7, a different formatter from the
			// ConvDateTimeString6 used by the ArenaTop_Date key.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORMAL_RANK_PERIOD , UtilClock.ConvDateTimeString7(start) , UtilClock.ConvDateTimeString7(end));
			
		} break;

		case "TextFormat_ArenaTop_Stamina_Add":{
			
			long add = (long)a_param[0];

			str += add.ToString();

		} break;

		case "TextFormat_ArenaTop_Stamina_Time":{

			long time = (long)a_param[0];
			
			// A time of 0 or less shows the no-increase text instead of a clock.
			if (time > 0) {
				// ConvDateTimeString5 is only called for times above 0.
				str += UtilClock.ConvDateTimeString5(time);
			}
			else {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NO_INCREASE);
			}

		} break;

		case "TextFormat_ArenaTop_UseStamina":{
			
			long time = (long)a_param[0];
			
			// A negative stamina value shows the error text.
			if (time >= 0) {
				// Zero is a valid value and shows as "0"; only values below zero switch to the
				// error text.
				str += time.ToString();
			}
			else {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_ERROR_STAMINA_NUM);
			}
			
		} break;

		case "TextFormat_ArenaTop_Combo_Count":{
			
			long count = (long)a_param[0];

			str += count.ToString();
			
		} break;

		case "TextFormat_ArenaTop_Combo_Zero_State":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_COMBO_NO_TAREGT);

		} break;

		case "TextFormat_ArenaTop_Combo_One_State":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_COMBO_FRIEND_NAME);

		} break;

		case "TextFormat_ArenaTop_Combo_Zero_Info":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_COMBO_NO_TAREGT_GUIDE);

		} break;

		case "TextFormat_ArenaTop_Combo_One_Info":{
			
			long count = (long)a_param[0];
			
			// The count is passed as decimal text to the friend combo guide message.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_COMBO_FRIEND_GUIDE , count.ToString());
			
		} break;

		case "TextFormat_ArenaTop_Combo_LimitTime":{
			
			long time = (long)a_param[0];
			
			// Reuses the MMSS key, so the combo limit shows all remaining minutes plus seconds,
			// and a negative difference shows "00:00".
			string str_time = TextFormatConvert("TextFormat_Common_Simple_FutureDate_MMSS" , time);
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_COMBO_TIME , str_time);
			
		} break;
 
		case "TextFormat_ArenaTop_Guide":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_ERROR_NET_GUIDE);
			
		} break;

		case "TextFormat_ArenaTop_LongInfo":{
			
			// info holds start and end values in pairs for three categories; with fewer than six
			// entries all starts stay 0, which gives the first error text.
			long[] info = (long[])a_param[0];

			long[] long_start = new long[3];
			long[] long_end = new long[3];
			
			// For info {1, 10, 2, 20, 0, 0} the starts are 1, 2 and 0, so the third start picks
			// the friend error text and num is 2.
			if (info != null && info.Length >= 6) {
				long_start[0] = info[0];
				long_end[0] = info[1];
				
				long_start[1] = info[2];
				long_end[1] = info[3];
				
				long_start[2] = info[4];
				long_end[2] = info[5];
			}

			int num = 0;

			// The first category whose start is 0 or less picks the message, and num is how many
			// categories before it are listed.
			if (long_start[0] <= 0) {
				num = 0;
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_NORAML_ERROR_INFO);
			}
			else if (long_start[1] <= 0) {
				num = 1;
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_UNION_ERROR_INFO);
			}
			else if (long_start[2] <= 0) {
				num = 2;
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_FRIEND_ERROR_INFO);
			}
			else {
				num = 3;
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_ALL_INFO_OPEN);
			}

			// Continuing that example, two lines follow the message: the ARENA_COMBO_NORMAL_MODE
			// text with "10", then the next text id with "20", since each start selects its own
			// id.
			for (int i = 0; i < num; i++) {

				if (i == 0) {
					str += "\n";
				}



				// Each category's text id is offset from ARENA_COMBO_NORMAL_MODE by its start
				// value minus 1, so a start of 1 uses that id itself.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.ARENA_COMBO_NORMAL_MODE+((int)long_start[i] - 1) , long_end[i] .ToString());

				// A newline goes before the first entry and between entries, but not after the
				// last.
				if (i < num-1) {
					str += "\n";
				}
			}
		}break;

		case "TextFormat_Trade_Title":{

			string title = (string)a_param[0];

			str += title;

		}	break;

		case "TextFormat_Trade_ItemCount":{
			
			long count = (long)a_param[0];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_ALL_ITEM_COUNT , count.ToString());
			
		}	break;

		case "TextFormat_Trade_RarityCount":{

			long rarity = (long)a_param[0];
			long count = (long)a_param[1];
			
			// Rarity is held 0-based and shown 1-based, so 0 shows as 1; the same +1 is used in
			// the trade cases below.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_RARITY_ITEM_COUNT , (rarity+1).ToString() , count.ToString());
			
		}	break;


		case "TextFormat_Trade_ItemCount_NoItem":{
			
			long max_count = (long)a_param[0];
			
			// The no-item variants use separate TRADE_NO_LIST texts but take the same parameters
			// as the listed forms, and the rarity variant adds 1 the same way.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ALL_ITEM_COUNT , max_count.ToString());
			
		}	break;
			
		case "TextFormat_Trade_RarityCount_NoItem":{
			
			long rarity = (long)a_param[0];
			long count = (long)a_param[1];
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_RARITY_ITEM_COUNT , (rarity+1).ToString() , count.ToString());
			
		}	break;

		case "TextFormat_Trade_Limit_WeaponMasterId":{

			long count = (long)a_param[0];
			string name = (string)a_param[1];

			// The count is shown one higher than passed in, like rarity.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_NUM_NAME , (count + 1).ToString(), name);
			
		}	break;

		case "TextFormat_Trade_Limit_WeaponKind":{

			long count = (long)a_param[0];

			// Kinds 0 to 6 have text here; any other value gives empty text.
			if (count == 0) {
				// The value picks one of seven TRADE_NO_LIST_ELEMENT texts, in the same 0 to 6
				// order as the weapon kind switch in the gacha keys.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_MELEE_PHYSIC);
			}
			else if (count == 1) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RANGE_PHYSIC);
			}
			else if (count == 2) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_MELEE_MAGIC);
			}
			else if (count == 3) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RANGE_MAGIC);
			}
			else if (count == 4) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_AUTO_PHYSIC);
			}
			else if (count == 5) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_AUTO_MAGIC);
			}
			else if (count == 6) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_NEUTRAL);
			}
		}	break;
			
		case "TextFormat_Trade_Limit_WeaponKindAndRarity_Only":{
			
			long kind = (long)a_param[0];
			long rarity = (long)a_param[1];

			if (kind == 0) {
				// For kind 2 and rarity 3 this shows the melee magic only-rarity text with "4"; a
				// kind outside 0 to 6 gives empty text.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_MELEE_PHYSIC,(rarity+1).ToString());
			}
			else if (kind == 1) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_RANGE_PHYSIC,(rarity+1).ToString());
			}
			else if (kind == 2) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_MELEE_MAGIC,(rarity+1).ToString());
			}
			else if (kind == 3) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_RANGE_MAGIC,(rarity+1).ToString());
			}
			else if (kind == 4) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_AUTO_PHYSIC,(rarity+1).ToString());
			}
			else if (kind == 5) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_AUTO_MAGIC,(rarity+1).ToString());
			}
			else if (kind == 6) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY_NEUTRAL,(rarity+1).ToString());
			}
		}	break;
			
		case "TextFormat_Trade_Limit_WeaponKindAndRarity_Over":{
			
			long kind = (long)a_param[0];
			long rarity = (long)a_param[1];
			
			if (kind == 0) {
				// The Over variant follows the same kind order and rarity shift as the Only
				// variant above, using the OVER texts.
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_MELEE_PHYSIC,(rarity+1).ToString());
			}
			else if (kind == 1) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_RANGE_PHYSIC,(rarity+1).ToString());
			}
			else if (kind == 2) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_MELEE_MAGIC,(rarity+1).ToString());
			}
			else if (kind == 3) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_RANGE_MAGIC,(rarity+1).ToString());
			}
			else if (kind == 4) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_AUTO_PHYSIC,(rarity+1).ToString());
			}
			else if (kind == 5) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_AUTO_MAGIC,(rarity+1).ToString());
			}
			else if (kind == 6) {
				str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER_NEUTRAL,(rarity+1).ToString());
			}
		}	break;

		case "TextFormat_Trade_Limit_Rarity_Only":{

			long rarity = (long)a_param[0];

			// Rarity 0 shows as "1" here too, matching the other trade rarity keys.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_ONLY , (rarity+1).ToString());

		}	break;

		case "TextFormat_Trade_Limit_Rarity_Over":{
			
			long rarity = (long)a_param[0];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ELEMENT_RARITY_OVER , (rarity+1).ToString());

		}	break;

		case "TextFormat_Trade_Limit_AllWeapon":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ALL_WEAPON);
			
		}	break;

		case "TextFormat_Trade_Limit_Item":{
			
			string name = (string)a_param[0];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_NO_LIST_ITEM_NAME,name);
			
		}	break;
			
		case "TextFormat_Trade_Limit_Count_Weapon_Complete":{
			
			long offer_count = (long)a_param[0];
			long need_count = (long)a_param[1];

			// Both counts are handed to GetText as longs, not as text, and the four count keys
			// differ only in their message.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_WEAPON_MIN_COUNT_COMPLETE,offer_count, need_count);
			
		}	break;

		case "TextFormat_Trade_Limit_Count_Weapon_UnComplete":{
			
			long offer_count = (long)a_param[0];
			long need_count = (long)a_param[1];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_WEAPON_MIN_COUNT_UNCOMPLETE,offer_count, need_count);
			
		}	break;

		case "TextFormat_Trade_Limit_Count_Item_Complete":{
			
			long offer_count = (long)a_param[0];
			long need_count = (long)a_param[1];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_ITEM_MIN_COUNT_COMPLETE,offer_count, need_count);
			
		}	break;
			
		case "TextFormat_Trade_Limit_Count_Item_UnComplete":{

			long offer_count = (long)a_param[0];
			long need_count = (long)a_param[1];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_ITEM_MIN_COUNT_UNCOMPLETE,offer_count, need_count);
			
		}	break;

		case "TextFormat_Trade_Time":{
			
			long time = (long)a_param[0];

			// Reuses the HHHHMMSS format, so a past end time shows as 00:00:00.
			string time_text = TextFormatConvert("TextFormat_Common_Simple_FutureDate_HHHHMMSS" , time);

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_LIMIT,time_text);
			
		}	break;

		case "TextFormat_Trade_Detail":{
			
			string detail = (string)a_param[0];

			str += detail;
		
		} break;
			
		case "TextFormat_Trade_Count":{
			
			long count = (long)a_param[0];
			
			// The count is passed as decimal text to the list limit count message.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIST_LIMIT_COUNT,count.ToString());
			
		}	break;
			
		case "TextFormat_TradeDialog_Title":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_TITLE);

		}	break;
			
		case "TextFormat_TradeDialog_Guide":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_GUIDE);
			
		}	break;

		case "TextFormat_TradeDialog_Guide_NoPoint":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_GUIDE_ERROR);
			
		}	break;

		case "TextFormat_TradeDialog_Guide_HaveOver":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_LIMIT_LIST_GUIDE_OVER_COUNT);
			
		}	break;
			
		case "TextFormat_TradeDialog_Guide_Over":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_GUIDE_HAVE_OVER_COUNT);
			
		}	break;

		case "TextFormat_TradeDialog_SubTitle_To":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_DATA_TO_OFFER_LABEL);
			
		}	break;
			
		case "TextFormat_TradeDialog_SubTitle_From":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_DATA_FROM_NEED_LABEL);
			
		}	break;
			
		case "TextFormat_TradeDialog_SubTitle_Have":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_DATA_HAVE_LABEL);
			
		}	break;
			
		case "TextFormat_TradeDialog_SubTitle_Need":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_DATA_NEED_LABEL);
			
		}	break;

		case "TextFormat_TradeDialog_SubTitle_Name":{

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_DATA_NAME_LABEL);
			
		}	break;

		case "TextFormat_TradeDialog_Title_To":{
			
			string title = (string)a_param[0];
			
			str += title;
			
		}	break;
			
		case "TextFormat_TradeDialog_Count_To":{
			
			long num = (long)a_param[0];
			
			// The trade dialog count keys each pass one long as decimal text to their own message,
			// so they differ only in which message they use.
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_OFFER_COUNT , num.ToString());
			
		}	break;

		case "TextFormat_TradeDialog_Count_To_Over":{
			
			long num = (long)a_param[0];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_OFFER_COUNT_OVER , num.ToString());
			
		}	break;

		case "TextFormat_TradeDialog_Title_From":{
			
			string title = (string)a_param[0];
			
			str += title;
			
		}	break;

		case "TextFormat_TradeDialog_RankPointGuide":{
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_RANKPOINT_GUIDE);
			
		}	break;
			
		case "TextFormat_TradeDialog_NeedCount_From":{

			long num = (long)a_param[0];

			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_NEED_COUNT,num.ToString());
			
		}	break;
			
		case "TextFormat_TradeDialog_HaveCount_From":{

			long num = (long)a_param[0];
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_HAVE_COUNT,num.ToString());
			
		}	break;

		case "TextFormat_TradeDialog_NeedCount_From_NoItem":{
			
			long num = (long)a_param[0];
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_NEED_COUNT_ERROR,num.ToString());
			
		}	break;
			
		case "TextFormat_TradeDialog_HaveCount_From_NoItem":{
			
			long num = (long)a_param[0];
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_HAVE_COUNT_ERROR,num.ToString());
			
		}	break;
			
		case "TextFormat_TradeDialog_NeedCount_From_Over":{
			
			long num = (long)a_param[0];
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_NEED_COUNT_OVER,num.ToString());
			
		}	break;
			
		case "TextFormat_TradeDialog_HaveCount_From_Over":{
			
			long num = (long)a_param[0];
			
			str += ComMessage.GetText(ComMessage.eMesData.COMMON , (int)ComMessage.eTextData.TRADE_DIALOG_HAVE_COUNT_OVER,num.ToString());
			
		}	break;
			
		default:
		{
			// An unknown key comes back as the key itself, so a misspelled key shows up on screen
			// as its own name rather than as empty text.
			str = a_format_id;
		}break;
		}

		// Callers get the key itself back for an unknown key, empty text for a known key with
		// nothing to show, and the built text otherwise.
		return str;
	}

	#region SetLayoutDefault定数と関数切り出し
	/// <summary>
	/// One entry of a layout's default setup: the view type as written in the list, the view id,
	/// and whether it starts shown.
	/// </summary>
	private class LayoutDefaultItem {
		/// <summary>
		/// Each SetLayoutDefault call builds fresh entries, because the tables are array
		/// initializers inside the switch cases.
		/// </summary>
		public LayoutDefaultItem(string a_type, string a_name, bool a_enable) {
			type = a_type;
			name = a_name;
			enable = a_enable;
		}
		public string  type;
		/// <summary>
		/// Passed to FindViewFromId on the root, so it must match a view id under that root to have
		/// any effect.
		/// </summary>
		public string  name;
		/// <summary>
		/// Handed to SetDisp unchanged for the view found under name.
		/// </summary>
		public bool  enable;
	}

	/// <summary>
	/// Sets the starting visibility of named child views for the layout whose root ID matches; an
	/// unknown ID or a null root changes nothing.
	/// </summary>
	public static void SetLayoutDefault(AbsoluteView2 a_root) {
		
		// A null root is ignored; for any other root, the ID alone decides which table, if any, is
		// applied.
		if (a_root != null) {
			// C# compares string cases with ordinal equality, so the ID must match a case exactly,
			// including letter case.
			switch (a_root.ID) {
			case "common_hd_bt_back_layout_root": {
				// The back, close and small close header layouts each list only their button,
				// which starts hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "btn_common_hd_bt_back", false)
				};
				// Entries are applied in array order, so within one table a later entry for the
				// same name would override an earlier one.
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "common_hd_bt_close_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "btn_common_hd_bt_close", false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "common_hd_bt_close_s_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "btn_common_hd_bt_close_s", false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "sort_layout_root": {
				// The ten bar bases, sort_bar_base_01 to _10, start shown, while the ten entries
				// sort_01 to sort_10 start hidden and stay so unless shown afterwards.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_736_508"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_10"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_09"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_08"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_07"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_06"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_05"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_04"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_03"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_02"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_bar_base_01"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sort_10"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_09"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_08"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_07"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_06"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_05"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_04"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_03"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_02"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_01"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sort_kind"			, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_close_s", false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_hd"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "list_sub_srch_pl_layout_root": {
				// Every entry of this search row starts hidden, including the button, its frame,
				// the icon and both bars.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_10_6"			, false),
					new LayoutDefaultItem("ImageView", "btn_10_6waku"		, false),
					new LayoutDefaultItem("ImageView", "chr_ico"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "pl_bar_normal_half"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "pl_bar_uni"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "card"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "icon"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			// Both the background and the scroll area start hidden here.
			case "sel_unit_base_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_sel_list"	, false),
					new LayoutDefaultItem("ScrollView", "scroll_area"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "list_mask_layout_root": {
				// Only the list frame starts shown; the title, search button, guide and back
				// button start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	, "title_uni_srch"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_srch_case"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sel_unit_guide", false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_back"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sel_list_fr"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "board_sub_top_layout_root": {
				// Every part of this board row, the button, its frame and the four texts, starts
				// hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton"	, "btn_10"			, false),
					new LayoutDefaultItem("ImageView"	, "btn_10_waku"		, false),
					new LayoutDefaultItem("TextView"	, "tx_sled_title"	, false),
					new LayoutDefaultItem("TextView"	, "tx_res_num"		, false),
					new LayoutDefaultItem("TextView"	, "tx_time_num"		, false),
					new LayoutDefaultItem("TextView"	, "tx_date_num"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "board_mask_list_layout_root": {
				// The masks, the title, the row layout and the count layout start shown; the make,
				// delete and back buttons start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	, "src_mask_side_r"			, true),
					new LayoutDefaultItem("ImageView"	, "src_mask_side_l"			, true),
					new LayoutDefaultItem("ImageView"	, "scr_mask"				, true),
					new LayoutDefaultItem("ImageView"	, "scr_mask_2"				, true),
					new LayoutDefaultItem("ImageView"	, "mask_1"					, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_sled_mk"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_sled_del"			, false),
					new LayoutDefaultItem("ImageView"	, "hd_title_board"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "common_hd_bt_back"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "board_mask_row"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "parts_union_thread_count", true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "board_sub_res_btm_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "res_win_bottom"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "board_sub_res_mid_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "res_win_middle"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "board_sub_res_top_layout_root": {
				// The top row repeats res_win_middle from the middle-row table and adds its own
				// top image, texts and delete button.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "res_win_middle"	, true),
					new LayoutDefaultItem("ImageView"	 , "res_win_top"		, true),
					new LayoutDefaultItem("TextView"	 , "tx_res"				, false),
					new LayoutDefaultItem("TextView"	 , "tx_time_num"		, false),
					new LayoutDefaultItem("TextView"	 , "tx_date_num"		, false),
					new LayoutDefaultItem("TextView"	 , "tx_pl_name"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	 , "btn_delete_res"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "board_mask_dtl_layout_root": {
				// This table lists the same eleven masks, buttons and header parts as
				// board_mask_list, with the same flags in a different order, and adds
				// parts_union_hd2 shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	, "mask_1"					, true),
					new LayoutDefaultItem("ImageView"	, "scr_mask"				, true),
					new LayoutDefaultItem("ImageView"	, "scr_mask_2"				, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_sled_mk"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_sled_del"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "parts_union_thread_count"		, true),
					new LayoutDefaultItem("ImageView"	, "hd_title_board"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "board_mask_row"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "common_hd_bt_back"		, false),
					new LayoutDefaultItem("ImageView"	, "src_mask_side_r"			, true),
					new LayoutDefaultItem("ImageView"	, "src_mask_side_l"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "parts_union_hd2"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_board_layout_root": {
				// The two board tables differ only in their background image, scr_bg or scr_bg2.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	, "scr_bg"		, true),
					new LayoutDefaultItem("ScrollView"	, "sled_title"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "uni_pop_sub"	, false),	
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_board2_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	, "scr_bg2"	, true),			
					new LayoutDefaultItem("ScrollView"	, "sled_title"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "uni_pop_sub"	, false),	
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			// The on and off variants of a layout share one default list.
			case "union2_pop_on_layout_root": 
			case "union2_pop_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout"	, "uni_pop_anm"	, false),	
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_mk_emblem_layout_root": {
				// The twelve mark icons and twelve base icons, mark_ico01 to 12 and base_ico01 to
				// 12, start hidden, while frames, captions and the two preview icons start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout"	, "parts_win_896_508"	, true),
					new LayoutDefaultItem("ImageView"	, "parts_union_deco_2"	, true),
					new LayoutDefaultItem("ImageView"	, "parts_union_deco_1"	, true),
					new LayoutDefaultItem("ImageView"	, "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "parts_hd"	, true),
					new LayoutDefaultItem("ImageView"	, "win_emb_rslt"		, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico01"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico02"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico03"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico04"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico05"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico06"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico07"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico08"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico09"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico10"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico11"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "mark_ico12"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico01"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico02"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico03"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico04"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico05"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico06"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico07"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico08"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico09"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico10"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico11"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "base_ico12"	, false),
					new LayoutDefaultItem("ImageView"	, "exam_text"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_decide2"	, false),
					new LayoutDefaultItem("ImageView"	, "caption_bar_l"	, true),
					new LayoutDefaultItem("TextView"	, "tx_union_emb_page1"	, false),
					new LayoutDefaultItem("TextView"	, "tx_union_emb_page2"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_emb_mark_l"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_emb_mark_r"	, false),
					new LayoutDefaultItem("ImageView",	"caption_bar_r"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_emb_base_l"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_emb_base_r"	, false),
					new LayoutDefaultItem("ImageView"	, "caption_title_l"	, true),
					new LayoutDefaultItem("ImageView"	, "caption_title_r"	, true),
					new LayoutDefaultItem("ImageView"	, "ico_emb_base"	, true),
					new LayoutDefaultItem("ImageView"	, "ico_emb_mark"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_close"	, false),
					new LayoutDefaultItem("ImageView",	"parts_union_hd_emb"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_menu_layout_root": {
				// The background, window and header images start shown; the three buttons, the
				// pop-up and the back button start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	,	"bg_black"				, true),
					new LayoutDefaultItem("ImageView"	,	"win_high"				, true),
					new LayoutDefaultItem("ImageView"	,	"hd_union"				, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_uni_inv_condi"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_uni_srch"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_uni_invite"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_pop_sub"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"common_hd_bt_back"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_mk_base_layout_root": {
				// The name views, view_name_uni and edit_name_uni, and every button except
				// btn_decision start hidden, while frames, lines and headings start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView",	"parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"parts_win_736_508"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"parts_hd"			, true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_hd_make",	true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_decision"		, true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_line_3",	true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_line_2",	true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_line_1",	true),
					new LayoutDefaultItem("ImageView"	,	"hd_uni_name",			true),
					new LayoutDefaultItem("ImageView"	,	"hd_uni_emb",			true),
					new LayoutDefaultItem("ImageView"	,	"hd_uni_auto",			true),
					new LayoutDefaultItem("ImageButton"	,	"btn_04_2"				, false),
					new LayoutDefaultItem("TextView"	,	"view_name_uni"			, false),
					new LayoutDefaultItem("EditText"	,	"edit_name_uni"			, false),
					new LayoutDefaultItem("ImageButton"	,	"btn_05"				, false),
					new LayoutDefaultItem("ImageView"	,	"ico_emb_base"			, false),
					new LayoutDefaultItem("ImageView"	,	"ico_emb_mark"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_auto_on"			, false),
					new LayoutDefaultItem("ImageView"	,	"btn_auto_on_active"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_auto_off"			, false),
					new LayoutDefaultItem("ImageView"	,	"btn_auto_off_active"	, false),
					new LayoutDefaultItem("TextView"	,	"tx_auto_on"			, false),
					new LayoutDefaultItem("TextView"	,	"tx_auto_off"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"emblem_list"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"common_hd_bt_close_s"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_union_emb"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_user_dtl_layout_root": {
				// The twenty uni_ico layouts, 01 to 20, start shown in a mixed order;
				// union2_member, the buttons and the three Swf items start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	,	"bg_black"				, true),
					new LayoutDefaultItem("ImageView"	,	"bg_union_wa"			, true),
					new LayoutDefaultItem("ImageView"	,	"win_high"				, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_07"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_08"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_09"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_20"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_10"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_01"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_19"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_11"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_06"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_02"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_05"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_03"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_18"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_12"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_04"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_17"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_13"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_16"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_14"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_ico_15"			, true),
					new LayoutDefaultItem("AbsoluteLayout"  ,	"union2_member"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"infomation"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_write_info"		, true),
					new LayoutDefaultItem("ImageView"		,	"mem_ico"				, true),
					new LayoutDefaultItem("ImageView"		,	"hd_title_uni_name"		, true),
					new LayoutDefaultItem("TextView"		,	"tx_title_uni_name"		, true),
					new LayoutDefaultItem("TextView"		,	"tx_mem_num"			, true),
					new LayoutDefaultItem("TextView"		,	"tx_uni_rank"			, true),
					new LayoutDefaultItem("Swf"				,	"union_rank_meter"		, false),
					new LayoutDefaultItem("Swf"				,	"common_mark_notice_l"	, false),
					new LayoutDefaultItem("Swf"				,	"common_mark_notice_l_2"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_join_cancel"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_join"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_join_request"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_search2"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_opt"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_board"				, false),
					new LayoutDefaultItem("ImageView"		,	"hd_union"				, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"uni_pop_sub"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"common_hd_bt_back"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"set_union_rank"		, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_pop_sub_layout_root": {
				// Only the pop-up window image starts shown; the four action buttons, the name
				// text, the close button and the black screen start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"	,	"win_prof_pop"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_retire"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_expulsion"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_uni_break"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_apt_leader"		, false),
					new LayoutDefaultItem("TextView"		,	"tx_player_name2"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"common_hd_bt_close_s"	, false),
					new LayoutDefaultItem("ImageView"	,	"parts_win_scr_black"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "union2_mk_base_b_layout_root": {
				// Shares the emblem and auto on/off parts with union2_mk_base, and lists invite
				// views instead of the name views.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout"	,	"parts_win_736_508"		, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"parts_hd"				, true),
					new LayoutDefaultItem("ImageView"	,	"parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_decision"			, true),
					new LayoutDefaultItem("ImageView"	,	"hd_uni_emb"			, true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_line_3"	, true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_line_2"	, true),
					new LayoutDefaultItem("ImageView"	,	"parts_union_line_1"	, true),
					new LayoutDefaultItem("ImageButton"	,	"btn_05"				, false),
					new LayoutDefaultItem("ImageView"	,	"ico_emb_base"			, false),
					new LayoutDefaultItem("ImageView"	,	"ico_emb_mark"			, false),
					new LayoutDefaultItem("ImageView"	,	"hd_uni_auto"			, true),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_auto_on"			, false),
					new LayoutDefaultItem("ImageView"	,	"btn_auto_on_active"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_auto_off"			, false),
					new LayoutDefaultItem("ImageView"	,	"btn_auto_off_active"	, false),
					new LayoutDefaultItem("TextView"	,	"tx_auto_on"			, false),
					new LayoutDefaultItem("TextView"	,	"tx_auto_off"			, false),
					new LayoutDefaultItem("ImageView"	,	"hd_invite"				, true),
					new LayoutDefaultItem("ImageButton"	,	"btn_07"				, false),
					new LayoutDefaultItem("TextView"	,	"tx_uni_invite_guide"	, false),
					new LayoutDefaultItem("TextView"	,	"view_uni_invite"		, false),
					new LayoutDefaultItem("EditText"	,	"edit_uni_invite"		, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"common_hd_bt_close_s"	, false),
					new LayoutDefaultItem("AbsoluteLayout"	,	"btn_union_emb"			, false),
					new LayoutDefaultItem("ImageView"	,	"parts_union_hd_setting",	true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "list_sub_srch_uni_layout_root": {
				// In each search result row the frames and emblem images start shown; the three
				// texts and the three buttons start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_panel_shadow"			, true),
					new LayoutDefaultItem("ImageView", "parts_sel_list_fr_union"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_sol"		, true),
					new LayoutDefaultItem("TextView", "tx_member_num"				, false),
					new LayoutDefaultItem("TextView", "tx_uni_invite"				, false),
					new LayoutDefaultItem("TextView", "tx_uni_name"					, false),
					new LayoutDefaultItem("ImageView", "ico_emb_base"				, true),
					new LayoutDefaultItem("ImageView", "ico_emb_mark"				, true),
					new LayoutDefaultItem("ImageView", "parts_sel_unit_union"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_unit_info"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_unit_cancel"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_unit_app"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "sel_unit_base_mask_layout_root": {
				// mask_row0 alone among the row masks starts hidden; rows 1 to 3 and the three up
				// masks start shown, while every button and hd_suggest heading starts hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "mask_row0"		, false),
					new LayoutDefaultItem("ImageView", "mask_row1"		, true),
					new LayoutDefaultItem("ImageView", "mask_row2"		, true),
					new LayoutDefaultItem("ImageView", "mask_row3"		, true),
					new LayoutDefaultItem("ImageView", "mask_up1"		, true),
					new LayoutDefaultItem("ImageView", "mask_up2"		, true),
					new LayoutDefaultItem("ImageView", "mask_up3"		, true),
					new LayoutDefaultItem("ImageView", "cap_base"		, true),
					new LayoutDefaultItem("ImageView", "cap_hd"			, false),
					new LayoutDefaultItem("ImageView", "cap_wep_sel"	, false),
					new LayoutDefaultItem("ImageView", "cap_mtrl_sel"	, false),
					new LayoutDefaultItem("ImageView", "cap_sol_sel"	, false),
					new LayoutDefaultItem("ImageView", "cap_friend_sel"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_close"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sort_tx_item"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_cng_stat"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "unit_num"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_decide"		, false),
					new LayoutDefaultItem("ImageView"	, "hd_suggest"			, false),
					new LayoutDefaultItem("ImageView"	, "hd_suggest_wep"		, false),
					new LayoutDefaultItem("ImageView"	, "hd_suggest_mtrl"		, false),
					new LayoutDefaultItem("ImageView"	, "hd_suggest_friend"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_next"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_prev"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "exp_num"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "sel_unit_sub_chr_layout_root": {
				// The button, the three status texts and sol_ico start hidden; the icons, marks
				// and rarity image start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_04"		, false),
					new LayoutDefaultItem("ImageView", "chr_ico"		, true),
					new LayoutDefaultItem("ImageView", "waku_mask"		, true),
					new LayoutDefaultItem("ImageView", "status_mark1"	, true),
					new LayoutDefaultItem("TextView", "status_detail1"	, false),
					new LayoutDefaultItem("ImageView", "status_mark2"	, true),
					new LayoutDefaultItem("TextView", "status_detail2"	, false),
					new LayoutDefaultItem("ImageView", "status_mark3"	, true),
					new LayoutDefaultItem("TextView", "status_detail3"	, false),
					new LayoutDefaultItem("ImageView", "wep_mark"		, true),
					new LayoutDefaultItem("ImageView", "rarelity"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "sol_ico"		, false),
					new LayoutDefaultItem("ImageView", "mark_leader"	, true),
					new LayoutDefaultItem("ImageView", "hd_mark_set"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
				
				
			case "orga_layout_root": {
				// The header, unit back and number images start shown; the scroll view, buttons,
				// total bar, leader icon and notice Swf start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_orga_min"					, true),
					new LayoutDefaultItem("ScrollView", "scr_orga"						, false),
					new LayoutDefaultItem("ImageView", "parts_orga_header"				, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_home"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_sel_all"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_sel_sup"			, false),
					new LayoutDefaultItem("ImageView", "parts_orga_unit_back02"			, true),
					new LayoutDefaultItem("ImageView", "com_numb_p1"					, true),
					new LayoutDefaultItem("ImageView", "com_numb_p2"					, true),
					new LayoutDefaultItem("ImageView", "com_numb_sla"					, true),
					new LayoutDefaultItem("ImageView", "com_numb_c1"					, true),
					new LayoutDefaultItem("ImageView", "com_numb_c2"					, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_unit_r"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_unit_l"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_lead"				, false),
					new LayoutDefaultItem("ImageView", "cap_orga"						, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_total_top"		, false),
					new LayoutDefaultItem("ImageView", "ico_orga_lead"					, false),
					new LayoutDefaultItem("Swf", "common_mark_notice_l"					, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "orga_fr_layout_root": {
				// The five Swf backs and the six parts_fr frames start hidden; the seven star
				// icons and four unit figures start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("Swf", "orga_fr_back_dia"						, false),
					new LayoutDefaultItem("Swf", "orga_fr_back_pla"						, false),
					new LayoutDefaultItem("Swf", "orga_fr_back_bro"						, false),
					new LayoutDefaultItem("Swf", "orga_fr_back_sil"						, false),
					new LayoutDefaultItem("Swf", "orga_fr_back_gol"						, false),														
					new LayoutDefaultItem("ImageView", "parts_panel_shadow"				, true),
					new LayoutDefaultItem("ImageView", "dummy_orga_aegis"				, true),
					new LayoutDefaultItem("ImageView", "parts_orga_ch_back"				, true),
					new LayoutDefaultItem("ImageView", "dummy_orga_ch"					, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_fr_dia"				, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_fr_pla"				, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_fr_bro"				, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_fr_sil"				, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_fr_gol"				, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_fr_sol"				, false),
					new LayoutDefaultItem("TextView", "tx_orga_fr_atk"					, false),
					new LayoutDefaultItem("TextView", "tx_orga_fr_str"					, false),
					new LayoutDefaultItem("Swf", "common_unit_bar_skill"				, false),
					new LayoutDefaultItem("TextView", "tx_orga_fr_skill"				, false),
					new LayoutDefaultItem("TextView", "tx_orga_fr_skill_name"			, false),
					new LayoutDefaultItem("Swf", "common_unit_bar_wp"					, false),
					new LayoutDefaultItem("TextView", "tx_orga_fr_wp"					, false),
					new LayoutDefaultItem("TextView", "tx_orga_fr_wp_name"				, false),
					new LayoutDefaultItem("ImageView", "icon_common_unit_kind_s"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_kind"			, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_1"				, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_2"				, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_3"				, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_4"				, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_7"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_6"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_5"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_4"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_3"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_2"		, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_star_1"		, true),
					new LayoutDefaultItem("ImageView", "ico_orga_lead"					, false),
					new LayoutDefaultItem("ImageButton", "btn_orga_fr"					, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_info"				, false),
					new LayoutDefaultItem("ImageView", "parts_orga_equip"				, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_equip"				, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "orga_fr_blank_layout_root": {
				// The blank and select slots each list one image, shown, and one button, hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_orga_fr_blank"			, true),
					new LayoutDefaultItem("ImageButton", "btn_orga_fr"					, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "orga_fr_select_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_orga_fr_select"			, true),
					new LayoutDefaultItem("ImageButton", "btn_orga_fr_dummy"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "orga_sup_base_layout_root": {
				// The eight support windows, parts_sup_win01 to 08, start hidden along with the
				// back, auto and help buttons.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_wep_support"					, true),
					new LayoutDefaultItem("ImageView", "parts_orga_header"				, true),
					new LayoutDefaultItem("ImageView", "parts_wep_support_hd_title"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_back"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sup_omakase"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win01"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win02"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win03"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win04"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win05"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win06"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win07"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sup_win08"			, false),					
					new LayoutDefaultItem("AbsoluteLayout", "btn_orga_help"				, false),					
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "parts_sup_win_layout_root": {
				// The three empty images and three slot layouts start shown; the two texts and the
				// button start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_wep_support_win"			, true),
					new LayoutDefaultItem("ImageView", "parts_wep_support_empty_001"	, true),
					new LayoutDefaultItem("ImageView", "parts_wep_support_empty_002"	, true),
					new LayoutDefaultItem("ImageView", "parts_wep_support_empty_003"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_slot_unit_min_001"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_slot_unit_min_002"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_slot_unit_min_003"	, true),
					new LayoutDefaultItem("ImageView", "icon_sup_win_status"				, true),
					new LayoutDefaultItem("TextView", "tx_wep_support_status_total"		, false),
					new LayoutDefaultItem("TextView", "tx_wep_support_status_title"		, false),
					new LayoutDefaultItem("ImageView", "parts_wep_support_non"			, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_wep_support_fr"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			
			case "sel_list_layout_root": {
				// The selection list shows its background and hides its scroll view, the same
				// pattern as the mail, bom, travel and trade tables.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_sel_list"					, true),
					new LayoutDefaultItem("ScrollView", "scr_sel_list"					, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "sel_list_cover_layout_root": {
				// Only the list frame and the dummy caption start shown; every table, header,
				// button and guide starts hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_table_top_wp"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_table_top_unit"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_table_top_wep_up"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sel_list_fr"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sel_list_guide"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_close"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_gold"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_list_change"		, false),
					new LayoutDefaultItem("ImageView", "cap_sel_list_dummy_l"			, true),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_table_sold"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_table_unit"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_sel_unit_count"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_list_wp_kind"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_capa"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_ryu"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_mtrl"		, false),
					new LayoutDefaultItem("TextView", "tx_sel_list_top_guide"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_list_change2"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_sel_list_arena_hd"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_table_trade"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_total_m"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_sel_list_return"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "sel_list_sub_layout_root": {
				// All twelve sub-list layouts start hidden, so none of them shows until it is set
				// shown afterwards.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_test"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_helper"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_sold"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_add_mtrl"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_add_target", false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_evo_mtrl"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_evo_target", false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_up_mtrl"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_wep_up_target", false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_engage_sol"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_engage_wp"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_orga"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "sel_list_sub_orga_layout_root": {
				// This table hides the same sel_list_sub_orga that the full sub-list table above
				// also hides.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_orga"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "sel_list_slot_unit_layout_root": {
				// Both slot images start hidden here, unlike in the min variant below where they
				// start shown; the cost icon and the four unit figures start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_sel_list_slot_sol"	, false),
					new LayoutDefaultItem("ImageView", "parts_sel_list_slot"		, false),
					new LayoutDefaultItem("ImageView", "icon_common_unit_cost"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "dummy_sel_list_aegis"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "dummy_sel_list_sol_2"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "dummy_sel_list_sol"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "dummy_sel_list_wp"		, false),
					new LayoutDefaultItem("ImageView", "common_unit_fig_1"			, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_2"			, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_3"			, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_4"			, true),
					new LayoutDefaultItem("ImageView", "common_unit_fig_lv_1"			, false),
					new LayoutDefaultItem("ImageView", "common_unit_fig_lv_2"			, false),
					new LayoutDefaultItem("ImageView", "common_unit_fig_lv_3"			, false),
					new LayoutDefaultItem("ImageView", "hd_sel_list_wp_lv"				, false),
					new LayoutDefaultItem("ImageView", "icon_common_unit_kind"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_sel_list_wp_rank"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "sel_list_slot_unit_min_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_sel_list_slot_sol"	, true),
					new LayoutDefaultItem("ImageView", "parts_sel_list_slot"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "dummy_sel_list_aegis_min"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "dummy_sel_list_sol_min"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_sel_list_wp_rank_min"	, false),
					new LayoutDefaultItem("ImageView", "icon_common_unit_kind"		, true),
					new LayoutDefaultItem("ImageView", "icon_wep_support_st_atk_hmn"		, true),
					new LayoutDefaultItem("ImageView", "icon_wep_support_st_up"			, true),
					new LayoutDefaultItem("TextView", "tx_wep_support_status"				, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "sel_list_slot_item_layout_root": {
				// The item slot shows its frame and dummy image and hides its button.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_sel_list_slot_item"	, true),
					new LayoutDefaultItem("ImageView", "dummy_sel_list_item"		, true),
					new LayoutDefaultItem("ImageButton", "btn_sel_list_dummy"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "sel_list_sub_item_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_item"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "sel_list_sub_rw_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_rw"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "sel_list_sub_sol_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_unit_sol"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "src_fr_layout_root": {
				// The background starts shown; the sub-list, the search button, the result text
				// and both ID EditText fields start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_src_fr"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "sel_list_sub_friend"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_src_fr_src"	, false),
					new LayoutDefaultItem("TextView", "tx_src_fr_result"	, false),
					new LayoutDefaultItem("EditText", "tx_src_fr_id_2"	, false),
					new LayoutDefaultItem("EditText", "tx_src_fr_id_1"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_comonn_hd_bt_home"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "sel_list_sub_friend_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "sel_list_sub_friend"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "mail_list_top_layout_root": {
				// The three tab buttons and their three active images start hidden, as do all
				// other buttons; the frame, unread window and title start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "parts_sel_list_fr"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_already_all"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_mk_new"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_del_selected"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_del_mail"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_tab_inbox"		, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_tab_player"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_tab_union"		, false),
					new LayoutDefaultItem("ImageView", "btn_tab_union_active"	, false),
					new LayoutDefaultItem("ImageView", "btn_tab_player_active"	, false),
					new LayoutDefaultItem("ImageView", "btn_tab_inbox_active"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_back"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_mail_ck_all"	, false),
					new LayoutDefaultItem("ImageView", "win_unread"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "mail_alart_num"	, false),
					new LayoutDefaultItem("TextView", "tx_own_num"	, false),
					new LayoutDefaultItem("TextView", "tx_unread_num"	, false),
					new LayoutDefaultItem("ImageView", "title_mail"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_mail_guide"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "mail_list_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_sel_list"	, true),
					new LayoutDefaultItem("ScrollView", "ml_bar_area"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "mail_win_base_layout_root": {
				// The black screen and mail window start shown; the body scroll area, the edit
				// button and both body views, TextView and EditText, start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"		, "parts_win_scr_black"		, true),
					new LayoutDefaultItem("ImageView"		, "mail_win"				, true),
					new LayoutDefaultItem("ScrollView"		, "mail_body_area"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_edit"				, false),
					new LayoutDefaultItem("TextView"		, "tx_mail_main_view"		, false),
					new LayoutDefaultItem("EditText"		, "tx_mail_main_input"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "mail_win_top_layout_root": {
				// The two masks and the console start shown; every button and the three texts
				// start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"		, "mask_upper"				, true),
					new LayoutDefaultItem("ImageView"		, "mask_under"				, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_res"					, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_send"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_get_item"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_del"					, false),
					new LayoutDefaultItem("ImageView"		, "console"					, true),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_older"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_newer"				, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_yet_next"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_yet_prev"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_prof"				, false),
					new LayoutDefaultItem("TextView"		, "tx_recieve_date"			, false),
					new LayoutDefaultItem("TextView"		, "tx_player_name"			, false),
					new LayoutDefaultItem("TextView"		, "tx_mail_from"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_mail_lock"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_mail_unlock"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "common_hd_bt_close_s"	, false),
					
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "mail_sub_oneline_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("TextView"	, "tx_mail_body"		, false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "mail_list_sub_layout_root": {
				// radio_button starts hidden while radio_button_active starts shown; the frame and
				// mail icon start shown and the other parts start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView"		, "parts_mail_fr"				, true),
					new LayoutDefaultItem("ImageButton"		, "btn_10"						, false),
					new LayoutDefaultItem("ImageView"		, "mail_ico"					, true),
					new LayoutDefaultItem("ImageView"		, "radio_button_lock"			, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "btn_prof"					, false),
					new LayoutDefaultItem("TextView"		, "tx_body"						, false),
					new LayoutDefaultItem("TextView"		, "tx_bound_time"				, false),
					new LayoutDefaultItem("ImageView"		, "parts_mail_more"				, false),
					new LayoutDefaultItem("TextView"		, "tx_item_count"				, false),
					new LayoutDefaultItem("ImageView"		, "dummy_mail_item"				, false),
					new LayoutDefaultItem("TextView"		, "tx_sender"					, false),
					new LayoutDefaultItem("AbsoluteLayout"	, "radio_button"				, false),
					new LayoutDefaultItem("ImageView"		, "radio_button_active"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			// Each open and close pair shares one table, so either root gets the same starting
			// state.
			case "mail_win_open_layout_root":
			case "mail_win_close_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout"	, "mail_win_base"		, false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "mail_cover_open_layout_root":
			case "mail_cover_close_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout"	, "mail_win_top"		, false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "mail_body_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("TextView"	, "tx_mail_body"		, false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_capa_layout_root": {
				// The slash, icon and base start shown; both numbers, the plus button and the
				// effect Swf start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_capa_slash"	, true),
					new LayoutDefaultItem("TextView", "tx_common_hd_capa_p"		, false),
					new LayoutDefaultItem("TextView", "tx_common_hd_capa_c"		, false),
					new LayoutDefaultItem("ImageView", "icon_common_hd_capa"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_common_hd_capa_plus"	, false),
					new LayoutDefaultItem("ImageView", "parts_common_hd_capa_base"		, true),
					new LayoutDefaultItem("Swf", "common_hd_pbtn_eff"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_res_ryu_layout_root": {
				// The four resource header tables share the back image and the seven digit images
				// com_numd_1 to _7, which start hidden, and differ in their icon and the extra
				// item listed.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_res_back"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_hd_res_ryu"	, true),
					new LayoutDefaultItem("ImageView", "com_numd_1"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_2"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_3"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_4"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_5"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_6"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_7"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_prop_dra"	, true),
					new LayoutDefaultItem("Swf", "get_anim"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_res_gold_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_res_back"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_hd_res_gold"	, true),
					new LayoutDefaultItem("ImageView", "com_numd_1"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_2"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_3"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_4"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_5"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_6"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_7"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_prop_coin"	, true),
					new LayoutDefaultItem("Swf", "get_anim"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_res_mtrl_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_res_back"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_hd_res_mtrl"	, true),
					new LayoutDefaultItem("ImageView", "com_numd_1"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_2"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_3"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_4"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_5"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_6"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_7"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_prop_mat"	, true),
					new LayoutDefaultItem("Swf", "get_anim"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_res_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_res_back"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_hd_res"	, true),
					new LayoutDefaultItem("ImageView", "com_numd_1"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_2"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_3"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_4"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_5"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_6"	, false),
					new LayoutDefaultItem("ImageView", "com_numd_7"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_common_hd_prop_plus"	, true),
					new LayoutDefaultItem("Swf", "get_anim"	, false),
					new LayoutDefaultItem("Swf", "common_hd_pbtn_eff"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "info_anm_on_layout_root":
			case "info_anm_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout"	, "info_main_anm"		, false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "info_player_layout_root": {
				// The frames, slot images and figure images start shown, as do the two unit image
				// layouts, the union plate and the last-play time; buttons, texts and resource
				// headers start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_info_unit_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_896_508"		, true),
					new LayoutDefaultItem("ImageView", "parts_info_back_pl"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_hd"		, true),
					new LayoutDefaultItem("ImageView", "parts_info_hd_pl"		, true),
					new LayoutDefaultItem("ImageView", "parts_sel_list_slot_4"		, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_slot_3"			, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_slot_2"			, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_slot_1"			, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_cur_fig_4"		, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_cur_fig_3"		, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_cur_fig_2"		, true),
					new LayoutDefaultItem(	"ImageView", "parts_sel_list_cur_fig_1"		, true),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_unit_4"				, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_unit_3"				, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_unit_2"				, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_unit_1"				, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_release"				, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_app_cancel"			, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_friend"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_send_mail"				, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_hd_res_ryu"			, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_hd_res_gold"			, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_hd_res_mtrl"			, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_info2"					, false),
					new LayoutDefaultItem(	"TextView", "uni_name"							, false),
					new LayoutDefaultItem(	"ImageView", "dummy_info_emb_base"				, false),
					new LayoutDefaultItem(	"ImageView", "dummy_info_emb_mark"				, false),
					new LayoutDefaultItem(	"TextView", "self_intro_view"					, false),
					new LayoutDefaultItem(	"EditText", "self_intro_input"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_edit"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "lastplay_time"					, true),
					new LayoutDefaultItem(	"TextView", "tx_player_id"					, false),
					new LayoutDefaultItem(	"ImageView", "icon_info_union"					, false),
					new LayoutDefaultItem(	"ImageView", "icon_info_friend"				, false),
					new LayoutDefaultItem(	"Swf", "common_hd_pl_barl"						, false),
					new LayoutDefaultItem(	"TextView", "player_lv"						, false),
					new LayoutDefaultItem(	"TextView", "player_name"						, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_back"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_hd_bt_close_s"		, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "info_unit_img_2"			, true),
					new LayoutDefaultItem(	"AbsoluteLayout", "info_unit_img_1"			, true),
					new LayoutDefaultItem(	"AbsoluteLayout", "union_plate"				, true),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_count"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_info"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "btn_edit2"					, false),
					new LayoutDefaultItem(	"AbsoluteLayout", "common_hd_total_m"					, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "bom_base_layout_root": {
				// The bom screen shows its background and hides its scroll view.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_bom"				, true),
					new LayoutDefaultItem("ScrollView", "scr_bom"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "bom_cover_layout_root": {
				// The five slots, five plus buttons and five parts_bom_non images start hidden;
				// the window and alert frame images start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_sel_list_gra"		, true),
					new LayoutDefaultItem("ImageView", "parts_bom_win"			, true),
					new LayoutDefaultItem("ImageView", "parts_bom_fr_02"		, true),
					new LayoutDefaultItem("ImageView", "parts_bom_fr_01"		, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_frw_04"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_frw_03"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_frw_02"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_frw_01"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_frw_00"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_hd"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_plus_5"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_plus_4"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_plus_3"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_plus_2"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_plus_1"	, false),
					new LayoutDefaultItem("ImageView", "parts_bom_non_5"	, false),
					new LayoutDefaultItem("ImageView", "parts_bom_non_4"	, false),
					new LayoutDefaultItem("ImageView", "parts_bom_non_3"	, false),
					new LayoutDefaultItem("ImageView", "parts_bom_non_2"	, false),
					new LayoutDefaultItem("ImageView", "parts_bom_non_1"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "bom_slot_5"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "bom_slot_4"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "bom_slot_3"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "bom_slot_2"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "bom_slot_1"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_bom_soku"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_close_s"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "bom_list_panel_layout_root": {
				// Both the list layout and the lock text start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "bom_list"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_lock"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "bom_cover_on_layout_root":
			case "bom_cover_off_layout_root": {
				// The three resource headers and the window cover start hidden under both the on
				// and off roots.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_ryu"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_gold"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_mtrl"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "bom_win_cover"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "bom_on_layout_root":
			case "bom_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "bom_win"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;


			case "shop_win_agre_base_layout_root": {
				// The forty pattern images, parts_win_alart_pat_1 to _40, start shown, and only
				// the text scroll area starts hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_40"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_39"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_38"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_37"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_36"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_35"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_34"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_33"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_32"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_31"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_30"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_29"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_28"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_27"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_26"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_25"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_24"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_23"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_22"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_21"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_20"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_19"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_18"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_17"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_16"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_15"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_14"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_13"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_12"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_11"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_10"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_9"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_8"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_7"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_6"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_5"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_4"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_3"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_2"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_pat_1"	, true),
					new LayoutDefaultItem("ScrollView", "tx_body_area"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "shop_win_agre_top_layout_root": {
				// The eight frame images, the four masks and the title start shown; only the OK
				// button starts hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_07"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_06"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_05"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_04"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_03"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_02"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_01"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_alart_fr_00"	, true),
					new LayoutDefaultItem("ImageView", "shop_win_mask_up"	, true),
					new LayoutDefaultItem("ImageView", "shop_win_mask_up2"	, true),
					new LayoutDefaultItem("ImageView", "shop_win_mask_under"	, true),
					new LayoutDefaultItem("ImageView", "shop_win_mask_under2"	, true),
					new LayoutDefaultItem("ImageView", "agre_title"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_ok"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "shop_win_sub_txbar_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("TextView", "tx_shop_body"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;



			case "gesho_sub_layout_root": {
				// Frames, gesho images and unit icons start shown; the OK button, the five texts
				// and the close button start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_alart_s"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_hd"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_ok"		, false),
					new LayoutDefaultItem("TextView", "tx_pur_con_2"		, false),
					new LayoutDefaultItem("TextView", "tx_pur_con_1"		, false),
					new LayoutDefaultItem("TextView", "tx_pur_hd_2"			, false),
					new LayoutDefaultItem("TextView", "tx_pur_hd_1"			, false),
					new LayoutDefaultItem("TextView", "tx_pur_cap"			, false),
					new LayoutDefaultItem("ImageView", "parts_gesho01_1"	, true),
					new LayoutDefaultItem("ImageView", "parts_gesho01_2"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_ryu_2"	, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_ryu_1"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_close_s",	false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "gesho_on_layout_root":
			case "gesho_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "win_gesho"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "win_alart_bom_layout_root": {
				// The lines, frames and material icon start shown; both buttons, the texts and the
				// Swf start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_line_simple_2"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_line_simple_1"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_line_simple_2b"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_line_simple_1b"	, true),
					new LayoutDefaultItem("ImageView", "parts_win_line"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_alart_m2"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_cancel"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_bom_start"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_mtrl"	, false),
					new LayoutDefaultItem("ImageView", "icon_common_unit_mtrl"	, true),
					new LayoutDefaultItem("TextView", "tx_bom_mtrl_hd"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_count"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_count_hd"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_dtl"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_time"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_time_hd"	, false),
					new LayoutDefaultItem("Swf", "bom_dra"	, false),
					new LayoutDefaultItem("TextView", "tx_bom_name"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "win_alart_bom2_layout_root": {
				// set_bom_get_1 starts shown while set_bom_get_2 to _5 start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_alart_m"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_ok"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_bom_get_5"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_bom_get_4"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_bom_get_3"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_bom_get_2"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_bom_get_1"	, true),
					new LayoutDefaultItem("TextView", "tx_message_guide"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_hd"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
				break;
				
			case "win_alart_item_get_base_layout_root": {
				// The item-get base shows its black screen and frame and hides its scroll view.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_alart_m"	, true),
					new LayoutDefaultItem("ScrollView", "scr_win_alart_item_get"	, false)
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "win_alart_item_get_cover_layout_root": {
				// The OK, no and yes buttons and the guide text start hidden; the cover and header
				// start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_alart_m_cover"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_ok"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_no"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_yes"	, false),
					new LayoutDefaultItem("TextView", "tx_message_guide"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_hd"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
				break;
				
			case "win_alart_item_get_list_layout_root": {
				// The images start shown; the three texts and the info button start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_line_simple"	, true),
					new LayoutDefaultItem("TextView", "tx_item_notation"	, false),
					new LayoutDefaultItem("TextView", "tx_item_count"	, false),
					new LayoutDefaultItem("TextView", "tx_item_name"	, false),
					new LayoutDefaultItem("ImageView", "parts_win_item_ef"	, true),
					new LayoutDefaultItem("ImageView", "com_item_ico_001"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_win_alart_info"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "win_alart_st_on_layout_root":
			case "win_alart_st_off_layout_root": {
				// Both the st_on and st_off roots set win_alart shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "win_alart"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "shop_zalvobex_win_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "zalvobex_msg_win"			, true),
					new LayoutDefaultItem("TextView", "zalvobex_talk"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "shop_zalvobex_on_layout_root":
			case "shop_zalvobex_off_layout_root": {
				// Under both zalvobex roots the window and the Swf start hidden while the
				// full-screen button starts shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "shop_zalvobex_win"			, false),
					new LayoutDefaultItem("Swf", "shop_zalvobex"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_all_scr"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "union2_member_in_layout_root":
			case "union2_member_out_layout_root":
			{
				// Under both member roots the member bar starts shown and the setting button
				// starts hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout",	"pl_bar_uni_member"		, true),
					new LayoutDefaultItem("AbsoluteLayout",	"btn_member_setting"		, false),				
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "gacha2_sub_illust_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "banner_illust"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "gacha2_on_layout_root":
			case "gacha2_off_layout_root": {
				// Most gacha parts start shown here; the banner Swf, both stamp buttons, the
				// upgrade button and both pickup logos start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_skip"	, true),
					new LayoutDefaultItem("Swf", "gacha2_banner"				, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_banner"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "title_bar"			, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_capa"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_comonn_hd_bt_back", true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_ryu"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_kind_04"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_kind_03"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_kind_02"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_kind_01"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_kind_00"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "gc_page_ic_09"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "gc_page_ic_10"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gh_stamp_1"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gh_stamp_2"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_to_wepup"			, false),
					new LayoutDefaultItem("Swf", "gacha2_pickup_logo"			, false),
					new LayoutDefaultItem("Swf", "gacha2_pickup_logo_s"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "gacha2_btn_on_layout_root":
			case "gacha2_btn_off_layout_root": {
				// The screen-next button, the three b buttons, the three b texts and the ryu count
				// start hidden; the count, two buttons and two texts start shown.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "btn_screen_next"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "item_count"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_01"			, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_02"			, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_b_03"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_b_02"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_b_01"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "gc_txt_r"				, true),
					new LayoutDefaultItem("AbsoluteLayout", "gc_txt_l"				, true),
					new LayoutDefaultItem("AbsoluteLayout", "gc_txt_b_01"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "gc_txt_b_02"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "gc_txt_b_03"			, false),
					new LayoutDefaultItem("AbsoluteLayout", "ryu_count"			, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "gacha2_bg_on_layout_root":
			case "gacha2_bg_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_gacha"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "chara"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "gacha2_att_on_layout_root":
			case "gacha2_att_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "set_gacha_status"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gacha_aegis_cast"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gacha_status_item"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
				
			case "gacha2_btn_tab1_layout_root": {
				// Each of the six tab tables shows its button, name text and icon Swf; only the
				// number suffix differs.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_gh_tab1"	, true),
					new LayoutDefaultItem("TextView", "tx_tabname1"	, true),
					new LayoutDefaultItem("Swf", "tab_ico1"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			
			case "gacha2_btn_tab2_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_gh_tab2"	, true),
					new LayoutDefaultItem("TextView", "tx_tabname2"	, true),
					new LayoutDefaultItem("Swf", "tab_ico2"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "gacha2_btn_tab3_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_gh_tab3"	, true),
					new LayoutDefaultItem("TextView", "tx_tabname3"	, true),
					new LayoutDefaultItem("Swf", "tab_ico3"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "gacha2_btn_tab4_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_gh_tab4"	, true),
					new LayoutDefaultItem("TextView", "tx_tabname4"	, true),
					new LayoutDefaultItem("Swf", "tab_ico4"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "gacha2_btn_tab5_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_gh_tab5"	, true),
					new LayoutDefaultItem("TextView", "tx_tabname5"	, true),
					new LayoutDefaultItem("Swf", "tab_ico5"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "gacha2_btn_tab6_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "btn_gh_tab6"	, true),
					new LayoutDefaultItem("TextView", "tx_tabname6"	, true),
					new LayoutDefaultItem("Swf", "tab_ico6"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			
			case "gacha2_single_rslt_on_layout_root":
			case "gacha2_single_rslt_off_layout_root": {
				// Every listed item starts shown, including all five rarity logo Swf items at
				// once.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "btn_next"	, true),
					new LayoutDefaultItem("ImageView", "name_hd_dtl_tx"		, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_info"	, true),
					new LayoutDefaultItem("TextView", "tx_aegis_name"		, true),
					new LayoutDefaultItem("ImageView", "gh_result_rare"				, true),
					new LayoutDefaultItem("ImageView", "icon_common_unit_kind_sword"	, true),
					new LayoutDefaultItem("Swf", "gacha2_logo_7ssrare"		, true),
					new LayoutDefaultItem("Swf", "gacha2_logo_6ssrare"		, true),
					new LayoutDefaultItem("Swf", "gacha2_logo_ssrare"		, true),
					new LayoutDefaultItem("Swf", "gacha2_logo_srare"		, true),
					new LayoutDefaultItem("Swf", "gacha2_logo_rare"			, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			
				case "gacha2_stamp_base_on_layout_root":
				case "gacha2_stamp_base_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "gc_stamp_base"		, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			
			case "gacha2_stamp_cover_on_layout_root":
			case "gacha2_stamp_cover_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "gc_stamp_cover"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "gacha2_stamp_list_layout_root":{
				// The seat, the step heading and the ten stamp sets start shown; the treasure box,
				// three buttons and both step images start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_gh_stamp_seat"	, true),
					new LayoutDefaultItem("Swf", "treasure_box"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_got"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_get"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_gacha_reward"	, false),
					new LayoutDefaultItem("ImageView", "parts_gh_stamp_step_1" , false),
					new LayoutDefaultItem("ImageView", "parts_gh_stamp_step_2" , false),
					new LayoutDefaultItem("ImageView", "parts_gh_stamp_step_hd"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_10"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_9"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_8"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_7"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_6"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_5"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_4"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_3"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_2"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_gh_stamp_1"	, true),
				};
				SetLayoutDefault_Single(a_root, list);			
			}
			break;
				
			case "arena_layout_root": {
				// The background, top window, header, caption and two gradients start shown; the
				// buttons, the character dummy, the effect and the banner start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "bg_arena"	, true),
					new LayoutDefaultItem("ImageView", "dummy_arena_ch"	, false),
					new LayoutDefaultItem("Swf", "arena_combo_ef"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "arena_win_top"	, true),
					new LayoutDefaultItem("ImageView", "parts_arena_header"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_arena_vs_sel"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_arena_stamina"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_back"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_arena_orga"	, false),
					new LayoutDefaultItem("ImageView", "cap_arena"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_arena_help"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_arena_combo"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_arena_gra_1"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_arena_gra_2"	, true),
					new LayoutDefaultItem("Swf", "gacha2_banner"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_banner"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_layout_root": {
				// The travel screen shows its background and hides its scroll view.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "bg_travel"	, true),
					new LayoutDefaultItem("ScrollView", "scr_travel"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_cover_layout_root": {
				// The gradients, header, back panel and caption start shown; the guide text and
				// the two buttons start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_travel_gra_2"	, true),
					new LayoutDefaultItem("ImageView", "parts_travel_gra_1"	, true),
					new LayoutDefaultItem("TextView", "tx_travel_bottom_guide"	, false),
					new LayoutDefaultItem("ImageView", "parts_travel_header"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_back"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "parts_travel_hd_back"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_orga"	, false),
					new LayoutDefaultItem("ImageView", "cap_travel"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_list_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_panel_shadow"	, true),
					new LayoutDefaultItem("ImageView", "panel_bg_dummy"	, true),
					new LayoutDefaultItem("ImageView", "parts_travel_panel"	, true),
					new LayoutDefaultItem("TextView", "tx_travel_prog"	, false),
					new LayoutDefaultItem("TextView", "tx_travel_place"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_win_layout_root": {
				// The eight set_travel layouts other than the notice start shown; every button and
				// set_travel_notice start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_800_380"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_log"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_orga"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_04"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_03"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_02"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_travel_01"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_rate"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_unit"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_dtl"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_time"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_item"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_reward"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_param"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_hd"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_close_s"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_notice"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_ef_layout_root": {
				// All three Swf effects start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("Swf", "travel_02"	, false),
					new LayoutDefaultItem("Swf", "travel_01"	, false),
					new LayoutDefaultItem("Swf", "rslt_logo"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_win_log_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_736_316"		, true),
					new LayoutDefaultItem("ScrollView", "scr_travel_log"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_win_log_cover_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "parts_win_736_316_cover"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_close_s"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "set_travel_log_hd"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "parts_travel_waku_f"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "travel_win_log_list_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_win_line_simple"	, true),
					new LayoutDefaultItem("TextView", "tx_travel_log"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "trade_bg_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "bg_trade"	, true),
					new LayoutDefaultItem("ScrollView", "trade_panel_area"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "trade_mask_layout_root": {
				// bg_trade_cover_00 and parts_trade_header are listed as ImageButton and start
				// shown; the back button, the resource headers and the help button start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageButton", "bg_trade_cover_00"	, true),
					new LayoutDefaultItem("ImageButton", "parts_trade_header"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_bt_back"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_ryu"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_gold"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_res_mtrl"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "common_hd_capa"	, false),
					new LayoutDefaultItem("ImageView", "cap_trade"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_trade_help"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "trade_sub_panel_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "item_panel"	, true),
					new LayoutDefaultItem("ImageButton", "item_win"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_trade_info"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "trade_alart_on_layout_root":
			case "trade_alart_off_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("AbsoluteLayout", "trade_alart_win"	, true),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			case "trade_alart_win_layout_root": {
				// Frames, the black screen and the bar images start shown; the three buttons, the
				// four item layouts and all texts start hidden.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "trade_win_scr_black"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "trade_win_alart"	, true),
					new LayoutDefaultItem("AbsoluteLayout", "btn_no"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_yes"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "btn_ok"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "trade_give_item1"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "trade_give_item2"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "trade_give_item3"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "trade_take_item"	, false),
					new LayoutDefaultItem("ImageView", "parts_trade_bar3"	, true),
					new LayoutDefaultItem("ImageView", "parts_trade_bar2"	, true),
					new LayoutDefaultItem("ImageView", "parts_trade_bar1"	, true),
					new LayoutDefaultItem("TextView", "tx_subcap_item"	, false),
					new LayoutDefaultItem("TextView", "tx_subcap_need"	, false),
					new LayoutDefaultItem("TextView", "tx_subcap_have"	, false),
					new LayoutDefaultItem("TextView", "tx_subcap_take"	, false),
					new LayoutDefaultItem("TextView", "tx_subcap_give"	, false),
					new LayoutDefaultItem("TextView", "tx_sugest_detail"	, false),
					new LayoutDefaultItem("AbsoluteLayout", "trade_win_hd"	, true),
					new LayoutDefaultItem("TextView", "tx_alart"	, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;

			//	共通ヘッダー
			case "common_hd_total_m_layout_root": {
				// The m and s header tables are identical; the top variant uses base_00 in place
				// of 01 and 02.
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_total_base_01"	, true),
					new LayoutDefaultItem("ImageView", "parts_common_hd_total_base_02"	, true),
					new LayoutDefaultItem("TextView", "tx_common_hd_total"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_total_s_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_total_base_01"	, true),
					new LayoutDefaultItem("ImageView", "parts_common_hd_total_base_02"	, true),
					new LayoutDefaultItem("TextView", "tx_common_hd_total"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "common_hd_total_top_layout_root": {
				LayoutDefaultItem[] list = {
					new LayoutDefaultItem("ImageView", "parts_common_hd_total_base_00"	, true),
					new LayoutDefaultItem("TextView", "tx_common_hd_total"		, false),
				};
				SetLayoutDefault_Single(a_root, list);
			}
			break;
			case "":
			break;
			}
		}
	}

	/// <summary>
	/// Each view is looked up by name from the root; a name not found is skipped, so a list entry
	/// for a missing view is harmless.
	/// </summary>
	static void SetLayoutDefault_Single(AbsoluteView2 a_root, LayoutDefaultItem[] a_set){
		// A null table is skipped. a_root is not tested here, and SetLayoutDefault calls this only
		// after its own null test.
		if (a_set != null) {
			for (int i = 0; i < a_set.Length; i++) {
				// The type field is not used in the lookup; only the name and the enable flag
				// matter.
				ViewBase2 v = a_root.FindViewFromId(a_set[i].name,true);
				if (v != null) {
					// The flag is applied even when the view's current state already matches it.
					v.SetDisp(a_set[i].enable);
				}
			}
		}
	}
	#endregion

}
