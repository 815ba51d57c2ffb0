/*
 * Holds a byte buffer of the size given at construction, along with a count, a string list and a
 * label-to-string map that start empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//-------------------------------------------------------------------
//! リソースインフォ
//-------------------------------------------------------------------
public class ResourceInfo
{
	public ResourceInfo(int size)
	{
		m_Bytes = new byte[size];
		m_LabelHash = new Dictionary<string, string>();
		m_StringArray = new ArrayList();
	}

	public byte [] m_Bytes;
	public int m_Count;
	public ArrayList m_StringArray;
	public Dictionary<string, string> m_LabelHash;
}
