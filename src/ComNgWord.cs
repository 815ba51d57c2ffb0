/*
 * Checks user-entered text against an NG word list read from ComMessage and masks matches with
 * asterisks. It also has helpers for rich-text tags, whitespace and emoji. InitStart must run
 * before ChkNgWord, because it sets the two counters that say which list entries are name-only and
 * which are general. ChkNgWord strips tags and folds fullwidth and kana forms before matching. It
 * writes the mask back into the caller's string, and for name checks it also tries the name-only
 * words and rejects whitespace. ChkSurrogate separately replaces surrogate pairs, multi-char
 * elements, symbols and listed emoji.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

internal static class ComNgWord
{
	public enum eResult
	{
		OK,
		NO_INPUT,
		NG_WORD,
		NG_NAME,
		SPACE,
		NUM
	}

	public enum eSearchType
	{
		ALL,
		CHECK_NAME,
		NONE
	}

	/// <summary>
	/// Index n holds n+1 asterisks, so indexing by a word's length minus one gives a mask exactly
	/// as long as the word, up to 25 characters.
	/// </summary>
	private static string[] m_AsteriskList = new string[]
	{
		"*",
		"**",
		"***",
		"****",
		"*****",
		"******",
		"*******",
		"********",
		"*********",
		"**********",
		"***********",
		"************",
		"*************",
		"**************",
		"***************",
		"****************",
		"*****************",
		"******************",
		"*******************",
		"********************",
		"*********************",
		"**********************",
		"***********************",
		"************************",
		"*************************"
	};


	/// <summary>
	/// Used by ChkSurrogate to flag single-char text elements that no Unicode category check
	/// catches.
	/// </summary>
	private static string m_EmojiPattern = "\\u00A9|\\u00AE|\\u2002|\\u2003|\\u2005|\\u203C|\\u2049|\\u2122|\\u2139|[\\u2194-\\u2199]|\\u21A9|\\u21AA|\\u231A|\\u231B|\\u23E9|\\u23EA|\\u23EB|\\u23EC|\\u23F0|\\u23F3|\\u24C2|\\u25AA|\\u25AB|\\u25B6|\\u25C0|\\u25FB|\\u25FC|\\u25FD|\\u25FE|\\u2600|\\u2601|\\u260E|\\u2611|\\u2614|\\u2615|\\u261D|\\u263A|\\u2648|\\u2649|\\u264A|\\u264B|\\u264C|\\u264D|\\u264E|\\u264F|\\u2650|\\u2651|\\u2652|\\u2653|\\u2660|\\u2663|\\u2665|\\u2666|\\u2668|\\u267B|\\u267F|\\u2693|\\u26A0|\\u26A1|\\u26AA|\\u26AB|\\u26BD|\\u26BE|\\u26C4|\\u26C5|\\u26CE|\\u26D4|\\u26EA|\\u26F2|\\u26F3|\\u26F5|\\u26FA|\\u26FD|\\u2702|\\u2705|\\u2708|\\u2709|\\u270A|\\u270B|\\u270C|\\u270F|\\u2712|\\u2714|\\u2716|\\u2728|\\u2733|\\u2734|\\u2744|\\u2747|\\u274C|\\u274E|\\u2753|\\u2754|\\u2755|\\u2757|\\u2764|\\u2795|\\u2796|\\u2797|\\u27A1|\\u27B0|\\u2934|\\u2935|\\u2B05|\\u2B06|\\u2B07|\\u2B1B|\\u2B1C|\\u2B50|\\u2B55|\\u3030|\\u303D|\\u3297|\\u3299|\\uFE0E|\\uFE0F|(\\uD83C\\uDC04)|(\\uD83C\\uDCCF)|(\\uD83C\\uDD70)|(\\uD83C\\uDD71)|(\\uD83C\\uDD7E)|(\\uD83C\\uDD7F)|(\\uD83C\\uDD8E)|(\\uD83C[\\uDD91-\\uDD9A])|(\\uD83C\\uDE01)|(\\uD83C\\uDE02)|(\\uD83C\\uDE1A)|(\\uD83C\\uDE2F)|(\\uD83C[\\uDE32-\\uDE3A])|(\\uD83C\\uDE50)|(\\uD83C\\uDE51)|(\\uD83C[\\uDF00-\\uDF0C])|(\\uD83C\\uDF0F)|(\\uD83C\\uDF11)|(\\uD83C\\uDF13)|(\\uD83C\\uDF14)|(\\uD83C\\uDF15)|(\\uD83C\\uDF19)|(\\uD83C\\uDF1B)|(\\uD83C\\uDF1F)|(\\uD83C\\uDF20)|(\\uD83C\\uDF30)|(\\uD83C\\uDF31)|(\\uD83C\\uDF34)|(\\uD83C\\uDF35)|(\\uD83C[\\uDF37-\\uDF4F])|(\\uD83C[\\uDF51-\\uDF7C])|(\\uD83C[\\uDF80-\\uDF93])|(\\uD83C[\\uDFA0-\\uDFC4])|(\\uD83C\\uDFC6)|(\\uD83C\\uDFC8)|(\\uD83C\\uDFCA)|(\\uD83C[\\uDFE0-\\uDFE3])|(\\uD83C[\\uDFE5-\\uDFF0])|(\\uD83D[\\uDC0C-\\uDC0E])|(\\uD83D\\uDC11)|(\\uD83D\\uDC12)|(\\uD83D\\uDC14)|(\\uD83D[\\uDC17-\\uDC19])|(\\uD83D[\\uDC1A-\\uDC29])|(\\uD83D[\\uDC2B-\\uDC3E])|(\\uD83D\\uDC40)|(\\uD83D[\\uDC42-\\uDC64])|(\\uD83D[\\uDC66-\\uDC6B])|(\\uD83D[\\uDC6E-\\uDCAC])|(\\uD83D[\\uDCAE-\\uDCB5])|(\\uD83D[\\uDCB8-\\uDCEB])|(\\uD83D\\uDCEE)|(\\uD83D[\\uDCF0-\\uDCF7])|(\\uD83D[\\uDCF9-\\uDCFC])|(\\uD83D\\uDD03)|(\\uD83D[\\uDD0A-\\uDD14])|(\\uD83D[\\uDD16-\\uDD2B])|(\\uD83D[\\uDD2E-\\uDD3D])|(\\uD83D[\\uDD50-\\uDD5B])|(\\uD83D[\\uDDFB-\\uDDFF])|(\\uD83D[\\uDE01-\\uDE06])|(\\uD83D[\\uDE09-\\uDE0D])|(\\uD83D\\uDE0F)|(\\uD83D[\\uDE12-\\uDE14])|(\\uD83D\\uDE16)|(\\uD83D\\uDE18)|(\\uD83D\\uDE1A)|(\\uD83D[\\uDE1C-\\uDE1E])|(\\uD83D[\\uDE20-\\uDE25])|(\\uD83D[\\uDE28-\\uDE2B])|(\\uD83D\\uDE2D)|(\\uD83D[\\uDE30-\\uDE33])|(\\uD83D\\uDE35)|(\\uD83D[\\uDE37-\\uDE40])|(\\uD83D[\\uDE45-\\uDE80])|(\\uD83D[\\uDE83-\\uDE85])|(\\uD83D\\uDE87)|(\\uD83D\\uDE89)|(\\uD83D\\uDE8C)|(\\uD83D\\uDE8F)|(\\uD83D[\\uDE91-\\uDE93])|(\\uD83D\\uDE95)|(\\uD83D\\uDE97)|(\\uD83D\\uDE99)|(\\uD83D\\uDE9A)|(\\uD83D\\uDEA2)|(\\uD83D\\uDEA4)|(\\uD83D\\uDEA5)|(\\uD83D[\\uDEA7-\\uDEAD])|(\\uD83D\\uDEB2)|(\\uD83D\\uDEB6)|(\\uD83D\\uDEB9)|(\\uD83D[\\uDEBA-\\uDEBE])|(\\uD83D\\uDEC0)";

	/// <summary>
	/// Highest index of m_AsteriskList (24), used to cap the mask for words longer than 25
	/// characters.
	/// </summary>
	private static int m_AsteriskListLen = 0;

	/// <summary>
	/// Total number of NGWORD entries, set by InitStart.
	/// </summary>
	private static int m_NgWordNum = 0;

	/// <summary>
	/// Index where general NG words start; entries below it are checked only for names, and it
	/// stays 0 when there is no name section.
	/// </summary>
	private static int m_NgNameWordNum = 0;

	public static bool m_InitFg;

	static ComNgWord()
	{
		ComNgWord.m_AsteriskListLen = ComNgWord.m_AsteriskList.Length - 1;
	}

	/// <summary>
	/// Entry 0 acts as a marker: if the same text appears again at index i, entries 0..i are name
	/// words. For example, [X, a, b, X, c] gives i = 3, m_NgNameWordNum = 4, and only c is checked
	/// as a general word.
	/// </summary>
	public static void InitStart()
	{
		ComNgWord.m_NgWordNum = ComMessage.GetTextNum(ComMessage.eMesData.NGWORD);
		ComNgWord.m_NgNameWordNum = 0;
		string text = ComMessage.GetText(ComMessage.eMesData.NGWORD, 0, new object[0]);
		if (text != string.Empty)
		{
			for (int i = 1; i < ComNgWord.m_NgWordNum; i++)
			{
				if (text == ComMessage.GetText(ComMessage.eMesData.NGWORD, i, new object[0]))
				{
					ComNgWord.m_NgNameWordNum = i + 1;
					break;
				}
			}
		}
	}

	/// <summary>
	/// On NG_WORD, text1 is replaced with the masked text. On every path it has already had its
	/// rich-text tags removed.
	/// </summary>
	public static ComNgWord.eResult ChkNgWord(ref string text1, ComNgWord.eSearchType type = ComNgWord.eSearchType.ALL)
	{
		// Sized from the text before tags are stripped, so it can be longer than text1; the unused
		// tail stays '\0' and is trimmed before comparing.
		char[] masked = new char[text1.Length];
		ComNgWord.ChkRichTag(ref text1);
		if (type == ComNgWord.eSearchType.CHECK_NAME && text1.Length < 1)
		{
			return ComNgWord.eResult.NO_INPUT;
		}
		string normalized = text1;
		normalized = text1.ToLower();
		// Maps fullwidth lowercase letters (U+FF41 onward, already lowered by ToLower) onto ASCII
		// a–z, so fullwidth spellings hit ASCII list entries.
		for (int i = 0; i < normalized.Length; i++)
		{
			for (int j = 0; j < 26; j++)
			{
				char oldChar = (char)(65345 + j);
				char newChar = (char)(97 + j);
				normalized = normalized.Replace(oldChar, newChar);
			}
			masked[i] = text1[i];
		}
		// Maps fullwidth digits (U+FF10 onward) onto ASCII 0–9.
		for (int k = 0; k < normalized.Length; k++)
		{
			for (int l = 0; l < 10; l++)
			{
				char oldChar = (char)(65296 + l);
				char newChar = (char)(48 + l);
				normalized = normalized.Replace(oldChar, newChar);
			}
		}
		// Two copies are made: one with hiragana turned to katakana and one with katakana turned
		// to hiragana. An entry in either script then matches input written in either.
		string katakana = normalized;
		for (int m = 0; m < katakana.Length; m++)
		{
			for (int n = 0; n < 95; n++)
			{
				char oldChar = (char)(12353 + n);
				char newChar = (char)(12449 + n);
				katakana = katakana.Replace(oldChar, newChar);
			}
		}
		string hiragana = normalized;
		for (int i = 0; i < hiragana.Length; i++)
		{
			for (int j = 0; j < 95; j++)
			{
				char oldChar = (char)(12449 + j);
				char newChar = (char)(12353 + j);
				hiragana = hiragana.Replace(oldChar, newChar);
			}
		}
		int maxLen = 0;
		string replacedText = null;
		// Each qualifying word is replaced in a fresh copy, not cumulatively, so only one word is
		// masked. That word is the longest match, with ties going to the later entry. Words no
		// longer than the best match so far are skipped, and an empty entry (len -1) is never
		// tried.
		for (int i = ComNgWord.m_NgNameWordNum; i < ComNgWord.m_NgWordNum; i++)
		{
			string ngWord = ComMessage.GetText(ComMessage.eMesData.NGWORD, i, new object[0]);
			int len = ngWord.Length - 1;
			if (maxLen <= len)
			{
				if (len > ComNgWord.m_AsteriskListLen)
				{
					len = ComNgWord.m_AsteriskListLen;
				}
				string replaced = katakana.Replace(ngWord, ComNgWord.m_AsteriskList[len]);
				if (replaced != katakana)
				{
					replacedText = replaced;
					maxLen = len;
				}
				else
				{
					replaced = hiragana.Replace(ngWord, ComNgWord.m_AsteriskList[len]);
					if (replaced != hiragana)
					{
						replacedText = replaced;
						maxLen = len;
					}
				}
			}
		}
		// A match of a one-character word leaves maxLen at 0, so its replacement is not applied
		// here.
		if (maxLen > 0)
		{
			normalized = replacedText;
		}
		// Maps masks back to the caller's text by index, which assumes the folded text kept the
		// same length. Asterisks the user typed are already in masked and are left unchanged.
		for (int i = 0; i < normalized.Length; i++)
		{
			if (normalized[i] == '*')
			{
				if (text1[i] != '*')
				{
					masked[i] = '*';
				}
			}
		}
		string result = new string(masked).TrimEnd(new char[]
		{
			default(char)
		});
		// Any new asterisk makes the trimmed result differ from text1.
		if (text1 != result)
		{
			text1 = result;
			return ComNgWord.eResult.NG_WORD;
		}
		// Name checks also mask the name-only entries, this time in the width-folded text without
		// kana folding, and still leave text1 unchanged.
		if (type == ComNgWord.eSearchType.CHECK_NAME)
		{
			for (int i = 0; i < ComNgWord.m_NgNameWordNum; i++)
			{
				string ngWord = ComMessage.GetText(ComMessage.eMesData.NGWORD, i, new object[0]);
				int len = ngWord.Length - 1;
				if (len > ComNgWord.m_AsteriskListLen)
				{
					len = ComNgWord.m_AsteriskListLen;
				}
				normalized = normalized.Replace(ngWord, ComNgWord.m_AsteriskList[len]);
			}
			for (int i = 0; i < normalized.Length; i++)
			{
				if (normalized[i] == '*')
				{
					if (text1[i] != '*')
					{
						masked[i] = '*';
					}
				}
			}
			string name = new string(masked);
			if (text1 != name)
			{
				return ComNgWord.eResult.NG_NAME;
			}
			// Runs only when no word matched, so masking takes precedence over the whitespace
			// result.
			if (ComNgWord.ChkSpace(name))
			{
				return ComNgWord.eResult.SPACE;
			}
		}
		return ComNgWord.eResult.OK;
	}

	/// <summary>
	/// In .NET, \s also matches Unicode space separators such as the ideographic space, not just
	/// ASCII whitespace.
	/// </summary>
	public static bool ChkSpace(string text)
	{
		string pattern = "\\s";
		Regex regex = new Regex(pattern);
		return regex.Matches(text).Count > 0;
	}

	/// <summary>
	/// Each tag string is removed everywhere it occurs. Only the upper- and lower-case spellings
	/// listed are handled.
	/// </summary>
	public static void ChkRichTag(ref string text)
	{
		string before = text;
		text = text.Replace("<b>", string.Empty);
		if (before != text)
		{
			before = text;
		}
		text = text.Replace("<i>", string.Empty);
		// Only the opening prefix is removed for tags that take a value, so "<color=red>" leaves
		// "=red>" in the text.
		text = text.Replace("<size", string.Empty);
		text = text.Replace("<color", string.Empty);
		text = text.Replace("<material", string.Empty);
		text = text.Replace("<quad", string.Empty);
		text = text.Replace("<B>", string.Empty);
		text = text.Replace("<I>", string.Empty);
		text = text.Replace("<SIZE", string.Empty);
		text = text.Replace("<COLOR", string.Empty);
		text = text.Replace("<MATERIAL", string.Empty);
		text = text.Replace("<QUAD", string.Empty);
		text = text.Replace("</b>", string.Empty);
		text = text.Replace("</i>", string.Empty);
		text = text.Replace("</size>", string.Empty);
		text = text.Replace("</color>", string.Empty);
		text = text.Replace("</material>", string.Empty);
		text = text.Replace("</quad>", string.Empty);
		text = text.Replace("</B>", string.Empty);
		text = text.Replace("</I>", string.Empty);
		text = text.Replace("</SIZE>", string.Empty);
		text = text.Replace("</COLOR>", string.Empty);
		text = text.Replace("</MATERIAL>", string.Empty);
		text = text.Replace("</QUAD>", string.Empty);
	}

	/// <summary>
	/// Walks the text by text elements rather than chars, so a surrogate pair or a combining
	/// sequence is judged as one unit. Each flagged element becomes one copy of replace, and empty
	/// input returns an empty string.
	/// </summary>
	public static string ChkSurrogate(string text, string replace = "")
	{
		string text2 = string.Empty;
		if (text.Length > 0)
		{
			Regex regex = new Regex(ComNgWord.m_EmojiPattern);
			TextElementEnumerator textElementEnumerator = StringInfo.GetTextElementEnumerator(text);
			while (textElementEnumerator.MoveNext())
			{
				string textElement = textElementEnumerator.GetTextElement();
				bool flag = false;
				// A lone char is kept only if it is not a stray surrogate and not in an
				// unassigned, other-symbol or private-use category. It also must not match
				// m_EmojiPattern.
				if (textElement.Length < 2)
				{
					if (char.IsSurrogate(textElement, 0))
					{
						flag = true;
					}
					else
					{
						UnicodeCategory unicodeCategory = char.GetUnicodeCategory(textElement, 0);
						if (unicodeCategory == UnicodeCategory.OtherNotAssigned || unicodeCategory == UnicodeCategory.OtherSymbol || unicodeCategory == UnicodeCategory.PrivateUse)
						{
							flag = true;
						}
						else if (regex.IsMatch(textElement))
						{
							flag = true;
						}
					}
				}
				else
				{
					// Every element of two or more chars is replaced, whatever it contains.
					flag = true;
				}
				if (!flag)
				{
					text2 += textElement;
				}
				else
				{
					text2 += replace;
				}
			}
		}
		return text2;
	}
}
