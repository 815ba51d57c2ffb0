/*
 * Bundles a callback delegate with its arguments so a GUI button can fire it at once or hold it
 * for later. HubCallbackArgs carries separate int, float and string lists, which Create fills from
 * arrays and Equals compares element by element.
 */
using UnityEngine;
using System.Collections.Generic;

//コールバック登録クラス
public class HubCallback
{
	public	HubCallback()
	{
	}
	public HubCallback( string text, HubCallbackType cb, HubCallbackArgs args, bool wait )
	{
		m_Text		= text;
		m_Callback	= cb;
		m_Args		= args;
		m_Wait		= wait;
	}

	/// <summary>
	/// Hands the stored args, which may be null when none were registered, straight to the
	/// delegate; m_Callback must be set or the call throws.
	/// </summary>
	public void Call()
	{
		m_Callback( m_Args );
	}

	public HubCallbackType	m_Callback;
	public HubCallbackArgs	m_Args;
	/// <summary>
	/// When true, the owning GUI controller stores this callback as a reservation on click instead
	/// of calling it.
	/// </summary>
	public bool				m_Wait;

	public string			m_Text	= string.Empty;
};

//コールバック用引数登録クラス
public class HubCallbackArgs
{
	public HubCallbackArgs()
	{
		m_IValueList	= new List<int>();
		m_FValueList	= new List<float>();
		m_StringList	= new List<string>();
	}

	private List<int>		m_IValueList;
	private List<float>		m_FValueList;
	private List<string>	m_StringList;

	public List<int> IValueList
	{
		get { return m_IValueList; }
	}
	public List<float> FValueList
	{
		get { return m_FValueList; }
	}
	public List<string> StringList
	{
		get { return m_StringList; }
	}

	// 生成
	public static HubCallbackArgs Create( int[] i_array=null, float[] f_array=null, string[] s_array=null )
	{
		HubCallbackArgs	args = new HubCallbackArgs();

		// A null array leaves that list empty, so Create() with no arguments yields three empty
		// lists.
		if( i_array != null )
		{
			args.m_IValueList.Clear();
			args.m_IValueList.AddRange( i_array );
		}
		if( f_array != null )
		{
			args.m_FValueList.Clear();
			args.m_FValueList.AddRange( f_array );
		}
		if( s_array != null )
		{
			args.m_StringList.Clear();
			args.m_StringList.AddRange( s_array );
		}
		return args;
	}
	/// <summary>
	/// Counts are compared first, then each element in order, so {1,2} against {2,1} is false;
	/// floats use exact equality, and args must not be null.
	/// </summary>
	public bool Equals( HubCallbackArgs args )
	{
		if( m_IValueList.Count != args.IValueList.Count )
			return false;

		if( m_FValueList.Count != args.FValueList.Count )
			return false;

		if( m_StringList.Count != args.StringList.Count )
			return false;




		for( int i=0;i<m_IValueList.Count;i++ )
		{
			if( m_IValueList[i] != args.IValueList[i] )
				return false;
		}

		for( int i=0;i<m_FValueList.Count;i++ )
		{
			if( m_FValueList[i] != args.FValueList[i] )
				return false;
		}

		for( int i=0;i<m_StringList.Count;i++ )
		{
			if( m_StringList[i] != args.StringList[i] )
				return false;
		}

		return true;
	}
};
