/*
 * Parses comma-separated uv list text into a header (list name, pixel width, pixel height) and a
 * table of per-image uv rectangles keyed by image name. Load must run before the getters and Find
 * return anything. Load never clears the table, so a second Load merges into it, and the header
 * changes only if the new first line has three fields.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Uv list file.
/// uvリストのcsv（テクスチャ1枚分の画像ごとのUV）
/// 1行目: リスト名,幅,高さ（ピクセル）
/// 2行目以降: 画像名,u,v,width,height（0～1の正規化座標）
/// </summary>
public class UvListFile
{
	string		m_Name		= string.Empty;
	int			m_Width;
	int			m_Height;
	Dictionary<string, TexUVData>	m_List	= new Dictionary<string, TexUVData>();

	public UvListFile () {}

	/// <summary>
	/// Load the specified textAsset.
	/// </summary>
	public void Load( TextAsset textAsset )
	{
		string[] texts = textAsset.text.Split('\n');
		for( int i = 0; i < texts.Length; i++ ){
			// Trim drops the \r left by CRLF line ends. Rows with fewer than five fields, blank
			// lines included, are skipped.
			string[] item = texts[i].Trim().Split(',');
			if( i == 0 ){
				if( item.Length >= 3 ){
					m_Name = item[0];
					int.TryParse( item[1], out m_Width );
					int.TryParse( item[2], out m_Height );
				}
			}
			else if( item.Length >= 5 ){
				TexUVData data = new TexUVData();
				data.name = item[0];
				// Parsing with the invariant culture reads "0.5" even on comma-decimal devices. A
				// field that fails to parse leaves 0.
				float.TryParse( item[1], NumberStyles.Float, CultureInfo.InvariantCulture, out data.u );
				float.TryParse( item[2], NumberStyles.Float, CultureInfo.InvariantCulture, out data.v );
				float.TryParse( item[3], NumberStyles.Float, CultureInfo.InvariantCulture, out data.width );
				float.TryParse( item[4], NumberStyles.Float, CultureInfo.InvariantCulture, out data.height );
				// A duplicate image name keeps the last row.
				m_List[ data.name ] = data;
			}
		}
	}

	public string GetName()	{ return m_Name; }
	public int GetWidth()	{ return m_Width; }
	public int GetHeight()	{ return m_Height; }

	public Dictionary<string, TexUVData> GetList()
	{
		return m_List;
	}

	/// <summary>
	/// Find the specified name.
	/// </summary>
	public TexUVData Find( string name )
	{
		TexUVData data = null;
		// An unknown name returns null.
		m_List.TryGetValue( name, out data );
		return data;
	}
}
