/*
 * Reads the first column of each CSV row after the header into a name array, then answers prefix
 * searches and exact-name checks over it. Until Load has read text with at least one line break,
 * Find and FindArray return null and IsFineName returns false.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Uv list file data.
/// uvリストのcsvを担当する
/// </summary>
public class UvListFileData
{
	string[]	m_list;
	
	public UvListFileData () {}

	/// <summary>
	/// Load the specified textAsset.
	/// </summary>
	/// <param name="textAsset">Text asset.</param>
	public void Load( TextAsset textAsset )
	{
		string text = textAsset.text;
		string[] texts = text.Split('\n');
		if( texts.Length > 1 ){
			m_list	= new string[texts.Length-1]; 
			for( int i=1;i<texts.Length;i++ ){
				string[] item = texts[i].Split(',');
				m_list[i-1]	= item[0];
			}
		}
	}

    /// <summary>
    /// Find the specified name.
    /// </summary>
    /// <param name="name">Name.</param>
    public List<string> Find( string name )
    {
		List<string>	res = null;
		if( m_list != null ){
            res = new List<string>(m_list.Length);
            for ( int i=0;i<m_list.Length;i++ ){
				// Prefix match: "ab" matches "ab" and "abc"; an empty name matches every entry.
				if( m_list[i].StartsWith(name) == true ){
                    res.Add(m_list[i]);
                }
            }
		}
        return res;
    }

	public string[] FindArray( string name )
	{
		List<string> list = Find( name );
		if( list != null){
			return list.ToArray();
		}
		return null;
	}

	public bool IsFineName( string name )
	{
		if( m_list != null ){
            for ( int i=0;i<m_list.Length;i++ ){
				// An exact match, unlike the prefix test in Find.
				if( m_list[i] == name){
                    return true;
                }
            }
		}
		return false;
	}
}
