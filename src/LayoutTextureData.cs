/*
 * Two lookup tables pair layout item names or ids with textures. LayoutRawTextureData keeps a
 * fixed array of name and texture pairs built from two parallel arrays, and finds an item by
 * position or by a linear name search. LayoutUvTextureData maps a numeric key to a UV rectangle,
 * its texture and its UV list size. Its constructors use the position of each id in the id list as
 * the key and look for that id in every UV list file, so an id found in several files keeps the
 * entry from the last one. Entries can also be added directly, and lookups by id match the UV
 * entry's own name.
 */
using UnityEngine;
using System.Collections.Generic;
using LanbeTix;


public class LayoutRawTextureData{
	public Item[] list;
	/// <summary>
	/// a_tex_list needs at least as many entries as a_name_list, because each index of the name
	/// list reads the same index of the texture list.
	/// </summary>
	public LayoutRawTextureData(string[] a_name_list, TextureChain[] a_tex_list){
		list = new Item[a_name_list.Length];
		for(int i = 0; i < list.Length; i++){
			list[i] = new Item();
			list[i].tex  = a_tex_list[i];
			list[i].name = a_name_list[i];
		}
	}
	public void SetFinish(){
	}
	public Item GetItem(long a_index){
		if(0<= a_index && a_index < list.Length){
			return list[a_index];
		}
		return null;
	}
	/// <summary>
	/// An unknown name gives -1 from GetIndexFromID, which fails the range check, so the result is
	/// null.
	/// </summary>
	public Item GetItem(string a_id){
		long a = GetIndexFromID(a_id);
		if( 0<= a && a < list.Length){
			return list[a];
		}
		return null;
	}
	/// <summary>
	/// With duplicate names the first match wins; a missing name or a null list gives -1.
	/// </summary>
	public long GetIndexFromID(string a_id){
		//データを走査して探す。
		if(list!=null){
			for(int i=0;i<list.Length;i++){
				if(list[i]!=null && list[i].name == a_id){
					return i;
				}
			}
		}
		return -1;
	}
	public class Item{
		public TextureChain tex;
		public string name;
	}
}

public class LayoutUvTextureData
{
	/// <summary>
	/// Keys can have gaps, because an id that no UV list file contains gets no entry.
	/// </summary>
	public Dictionary<long, UvData_And_Texture> itemlist;

	public LayoutUvTextureData()
	{
		itemlist = new Dictionary<long, UvData_And_Texture>();
	}
	
