/*
 * Holds a list of named resources, each tagged with a Type and an instance-check flag, and loads
 * them into the static caches of DataReferenceResource one at a time across frames.
 * LoadAssetBundle_Start arms the loader. LoadAssetBundle_Update is then called once per frame and
 * returns true only after its cursors have passed the last entry. It hands each entry to
 * LoadAssetBundle_Update_Impl, which either finishes the entry at once or keeps a single
 * asset-bundle LoadItem in flight and reports that it must wait. A static slot lets one item at a
 * time be driven as a preload through PreLoad_Set and PreLoad_Update, and entries that fail to
 * produce a resource raise an error-page request instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 参照するアセットを管理するアイテムクラス.
/// </summary>
public class DataReferenceItem
{
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <remarks></remarks>
	/// <param name="a_reference_sourcename"></param>
	public DataReferenceItem(string a_reference_sourcename)
	{
		// The three lists are parallel: index i of each describes the same entry, so Add and
		// ResetDirect touch all three together to keep them the same length.
		name_list		= new List<string>();
		type_list		= new List<Type>();
		instancecheck_list = new List<bool>();
	}
	
	/// <summary>
	/// The one item currently being preloaded, or null when no preload is active; shared by every
	/// instance.
	/// </summary>
	static private DataReferenceItem s_preload_item = null;
	
	
	/// <summary>
	/// 存在チェック.
	/// </summary>
	/// <remarks></remarks>
	/// <param name="a_name"></param>
	/// <param name="a_type"></param>
	public bool IsExist(string a_name, Type a_type)
	{
		// Only the first entry with a matching name is examined, so a later entry with the same
		// name but a different type is not found here.
		int index = name_list.FindIndex( (a_target_name) => {
			if (a_target_name == a_name) {
				return true;
			}
			return false;
		});
		
		
		// The bounds check also covers FindIndex returning -1 when no name matches.
		if ((0 <= index) && (index < type_list.Count))
		{
			if (type_list[index] == a_type)
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// 追加.
	/// </summary>
	/// <remarks></remarks>
	/// <param name="a_name"></param>
	/// <param name="a_type"></param>
	/// <param name="a_instancecheck">GetTexture/GetUvListFileの取得動作でインスタンスの存在チェックを行うか.</param>
	public void Add(string a_name, Type a_type, bool a_instancecheck = true)
	{
		// The name is lower-cased before storing, and this lower-case form is the key every
		// DataReferenceResource lookup made by this item uses. Duplicate names are not rejected.
		name_list.Add( a_name.ToLower() );
		type_list.Add( a_type );
		instancecheck_list.Add( a_instancecheck );
	}
	
	
	/// <summary>
	/// 指定したリソースが参照リストに保持されているか確認
	/// </summary>
	/// <param name="a_name">確認したいリソース名</param>
	/// <param name="a_type">確認したいリソース種類</param>
	/// <returns>保持されていればTrueを、保持されていなければFalseを</returns>
	public bool Check(string a_name, Type a_type)
	{
		// Unlike IsExist, this scans every entry, so a matching name and type is found even when
		// the same name appears earlier with another type.
		for( int i = 0; i < name_list.Count; ++i )
		{
			if( type_list[i] == a_type &&
				name_list[i] == a_name )
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// 即時リセット
	/// </summary>
	/// <remarks>
	/// 現状DataReferenceCounter.RemoveItem()からしか呼ばれていない.
	/// </remarks>
	public void ResetDirect()
	{
		// Only the entry lists are cleared; the load cursors, wait counter and any in-flight
		// LoadItem keep their values.
		name_list.Clear();
		type_list.Clear();
		instancecheck_list.Clear();
	}
	
	
	/// <summary>
	/// プリロードアップデート.
	/// </summary>
	/// <remarks></remarks>
	public static void PreLoad_Update()
	{
		// Drives the preload each frame and empties the slot once the item's update reports
		// completion, which lets PreLoad_Set accept a new item.
		if (s_preload_item != null)
		{
			bool b_result	= s_preload_item.LoadAssetBundle_Update();
			if (b_result)
			{
				s_preload_item = null;
			}
		}
	}
	
	
	/// <summary>
	/// プリロード設定.<br/>
	/// 有効になるのは一つ.
	/// </summary>
	/// <remarks></remarks>
	/// <param name="a_item"></param>
	public static void PreLoad_Set(DataReferenceItem a_item)
	{
		// While a preload is active, further calls are ignored rather than queued; passing null
		// when the slot is empty leaves it empty.
		if (s_preload_item == null)
		{
			if (a_item != null)
			{
				a_item.LoadAssetBundle_Start();
			}
			
			s_preload_item = a_item;
		}
	}
	
	
	/// <summary>
	/// ロード開始処理.
	/// </summary>
	/// <remarks></remarks>
	public void LoadAssetBundle_Start()
	{
		// Arming happens only when both cursors are negative, so calling this during a running
		// load does not restart it; it points the main cursor at the first entry, drops any
		// LoadItem and zeroes the wait counter.
		if ( ( loadassetbundle_index < 0 ) 
			&& ( loadassetbundle_pre_index < 0 ) )
		{
			loadassetbundle_index			= 0;
			loadassetbundle_pre_index		= -1;
			loadassetbundle_loaditem		= null;
			loadassetbundle_waittime		= 0;
		}
		else
		{
		}
	}
	
	
	/// <summary>
	/// ロード更新処理.
	/// </summary>
	/// <remarks></remarks>
	public bool LoadAssetBundle_Update()
	{
		// ウェイト.
		if (loadassetbundle_waittime > 0)
		{
			// While the wait counter is positive, each call requests the loading icon unless a
			// retry dialog is showing, counts down by one and reports not finished; a counter of 3
			// delays loading by three calls.
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
			if (AssetBundleData.RetryDialogFg == false)
			{
				ComDispIcon.Instance.SetDispLoadingReq();
			}
			loadassetbundle_waittime--;
			
			return false;
		}
		
		// プレロード.
		if (loadassetbundle_pre_index >= 0)
		{
			// The pre-load pass runs before the main pass and calls the implementation with
			// premode true, so bundles are fetched but no cache entries are built; when it runs
			// past the end its cursor becomes -1 and later calls move on to the main pass.
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
			if (AssetBundleData.RetryDialogFg == false)
			{
				ComDispIcon.Instance.SetDispLoadingReq();
			}
			
			int index_result		= -1;
			// The implementation returns -1 when an entry is finished, 0 when a load is in flight
			// and 1 when the cursor has run past the end, so this loop finishes every synchronous
			// entry in one call and stops at the first entry that must wait.
			while (index_result < 0)
			{
				index_result		= LoadAssetBundle_Update_Impl(loadassetbundle_pre_index, true);
				if (index_result > 0)
				{
					loadassetbundle_pre_index		= -1;
					break;
				}
				else if (index_result == 0) {
					break;
				}
				else
				{
					loadassetbundle_pre_index++;
				}
			}
			return false;
		}
		
		// ロード.
		if (loadassetbundle_index >= 0)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
			if (AssetBundleData.RetryDialogFg == false)
			{
				ComDispIcon.Instance.SetDispLoadingReq();
			}
			
			int index_result		= -1;
			while (index_result < 0)
			{
				// Example: with entry A (Common_Texture) and entry B (AssetBundle_Texture, not
				// cached), the first call finishes A (-1), moves to index 1, starts B's LoadItem
				// (0) and returns false; later calls poll B until its result arrives, B then
				// finishes (-1), index 2 is past the end (1) and the cursor becomes -1.
				index_result		= LoadAssetBundle_Update_Impl(loadassetbundle_index, false);
				if (index_result > 0)
				{
					loadassetbundle_index			= -1;
					break;
				}
				else if (index_result == 0) {
					break;
				}
				else
				{
					loadassetbundle_index++;
				}
			}
			return false;
		}
		
		
		// Reached only when the wait counter is zero and both cursors are negative; the call that
		// finishes a pass still returns false, so true comes one call later.
		return true;
	}
	
	/// <summary>
	/// Gives every entry whose name has no cached texture a dummy TextureChain, whatever the
	/// entry's Type; the lookup neither counts a use nor checks the Texture2D instance, so an entry
	/// whose chain exists without a texture is left alone.
	/// </summary>
	public void LoadAssetBundle_DummyTexture()
	{
		for (int i = 0; i < name_list.Count; ++i)
		{
			{
				if (DataReferenceResource.GetTexture(name_list[i], false, false, true) == null)
				{
					TextureChain dummy_texchain = TextureChain.CreateDummyTextureChain();
					DataReferenceResource.AddTexture(name_list[i], dummy_texchain);
				}
			}
			
		}
	}
	
	/// <summary>
	/// 特定の条件下でのAssetBundleUtilityで
	/// ロードするパックデータのリソース名を変換する
	/// </summary>
	/// <param name="a_requestname">AssetBundlUtilityに渡すリソース名</param>
	/// <returns>実際にAssetBundlUtilityに渡すリソース名(AssetBundleにパックされているリソース名に変換される)</returns>
	string ConvertAssetName(string a_requestname)
	{
		string convname		= a_requestname;
		// Names not listed pass through unchanged. The two icon pack names map to an empty string,
		// and the two voice pack names map to the bundle name AssetBundleData reports, with a
		// fixed fallback when that returns null.
		switch (a_requestname)
		{
		// 冒険者は3体へ分散.
		case "ico_aigis_a03_pack":
		case "ico_aigis_a04_pack":
			convname		= string.Empty;
			break;
		// 貴人ボイス.
		case "kaiwa_chr005a_pack":
		case "kaiwa_chr005a_f1_pack":
			convname		= AssetBundleData.ConvAssetResourceNameToBundleName(a_requestname);
			if (convname == null)
			{
				convname		= "kaiwa_chr005";
			}
			break;
		}
		
		
		return convname;
	}
	
	/// <summary>
	/// ロード更新処理実装.
	/// </summary>
	/// <remarks></remarks>
	int LoadAssetBundle_Update_Impl(int a_index, bool a_premode)
	{
		// Out-of-range indices, including any index into an empty list, report 1 so the caller's
		// loop ends and resets its cursor.
		if ((a_index < 0) || (a_index >= name_list.Count))
		{
			return 1;
		}
		
		// b_start means a LoadItem is pending and the caller must wait (0); b_end means the entry
		// is done (-1). If both stay false the method still returns -1, so the entry is treated as
		// done.
		bool b_start	= false;
		bool b_end		= false;
		// 共通.
		if (type_list[a_index] == Type.Common_Texture)
		{
			// Common textures are never loaded from disk here: outside premode a missing one is
			// filled from ComDisp2DMain's TexItemList, slot 0 or 1 for the two common item icon
			// packs, or else raises an error page; in both modes the entry finishes at once.
			if (a_premode)
			{
			}
			else
			{
				// テクスチャの存在確認.　 ※「ico_aigis_a04_pack」は「ico_aigis_a03_pack」と項目が同じため14枚しかアセットバンドルに登録されていない
				if (DataReferenceResource.GetTexture(name_list[a_index], false, instancecheck_list[a_index], false) == null)
				{
					// 共通アイコンをここから登録するのは取りあえずの対処.
					// ダミーでもいいから参照カウントだけ減算させれば、5MBも残らないようになる.
					if ("common_item_ico_1_pack" == name_list[a_index])
					{
						if (ComDisp2DMain.Instance.TexItemList != null)
						{
							if (ComDisp2DMain.Instance.TexItemList[0] != null)
							{
								DataReferenceResource.AddTexture(name_list[a_index], ComDisp2DMain.Instance.TexItemList[0]);
							}
							else
							{
								ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
							}
						}
						else
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
						}
					}
					else if ("common_item_ico_2_pack" == name_list[a_index])
					{
						if (ComDisp2DMain.Instance.TexItemList != null)
						{
							if (ComDisp2DMain.Instance.TexItemList[1] != null)
							{
								DataReferenceResource.AddTexture(name_list[a_index], ComDisp2DMain.Instance.TexItemList[1]);
							}
							else
							{
								ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
							}
						}
						else
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
						}
					}
					// その他はエラー発生.
					else
					{
						ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
					}
				}
				else
				{
					// 存在していることがわかる.
				}
			}
			b_end		= true;
		}
		// テクスチャ アセットバンドリング対応.
		else if (type_list[a_index] == Type.AssetBundle_Texture)
		{
			// テクスチャの存在確認.
			if (DataReferenceResource.GetTexture(name_list[a_index], false, instancecheck_list[a_index], false) == null)
			{
				// A name in the priority list skips the asset bundle and is loaded directly from
				// ResourceManager by full path; names are added to that list further down when a
				// bundle load fails and the direct load succeeds.
				if (DataReferenceResource.GetResourceLoadPriority(name_list[a_index])) {
					// プレロードは参照しない.
					if (a_premode)
					{
					}
					else
					{
						TextureChain texturechain			= TextureChain.CreateTextureChain(ResourceManager.Instance.Load(DataReferenceCounter.GetFullPath(name_list[a_index])));
						if (texturechain != null)
						{
							DataReferenceResource.AddTexture(name_list[a_index], texturechain);
						}
						else
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
						}
					}
					b_end		= true;
				} else {				
					
					string convname		= ConvertAssetName(name_list[a_index]);
					// Each item owns one LoadItem, so entries load strictly one after another: the
					// first call creates it and waits, later calls wait while its result is None,
					// and a non-None result is consumed and the slot cleared for the next entry.
					if (loadassetbundle_loaditem == null)
					{
						loadassetbundle_loaditem		= new DataReferenceAssetBundle.LoadItem();
						loadassetbundle_loaditem.	SetParam_Texture(convname);							// 個別にリクエストのリソース名が変更されるリソースに注意
						loadassetbundle_loaditem.	Set_ErrorPageRequest(false);
						b_start		= true;
					}
					else if (loadassetbundle_loaditem.Get_Result() != DataReferenceAssetBundle.eResult.None)
					{
						if (loadassetbundle_loaditem.Get_Result() == DataReferenceAssetBundle.eResult.Success)
						{
							// プレロードは参照しない.
							if (a_premode)
							{
							}
							else
							{
								// The bundle is opened under the converted name but the texture is
								// cached under the stored name, so remapped packs still fill the
								// cache entry that was asked for.
								Object obj							= AssetBundleData.InitData(convname, name_list[a_index]);
								TextureChain texturechain			= TextureChain.CreateTextureChain(obj);
								if (texturechain != null)
								{
									DataReferenceResource.AddTexture(name_list[a_index], texturechain);
								}
								else
								{
									ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
								}
							}
							b_end		= true;
						} else {
							// 常に必要なモンスターのリソースは非同期読み込み失敗時の代替手段としてResourceManagerから直接loadできるようにしておく
							// プレロードは参照しない.
							if (a_premode)
							{
							}
							else
							{
								// On bundle failure the texture is loaded directly instead, and on
								// success the name joins the priority list so later loads of it
								// skip the bundle.
								TextureChain texturechain			= TextureChain.CreateTextureChain(ResourceManager.Instance.Load(DataReferenceCounter.GetFullPath(name_list[a_index])));
								if (texturechain != null)
								{
									DataReferenceResource.AddTexture(name_list[a_index], texturechain);
									DataReferenceResource.AddResourceLoadPriority(name_list[a_index]);
								}
								else
								{
									ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
								}
							}
							b_end		= true;
						}
						loadassetbundle_loaditem		= null;
					}
					else
					{
						b_start		= true;
					}
				}
			}
			else
			{
				b_end		= true;
			}
		}
		// フラッシュテクスチャ アセットバンドリング対応.
		else if (type_list[a_index] == Type.AssetBundle_FlashTexture)
		{
			// Flash textures have no cache check and no direct-load fallback: they always come
			// from the bundle with the LoadItem's error-page request enabled, and a failed result
			// only raises an error page.
			string convname		= ConvertAssetName(name_list[a_index]);
			if (loadassetbundle_loaditem == null)
			{
				loadassetbundle_loaditem		= new DataReferenceAssetBundle.LoadItem();
				loadassetbundle_loaditem.	SetParam_Texture(convname);							// 個別にリクエストのリソース名が変更されるリソースに注意
				loadassetbundle_loaditem.	Set_ErrorPageRequest(true);
				b_start		= true;
			}
			else if (loadassetbundle_loaditem.Get_Result() != DataReferenceAssetBundle.eResult.None)
			{
				if (loadassetbundle_loaditem.Get_Result() == DataReferenceAssetBundle.eResult.Success)
				{
					// プレロードは参照しない.
					if (a_premode)
					{
					}
					else
					{
						Object obj							= AssetBundleData.InitData(convname, name_list[a_index]);
						TextureChain texturechain			= TextureChain.CreateTextureChain(obj);
						if (texturechain != null)
						{
							DataReferenceResource.AddTexture(name_list[a_index], texturechain);
						}
						else
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
						}
						
						// load falshdata from assetbundle
						int index = -1;
						// The sprite index is found by dropping the first nine characters of each
						// SpriteList entry and comparing the rest with the stored name; the first
						// match is used, and without a match or a texture an error page is raised
						// instead of registering the flash texture.
						for (int i = 0; i < nsSWF_SPRITE_ID.sprite_data.SpriteList.Length; ++i)
						{
							string sprite_name = nsSWF_SPRITE_ID.sprite_data.SpriteList[i].Substring( 9 );
							if ( sprite_name == name_list[a_index] )
							{
								index = i;
								break;
							}
						}
						if ((index >= 0) && (texturechain != null))
						{
							FlashResourceManager.Instance.LoadPackTextureFromAssetBundle( index, texturechain );
						}
						else
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
						}
					}
					b_end		= true;
				}
				else
				{
					ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
					b_end		= true;
				}
				loadassetbundle_loaditem		= null;
			}
			else
			{
				b_start		= true;
			}
		}
		// uvlist アセットバンドリング対応.
		else if (type_list[a_index] == Type.AssetBundle_UvListFile)
		{
			// Follows the same priority, bundle and fallback order as AssetBundle_Texture but
			// parses the TextAsset into a UvListFile; this existence check skips the instance
			// check. In premode with a priority name neither flag is set, which still ends the
			// entry with -1.
			if (DataReferenceResource.GetUvListFile(name_list[a_index], false, false) == null)
			{
				if (DataReferenceResource.GetResourceLoadPriority(name_list[a_index])) {
					// プレロードは参照しない.
					if (a_premode)
					{
					}
					else
					{
						// The TextAsset is only needed for parsing and is released through
						// ResourceManager afterwards.
						TextAsset txtasset				= ResourceManager.Instance.Load(DataReferenceCounter.GetFullPath(name_list[a_index])) as TextAsset;
						if (txtasset != null)
						{
							UvListFile uvlistfile		= new UvListFile();
							uvlistfile.Load(txtasset);
							DataReferenceResource.AddUvListFile(name_list[a_index], uvlistfile);
						}
						else
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
						}
						
						ResourceManager.Instance.UnloadAsset(txtasset);
						
						b_end		= true;
					}
				} else {
					string convname		= ConvertAssetName(name_list[a_index]);
					if (loadassetbundle_loaditem == null)
					{
						loadassetbundle_loaditem		= new DataReferenceAssetBundle.LoadItem();
						loadassetbundle_loaditem.	SetParam_UvList(convname);
						loadassetbundle_loaditem.	Set_ErrorPageRequest(false);
						
						b_start		= true;
					}
					else if (loadassetbundle_loaditem.Get_Result() != DataReferenceAssetBundle.eResult.None)
					{
						if (loadassetbundle_loaditem.Get_Result() == DataReferenceAssetBundle.eResult.Success)
						{
							// プレロードは参照しない.
							if (a_premode)
							{
							}
							else
							{
								Object obj						= AssetBundleData.InitData(convname, name_list[a_index]);
								TextAsset txtasset				= obj as TextAsset;
								if (txtasset != null)
								{
									UvListFile uvlistfile		= new UvListFile();
									uvlistfile.Load(txtasset);
									DataReferenceResource.AddUvListFile(name_list[a_index], uvlistfile);
								}
								else
								{
									ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
								}
							}
							b_end		= true;
						} else {
							// 常に必要なモンスターのリソースは非同期読み込み失敗時の代替手段としてResourceManagerから直接loadできるようにしておく
							// プレロードは参照しない.
							if (a_premode)
							{
							}
							else
							{
								TextAsset txtasset				= ResourceManager.Instance.Load(DataReferenceCounter.GetFullPath(name_list[a_index])) as TextAsset;
								if (txtasset != null)
								{
									UvListFile uvlistfile		= new UvListFile();
									uvlistfile.Load(txtasset);
									DataReferenceResource.AddUvListFile(name_list[a_index], uvlistfile);
									DataReferenceResource.AddResourceLoadPriority(name_list[a_index]);
								}
								else
								{
									ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
								}
								
								ResourceManager.Instance.UnloadAsset(txtasset);
							}
							b_end		= true;
						}
						loadassetbundle_loaditem		= null;
					}
					else
					{
						b_start		= true;
					}
				}
			}
			else
			{
				b_end		= true;
			}
		}
		// ViewTemplate.
		else if (type_list[a_index] == Type.Resource_ViewTemplateItem)
		{
			// プレロードは参照しない.
			if (a_premode)
			{
			}
			else
			{
				// View templates are loaded only from ResourceManager, never from a bundle, and
				// only outside premode; the text is parsed as XML with XmlResolver set to null so
				// no external resources named in the document are fetched.
				if (DataReferenceResource.GetViewTemplateItem(name_list[a_index], false, false) == null)
				{
					TextAsset txtassset				= ResourceManager.Instance.Load(DataReferenceCounter.GetFullPath(name_list[a_index])) as TextAsset;
					if (txtassset != null)
					{
						System.Xml.XmlDocument	xmldocument		= new System.Xml.XmlDocument();
						xmldocument.XmlResolver		= null;
						xmldocument.LoadXml(txtassset.text);
						
						ViewTemplateItem	viewtemplateitem		= new ViewTemplateItem(xmldocument);
						Utility.Delete(ref xmldocument);
						xmldocument		= null;
						
						DataReferenceResource.AddViewTemplateItem(name_list[a_index], viewtemplateitem);
						
						ResourceManager.Instance.UnloadAsset(txtassset);
					}
					else
					{
						ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, name_list[a_index]);
					}
				}
				else
				{
					// 存在していることがわかる.
				}
			}
			
			b_end		= true;
		}
		// 無し.
		else
		{
			// Entries of Type None, or any other value, finish without loading anything.
			b_end		= true;
		}
		
		if (b_start)
		{
			return 0;
		}
		
		if (b_end)
		{
			// Clearing here means a finished entry leaves no LoadItem behind for the next index.
			loadassetbundle_loaditem		= null;
			return -1;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Selects which branch of LoadAssetBundle_Update_Impl handles an entry; Common_Texture is 0
	/// and the others follow in declaration order.
	/// </summary>
	public enum Type
	{
		None					= -1,
		
		Common_Texture			= 0,	// 共通テクスチャ.
		AssetBundle_Texture,			// テクスチャ アセットバンドリング対応.
		AssetBundle_FlashTexture,		// フラッシュテクスチャ アセットバンドリング対応.
		AssetBundle_UvListFile,			// uvlistfile アセットバンドリング対応.
		Resource_ViewTemplateItem,		// ViewTemplateItem リソースのみ.
	}
	
	/// <summary>
	/// Main-pass cursor into the entry lists; -1 means idle or finished.
	/// </summary>
	int								loadassetbundle_index		= -1;
	/// <summary>
	/// Pre-load pass cursor; -1 means no pre-load pass is pending.
	/// </summary>
	int								loadassetbundle_pre_index	= -1;
	DataReferenceAssetBundle.LoadItem
									loadassetbundle_loaditem	= null;
	/// <summary>
	/// Number of remaining calls for which LoadAssetBundle_Update only waits.
	/// </summary>
	int								loadassetbundle_waittime	= 0;
	
	List<string>					name_list;
	List<Type>						type_list;
	List<bool>						instancecheck_list;		// GetTexture/GetUvListFileの取得動作でインスタンスの存在チェックを行うか.
	
	static Dictionary<string,int> 
									jp;						// 会話等で使用する日本語のリスト.
}
