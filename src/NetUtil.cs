/*
 * Reads typed values out of LitJson objects by first turning any value into a string and parsing
 * that, and writes key/value pairs and string arrays. Every getter funnels through ChkJsonArray,
 * so a null document, a non-object, or a missing or null key all yield the default.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 通信データ（JSON）の読み書き
/// キーが無い、または値がnullのときは、既定値を返す（Param系は false を返す）
/// サーバーは数値も文字列で送る（"sc":"0"）ので、数値は文字列を経由して取り出す
/// </summary>
public static class NetUtil
{
	/// <summary>キーがあり、値がnullでないか</summary>
	public static bool ChkJsonArray( JsonData json, string key )
	{
		// Indexing is only tried after IsObject, so arrays and scalars are rejected instead of
		// indexed.
		return json != null && json.IsObject && json.ContainsKey( key ) && json[key] != null;
	}

	/// <summary>値を文字列で取得</summary>
	public static string GetJsonString( JsonData json, string key, string def = null )
	{
		if( !ChkJsonArray( json, key ) ){
			return def;
		}
		JsonData data = json[key];
		if( data.IsString ){
			return (string)data;
		}
		// Nested objects and arrays come back as their JSON text; other values such as numbers use
		// ToString.
		if( data.IsObject || data.IsArray ){
			return data.ToJson();
		}
		return data.ToString();
	}

	/// <summary>値をintで取得</summary>
	public static int GetJsonInt( JsonData json, string key, int def = 0 )
	{
		int value;
		GetJsonParamInt( json, key, out value, def );
		return value;
	}

	/// <summary>値をintで取得. 取れたらtrue</summary>
	public static bool GetJsonParamInt( JsonData json, string key, out int value, int def = 0 )
	{
		// A missing key gives null, and TryParse fails on null or on text like "1.5", so both fall
		// back to def; "42" yields 42 and true.
		if( !int.TryParse( GetJsonString( json, key ), out value ) ){
			value = def;
			return false;
		}
		return true;
	}

	/// <summary>値をlongで取得. 取れたらtrue</summary>
	public static bool GetJsonParamLong( JsonData json, string key, out long value, long def = 0 )
	{
		if( !long.TryParse( GetJsonString( json, key ), out value ) ){
			value = def;
			return false;
		}
		return true;
	}

	/// <summary>値を文字列で取得. 取れたらtrue</summary>
	public static bool GetJsonParamString( JsonData json, string key, out string value, string def = null )
	{
		value = GetJsonString( json, key, def );
		// The return tells whether the key existed, so a present value equal to def can still be
		// told apart from a missing one.
		return ChkJsonArray( json, key );
	}

	/// <summary>値をJsonDataで取得. 取れたらtrue</summary>
	public static bool GetJsonParamJsonData( JsonData json, string key, out JsonData value, JsonData def = null )
	{
		value = GetJsonObject( json, key );
		if( value == null ){
			value = def;
			return false;
		}
		return true;
	}

	/// <summary>配列の値をJsonDataで取得. 配列が取れたらtrue</summary>
	public static bool GetJsonParamJsonDataArray( JsonData json, string key, out JsonData value, JsonData def = null )
	{
		// Unlike GetJsonParamJsonData, a present value that is not an array also counts as not
		// found.
		value = GetJsonArray( json, key );
		if( value == null ){
			value = def;
			return false;
		}
		return true;
	}

	/// <summary>値（オブジェクト）を取得. 無ければnull</summary>
	public static JsonData GetJsonObject( JsonData json, string key )
	{
		if( !ChkJsonArray( json, key ) ){
			return null;
		}
		return json[key];
	}

	/// <summary>値（配列）を取得. 配列でなければnull</summary>
	public static JsonData GetJsonArray( JsonData json, string key )
	{
		JsonData data = GetJsonObject( json, key );
		if( data == null || !data.IsArray ){
			return null;
		}
		return data;
	}

	/// <summary>キーと値（文字列）を書き込む</summary>
	public static void WriteValue( JsonWriter writer, string key, string value )
	{
		writer.WritePropertyName( key );
		writer.Write( value );
	}

	/// <summary>キーと値の配列を書き込む（値は文字列で書く）</summary>
	public static void WriteAllay( JsonWriter writer, string key, List<object> values )
	{
		writer.WritePropertyName( key );
		writer.WriteArrayStart();
		foreach( object value in values ){
			// Every element is written through ToString, so 5 is stored as the string "5".
			writer.Write( value == null ? null : value.ToString() );
		}
		writer.WriteArrayEnd();
	}
}
