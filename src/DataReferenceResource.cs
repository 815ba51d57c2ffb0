/*
 * Keeps process-wide caches of textures, UV list files and view templates keyed by resource name,
 * each paired with a use counter, plus a set of names that must be loaded directly rather than
 * from an asset bundle. Add methods insert an entry only when no usable one exists and start its
 * counter at 0. Get methods can bump the counter, and Remove methods drop both the entry and its
 * counter while returning the count. All state is static, so every DataReferenceItem shares the
 * same caches.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// リソース管理クラス.
/// </summary>
/// <remarks></remarks>
public class DataReferenceResource
{
	/// <summary>
	/// Used as a set: only the presence of a name matters, and the stored value is always true.
	/// </summary>
	static Dictionary<string, bool>					s_resourceload_priority_list = new Dictionary<string, bool>();
	static Dictionary<string, TextureChain>			s_texture_list = new Dictionary<string, TextureChain>();
	static Dictionary<string, int>					s_texture_usecount_list = new Dictionary<string, int>();
	static Dictionary<string, UvListFile>			s_uvlistfile_list = new Dictionary<string, UvListFile>();
	static Dictionary<string, int>					s_uvlistfile_usecount_list = new Dictionary<string, int>();
	static Dictionary<string, ViewTemplateItem>		s_viewtemplateitem_list		= new Dictionary<string, ViewTemplateItem>();
	static Dictionary<string, int>					s_viewtemplateitem_usecount_list		= new Dictionary<string, int>();
	
	public static void AddResourceLoadPriority(string a_name)
	{
		if( GetResourceLoadPriority( a_name ) == false )
			s_resourceload_priority_list.Add( a_name, true );
	}
	
	public static bool GetResourceLoadPriority(string a_name)
	{
		if( s_resourceload_priority_list.ContainsKey( a_name ) )
			return true;
		else
			return false;
	}
	
	public static void AddTexture(string a_name, TextureChain a_texture)
	{
		if (a_texture != null)
		{
			// The existing-entry check applies the instance check, so an entry whose chain has
			// lost its Texture2D counts as missing and is refilled.
			if (GetTexture(a_name, false, true, false) == null)
			{
				if (s_texture_list.ContainsKey(a_name) == false)
				{
					s_texture_list.Add(a_name, a_texture);
				}
				else if (s_texture_list[a_name] == null)
				{
					s_texture_list[a_name]		= a_texture;
				}
				else
				{
					// An existing non-null chain object is kept and given the new chain through
					// SetTexture instead of being replaced, so holders of that object keep the
					// same reference.
					s_texture_list[a_name].SetTexture(a_texture);
				}
				// An existing counter is kept, so refilling a texture does not reset its use
				// count.
				if (s_texture_usecount_list.ContainsKey(a_name) == false)
				{
					s_texture_usecount_list.Add(a_name, 0);
				}
			}
		}
	}
	
	public static int RemoveTexture(string a_name)
	{
		int	result			= 0;
		// Returns the recorded use count, or -1 when the name has no counter; a texture added and
		// then fetched twice with counting returns 2.
		if (s_texture_usecount_list.TryGetValue(a_name, out result))
		{
			s_texture_usecount_list.Remove(a_name);
		}
		else
		{
			result			= -1;
		}
		if (s_texture_list.ContainsKey(a_name) == true)
		{
			s_texture_list.Remove(a_name);
		}
		return result;
	}
	
	public static TextureChain GetTexture(string a_name, bool a_addusecout = true, bool a_instancecheck = true, bool a_log = true)
	{
		TextureChain	result		= null;
		if (s_texture_list.TryGetValue(a_name, out result))
		{
			if (a_addusecout)
			{
				s_texture_usecount_list[a_name]++;
			}
		}
		else
		{
			result		= null;
		}
		
		if (a_instancecheck)
		{
			// With the instance check, a chain without a Texture2D is reported as null even though
			// the entry stays cached.
			if (TextureChain.GetTexture_2D(result) == null)
			{
				result		= null;
			}
		}
		
		return result;
	}
	
	public static void AddUvListFile(string a_name, UvListFile a_uvlistfile)
	{
		if (a_uvlistfile != null)
		{
			// Unlike AddTexture, an existing entry is replaced outright; this only happens when
			// the stored value is null, since a non-null entry makes GetUvListFile return it and
			// stops the add.
			if (GetUvListFile(a_name, false, false) == null)
			{
				if (s_uvlistfile_list.ContainsKey(a_name) == false)
				{
					s_uvlistfile_list.Add(a_name, a_uvlistfile);
				}
				else
				{
					s_uvlistfile_list[a_name]		= a_uvlistfile;
				}
				if (s_uvlistfile_usecount_list.ContainsKey(a_name) == false)
				{
					s_uvlistfile_usecount_list.Add(a_name, 0);
				}
			}
		}
	}
	
	public static int RemoveUvListFile(string a_name)
	{
		int result		= 0;
		if (s_uvlistfile_usecount_list.TryGetValue(a_name, out result))
		{
			s_uvlistfile_usecount_list.Remove(a_name);
		}
		else
		{
			result		= -1;
		}
		if (s_uvlistfile_list.ContainsKey(a_name) == true)
		{
			s_uvlistfile_list.Remove(a_name);
		}
		return result;
	}
	
	public static UvListFile GetUvListFile(string a_name, bool a_addusecout = true, bool a_instancecheck = true)
	{
		UvListFile result	= null;
		if (s_uvlistfile_list.TryGetValue(a_name, out result))
		{
			if (a_addusecout)
			{
				s_uvlistfile_usecount_list[a_name]++;
			}
		}
		else
		{
			result			= null;
		}
		
		return result;
	}
	
	/// <summary>
	/// ViewTemplateItem 追加.
	/// </summary>
	/// <remarks></remarks>
	/// <param name="a_name"></param>
	/// <param name="a_viewtemplateitem"></param>
	public static void AddViewTemplateItem(string a_name, ViewTemplateItem a_viewtemplateitem)
	{
		if (a_viewtemplateitem != null)
		{
			// Same rule as AddUvListFile: a name that already has a non-null template is left
			// untouched.
			if (GetViewTemplateItem(a_name, false, false) == null)
			{
				if (s_viewtemplateitem_list.ContainsKey(a_name) == false)
				{
					s_viewtemplateitem_list.Add(a_name, a_viewtemplateitem);
				}
				else
				{
					s_viewtemplateitem_list[a_name]		= a_viewtemplateitem;
				}
				if (s_viewtemplateitem_usecount_list.ContainsKey(a_name) == false)
				{
					s_viewtemplateitem_usecount_list.Add(a_name, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// ViewTemplateItemの破棄.
	/// </summary>
	/// <remarks></remarks>
	/// <param name="a_name"></param>
	/// <returns></returns>
	public static int RemoveViewTemplateItem(string a_name)
	{
		int result		= 0;
		if (s_viewtemplateitem_usecount_list.TryGetValue(a_name, out result))
		{
			s_viewtemplateitem_usecount_list.Remove(a_name);
		}
		else
		{
			result		= -1;
		}
		if (s_viewtemplateitem_list.ContainsKey(a_name) == true)
		{
			s_viewtemplateitem_list.Remove(a_name);
		}
		return result;
	}
	
	/// <summary>
	/// ViewTemplateItemの取得.
	/// </summary>
	/// <param name="a_name"></param>
	/// <param name="a_addusecout"></param>
	/// <param name="a_instancecheck"></param>
	/// <returns></returns>
	public static ViewTemplateItem GetViewTemplateItem(string a_name, bool a_addusecout = true, bool a_instancecheck = true)
	{
		ViewTemplateItem result	= null;
		if (s_viewtemplateitem_list.TryGetValue(a_name, out result))
		{
			if (a_addusecout)
			{
				s_viewtemplateitem_usecount_list[a_name]++;
			}
		}
		else
		{
			result			= null;
		}
		
		return result;
	}
}