	public LayoutUvTextureData(string[] a_idlist, string[] a_texture_name, string[] a_uvlistfile_name) {
		itemlist = new Dictionary<long, UvData_And_Texture>();
		if (a_idlist != null && a_texture_name != null && a_uvlistfile_name != null ) {
			// The loop runs over the texture names, and the check below skips any index with no
			// matching UV list file, so extra entries in the longer array are ignored.
			for (int i = 0; i < a_texture_name.Length; i++ ) {
				if(i < a_texture_name.Length && i < a_uvlistfile_name.Length){
					TextureChain texture = DataReferenceResource.GetTexture(a_texture_name[i], true, false, true);
		            UvListFile uvlist = DataReferenceResource.GetUvListFile(a_uvlistfile_name[i], true, true);
					// If the texture or the UV list fails to load, that pair adds nothing, and
					// later pairs still run.
					if(uvlist != null && texture != null ) {
						int uvlist_width     = uvlist.GetWidth();
						int uvlist_height    = uvlist.GetHeight();
						string uvlist_name   = uvlist.GetName();
						for(int j=0;j<a_idlist.Length;j++){
							if(a_idlist[j]!=null){
								TexUVData uvdata     = uvlist.Find(a_idlist[j]);
								if(uvdata!=null){
									UvData_And_Texture temp = new UvData_And_Texture();
									temp.uvdata          = uvdata;
									temp.texture         = texture;
									temp.uvlist_width    = uvlist_width;
									temp.uvlist_height   = uvlist_height;
									temp.uvlist_name     = uvlist_name;
									itemlist[j]          = temp;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Works like the constructor above, but the textures are passed in already loaded, and only
	/// the UV list files are loaded by name.
	/// </summary>
	public LayoutUvTextureData(string[] a_idlist, TextureChain[] a_texture_list, string[] a_uvlistfile_list) {
		itemlist = new Dictionary<long, UvData_And_Texture>();
		if (a_idlist != null && a_texture_list != null && a_uvlistfile_list != null ) {
			for (int i = 0; i < a_texture_list.Length; i++ ) {
				if(i < a_texture_list.Length && i < a_uvlistfile_list.Length){
					TextureChain texture = a_texture_list[i];
		            UvListFile uvlist = DataReferenceResource.GetUvListFile(a_uvlistfile_list[i], true, true);
					if( uvlist != null && texture != null ) {
						int uvlist_width     = uvlist.GetWidth();
						int uvlist_height    = uvlist.GetHeight();
						string uvlist_name   = uvlist.GetName();
						for(int j=0;j<a_idlist.Length;j++){
							if(a_idlist[j]!=null){
								TexUVData uvdata     = uvlist.Find(a_idlist[j]);
								if(uvdata!=null){
									UvData_And_Texture temp = new UvData_And_Texture();
									temp.uvdata          = uvdata;
									temp.texture         = texture;
									temp.uvlist_width    = uvlist_width;
									temp.uvlist_height   = uvlist_height;
									temp.uvlist_name     = uvlist_name;
									itemlist[j]          = temp;
								}
							}
						}
					}
				}
			}
		}
	}
	public void SetFilterMode(FilterMode a_filtermode){
		foreach(KeyValuePair<long, UvData_And_Texture> kvp in itemlist){
			if(kvp.Value!=null && kvp.Value.texture!=null){
				kvp.Value.texture.filterMode = a_filtermode;
			}
		}
	}
	public void Reset(){
		itemlist.Clear();
	}
	public void SetFinish(){
	}
	public void RegToLayoutItemCollector(string a_collector_name){
		//登録するものなし。
	}
	public void AddItem(int a_index, TexUVData a_uvdata, TextureChain a_texture, int a_width, int   a_height, string a_name){
		UvData_And_Texture temp = new UvData_And_Texture();
		temp.uvdata          = a_uvdata;
		temp.texture         = a_texture;
		temp.uvlist_width    = a_width;
		temp.uvlist_height   = a_height;
		temp.uvlist_name     = a_name;
		itemlist[a_index]    = temp;
	}
	/// <summary>
	/// Makes an entry that covers the whole texture: the UV rectangle spans 0 to 1, and the size is
	/// the texture's pixel size, so a 256 by 128 texture gives 256 and 128.
	/// </summary>
	public void AddItem(int a_index, TextureChain a_texture){
		UvData_And_Texture temp = new UvData_And_Texture();
		TexUVData TUD = new TexUVData();
		TUD.u = 0.0f;
		TUD.v = 0.0f;
		TUD.width = 1.0f;
		TUD.height = 1.0f;
		TUD.name = string.Empty;
		temp.uvdata = TUD;
		if (a_texture != null){
			temp.texture         = a_texture;
			temp.uvlist_width    = a_texture.width;
			temp.uvlist_height   = a_texture.height;
			temp.uvlist_name     = string.Empty;
		}else{
			// With no texture the size is set to 1 by 1, so it is never zero.
			temp.texture         = null;
			temp.uvlist_width    = 1;
			temp.uvlist_height   = 1;
			temp.uvlist_name     = string.Empty;
		}
		itemlist[a_index]    = temp;
	}
	/// <summary>
	/// A key that is present but holds null counts as absent here, while GetItem returns that null.
	/// </summary>
	public bool IsExist(long a_index){
		
		if(itemlist!=null){
			UvData_And_Texture temp = null;
			if(itemlist.TryGetValue(a_index, out temp) && temp != null){
				return true;
			}
		}
		return false;
	}
	public UvData_And_Texture GetItem(long a_index){
		
		if(itemlist!=null){
			UvData_And_Texture temp = null;
			if(itemlist.TryGetValue(a_index, out temp)){
				return temp;
			}
		}
		return null;
	}
	public UvData_And_Texture GetItem(string a_id){
		
		long a = GetIndexFromID(a_id);
		if(itemlist!=null){
			UvData_And_Texture temp = null;
			if(itemlist.TryGetValue(a, out temp)){
				return temp;
			}
		}
		return null;
	}
	public long GetIndexFromID(string a_id){
		//データを走査して探す。
		if(itemlist!=null){
			// With duplicate names, the key returned depends on the dictionary's enumeration
			// order.
			foreach(KeyValuePair<long, UvData_And_Texture> kvp in itemlist){
				if(kvp.Value!=null &&  kvp.Value.uvdata.name == a_id){
					return kvp.Key;
				}
			}
		}
		return -1;
	}
}
