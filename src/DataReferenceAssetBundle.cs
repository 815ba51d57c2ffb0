/*
 * Queues asset load requests and advances them step by step until each one finishes. A caller
 * fills a LoadItem through one of its SetParam_ methods, which resets the item and appends it to
 * the shared static s_list. ContMain runs every queued item's Action, removing the ones that
 * report they are done. Action goes from Init, which turns a weapon master id into a data number
 * or asset name, to Load, which polls AssetBundleData or the gacha banner loader until it reports
 * completion or failure. Failures can raise a shared error page request through
 * ComDisp2DJumpSceneRequest, and a pending request makes later items fail at Init without loading.
 */
using UnityEngine;

public class DataReferenceAssetBundle
{
	/// <summary>
	/// Chooses the branch taken in both Init and Load; None has no case in either, so an item with
	/// it would stay at step 0.
	/// </summary>
	public enum eParamType
	{
		None = 0,
		SpritModel,	//武器に紐づく通常のスプライトモデル
		WeaponMainModel,	//武器に紐づくメインモデル
		WeaponSubModel,	//武器に紐づくサブモデル
		GachaBanner,	//ガチャの対象となるSPバナー
		GameObject,		//汎用ゲームオブジェクト
		Texture,		//汎用テクスチャ
		UvList,			//汎用UVリスト
	};
	/// <summary>
	/// None while the request is pending; Success or Error is set once Load finishes or Init sees a
	/// pending error page.
	/// </summary>
	public enum eResult
	{
		None = 0,
		Success,
		Error,
	};

	public class LoadItem
	{
		private eParamType	m_ParamType = eParamType.None;
		/// <summary>
		/// Progress through Action: 0 runs Init, 1 polls Load, 2 finishes, and -1 reports done.
		/// </summary>
		private int			m_Step = -1;
		private eResult		m_Result = eResult.None;
		/// <summary>
		/// Every SetParam_ sets this to true except SetParam_GachaBanner, which sets it to false.
		/// </summary>
		private bool		m_ErrorPageRequest = false;	//リクエストを出すかどうか

		private long		m_WeaponMasterId = -1;

		/// <summary>
		/// These data numbers stay -1 until Init resolves them, and -1 also marks a lookup that
		/// failed.
		/// </summary>
		private long		m_Weapon_ImageDataNo = -1;
		private long		m_Weapon_MainModelNo = -1;
		private long		m_Weapon_SubModelNo = -1;

		private string		m_AssetName		= null;
		/// <summary>
		/// Only SetParam_GachaBanner sets this, and only the gacha banner branch of Load reads it.
		/// </summary>
		private int			m_Data_ListIndex = -1;

		//インスタンスの状態を返します.
		public eResult	Get_Result()
		{
			// Stays None while the item is queued, so callers can poll it until it becomes Success
			// or Error.
			return m_Result;
		}
		//失敗時にエラー画面に飛ばすかどうかのフラグを立てておきます.
		public void		Set_ErrorPageRequest(bool a_flag)
		{
			// Each SetParam_ overwrites this flag, so call this afterwards for the setting to take
			// effect.
			m_ErrorPageRequest = a_flag;
		}

		//武器に対する通常画像のデータNoを返します.
		public long Get_Weapon_ImageDataNo()
		{
			// Only Init's SpritModel branch fills this; for every other type it stays -1.
			return	m_Weapon_ImageDataNo;
		}

		//武器に対するメインモデルのデータNoを返します.
		public long Get_Weapon_MainModelNo()
		{
			return	m_Weapon_MainModelNo;
		}

		//武器に対するサブモデルのデータNo返します.
		public long Get_Weapon_SubModelNo()
		{
			return	m_Weapon_SubModelNo;
		}

		//ロードしたアセット名を返します.
		public string	GetAssetName()
		{
			return m_AssetName;
		}

		//ロードしたアセットに紐づいたリストのインデックスを返します.
		public int		GetDataListIndex()
		{
			return m_Data_ListIndex;
		}

		//武器に紐づく通常モデルのロードリクエストです.
		public void	SetParam_SpritModel(long a_weapon_masterid)
		{
			// Resets every field, so an instance can be reused once its earlier request has left
			// the list.
			m_ParamType			= DataReferenceAssetBundle.eParamType.SpritModel;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			m_ErrorPageRequest	= true;

			m_WeaponMasterId	= a_weapon_masterid;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= null;
			m_Data_ListIndex	= -1;

			// Each call appends the instance again; an instance that is already queued would then
			// appear twice and be advanced twice per ContMain pass.
			DataReferenceAssetBundle.s_list.Add(this);
		}

		//武器の原型モデルのロードリクエストです.
		public void	SetParam_WeaponMainModel(long a_weapon_masterid)
		{
			m_ParamType			= DataReferenceAssetBundle.eParamType.WeaponMainModel;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			m_ErrorPageRequest	= true;

			m_WeaponMasterId	= a_weapon_masterid;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= null;
			m_Data_ListIndex	= -1;

			DataReferenceAssetBundle.s_list.Add(this);
		}

		//武器のオーラモデルのロードリクエストです.
		public void	SetParam_WeaponSubModel(long a_weapon_masterid)
		{
			m_ParamType			= DataReferenceAssetBundle.eParamType.WeaponSubModel;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			m_ErrorPageRequest	= true;

			m_WeaponMasterId	= a_weapon_masterid;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= null;
			m_Data_ListIndex	= -1;

			DataReferenceAssetBundle.s_list.Add(this);
		}

		//ガチャの対象となるのSPバナーのロードリクエストです.
		public void	SetParam_GachaBanner(string a_assetname, int a_data_listindex)
		{
			m_ParamType			= DataReferenceAssetBundle.eParamType.GachaBanner;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			// Banner failures only set Error and raise no error page unless
			// Set_ErrorPageRequest(true) is called afterwards.
			m_ErrorPageRequest	= false;

			m_WeaponMasterId	= -1;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= a_assetname;
			m_Data_ListIndex	= a_data_listindex;

			DataReferenceAssetBundle.s_list.Add(this);
		}

		//ゲットオブジェクトのロードリクエストです.
		public void	SetParam_GameObject(string a_assetname)
		{
			// String-based requests need no lookup, so Init passes them straight through to Load.
			m_ParamType			= DataReferenceAssetBundle.eParamType.GameObject;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			m_ErrorPageRequest	= true;

			m_WeaponMasterId	= -1;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= a_assetname;
			m_Data_ListIndex	= -1;

			DataReferenceAssetBundle.s_list.Add(this);
		}

		//テクスチャのロードリクエストです.
		public void	SetParam_Texture(string a_assetname)
		{
			m_ParamType			= DataReferenceAssetBundle.eParamType.Texture;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			m_ErrorPageRequest	= true;

			m_WeaponMasterId	= -1;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= a_assetname;
			m_Data_ListIndex	= -1;

			DataReferenceAssetBundle.s_list.Add(this);
		}

		//UVリストのロードリクエストです.
		public void	SetParam_UvList(string a_assetname)
		{
			m_ParamType			= DataReferenceAssetBundle.eParamType.UvList;
			m_Step				= 0;
			m_Result			= DataReferenceAssetBundle.eResult.None;
			m_ErrorPageRequest	= true;

			m_WeaponMasterId	= -1;

			m_Weapon_ImageDataNo	= -1;
			m_Weapon_MainModelNo	= -1;
			m_Weapon_SubModelNo		= -1;

			m_AssetName			= a_assetname;
			m_Data_ListIndex	= -1;

			DataReferenceAssetBundle.s_list.Add(this);
		}

		//アセットをロードしたものを削除リクエストを出します.
		public void	DeleteAssetBundle(string a_assetname = null)
		{
			// An explicit name takes priority over the stored one; when both are null, as for
			// weapon model requests called without an argument, nothing is deleted.
			if(a_assetname != null)
			{
				AssetBundleData.SetDeleteData(a_assetname, false, false);
			}
			else
			if(m_AssetName != null)
			{
				AssetBundleData.SetDeleteData(m_AssetName, false, false);
			}
		}

		//インスタンスの初期化
		private bool	Init()
		{
			// If an error page is already pending, the item is marked Error and advanced, and Load
			// then returns true at once without loading anything.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				m_Result = DataReferenceAssetBundle.eResult.Error;
				return true;
			}

			switch(m_ParamType)
			{
			case DataReferenceAssetBundle.eParamType.SpritModel:
				{
					// A missing weapon or spirit leaves the number at -1 or the name null, and
					// Init still returns true, so the item moves on to Load with what was
					// resolved.
					ParamWeapon l_weapon = ParamCommon.GetWeapon((int)m_WeaponMasterId);
					if(l_weapon != null)
					{
						m_Weapon_ImageDataNo = l_weapon.GetParam(5);	//通常武器画像
						if(0 <= m_Weapon_ImageDataNo)
						{
							ParamSpirit l_spirit = ParamCommon.GetSpirit((int)m_Weapon_ImageDataNo);
							if(l_spirit != null)
							{
								m_AssetName = l_spirit.GetAssetFileName();
							}
						}
						else
						{
							// Any negative value is stored as -1; for example, -3 becomes -1.
							m_Weapon_ImageDataNo = -1;
						}
					}
				}
				return true;

			case DataReferenceAssetBundle.eParamType.WeaponMainModel:
				{
					ParamWeapon l_weapon = ParamCommon.GetWeapon((int)m_WeaponMasterId);
					if(l_weapon != null)
					{
						// Load uses only this model number and never an asset name.
						m_Weapon_MainModelNo = l_weapon.GetParam(6);	//メインモデル
						if(0 <= m_Weapon_MainModelNo)
						{
							//何もしない
						}
						else
						{
							m_Weapon_MainModelNo = -1;
						}
					}
				}
				return true;

			case DataReferenceAssetBundle.eParamType.WeaponSubModel:
				{
					ParamWeapon l_weapon = ParamCommon.GetWeapon((int)m_WeaponMasterId);
					if(l_weapon != null)
					{
						m_Weapon_SubModelNo = l_weapon.GetParam(7);	//サブモデル
						if(0 <= m_Weapon_SubModelNo)
						{
							//何もしない
						}
						else
						{
							m_Weapon_SubModelNo = -1;
						}
					}
				}
				return true;

			case DataReferenceAssetBundle.eParamType.GachaBanner:
				return true;
			
			case DataReferenceAssetBundle.eParamType.GameObject:
				return true;

			case DataReferenceAssetBundle.eParamType.Texture:
				return true;

			case DataReferenceAssetBundle.eParamType.UvList:
				return true;
			}

			// Reached only for None; returning false keeps the item at step 0 on every later
			// Action.
			return false;
		}

		//ロード処理の本体です
		private bool	Load()
		{
			// An Error set by Init ends loading at once.
			if(m_Result == DataReferenceAssetBundle.eResult.Error)
			{
				return true;
			}

			switch(m_ParamType)
			{
			case DataReferenceAssetBundle.eParamType.SpritModel:
				{
					// Status codes as this code reads them: 1 means loaded, 2 or 3 means failed,
					// and 0 means still loading; any other value falls through to return false, so
					// the item keeps polling.
					int l_number = AssetBundleData.ContReadReq(m_AssetName, false);
					if(l_number == 1)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if((l_number == 2)||(l_number == 3))
					{
						if(m_ErrorPageRequest == true)
						{
							// The error page receives code -10 with the asset name as its detail;
							// Result becomes Error whether or not the page is requested.
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_AssetName);
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == 0)
					{
						return false;
					}
				}
				break;
			
			case DataReferenceAssetBundle.eParamType.WeaponMainModel:
				{
					// The model number is cast to int and passed as it is, including -1 when Init
					// could not resolve it.
					int l_number = AssetBundleData.ContReadWeaponModelReq((int)m_Weapon_MainModelNo, false);
					if(l_number == 1)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if((l_number == 2)||(l_number == 3))
					{
						if(m_ErrorPageRequest == true)
						{
							// For model requests the detail shown is the model number as text,
							// because there is no asset name.
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_Weapon_MainModelNo.ToString());
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == 0)
					{
						return false;
					}
				}
				break;

			case DataReferenceAssetBundle.eParamType.WeaponSubModel:
				{
					int l_number = AssetBundleData.ContReadWeaponModelReq((int)m_Weapon_SubModelNo, false);
					if(l_number == 1)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if((l_number == 2)||(l_number == 3))
					{
						if(m_ErrorPageRequest == true)
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_Weapon_SubModelNo.ToString());
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == 0)
					{
						return false;
					}
				}
				break;

			case DataReferenceAssetBundle.eParamType.Texture:
				{
					// Texture and UvList both go through ContReadResourceNameReq and read its
					// status codes the same way as ContReadReq.
					int l_number = AssetBundleData.ContReadResourceNameReq(m_AssetName, false, true);
					if(l_number == 1)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if((l_number == 2)||(l_number == 3))
					{
						if(m_ErrorPageRequest == true)
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_AssetName);
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == 0)
					{
						return false;
					}
				}
				break;

			case DataReferenceAssetBundle.eParamType.GachaBanner:
				{
					// The banner is polled through ComDisp2DMain.Instance, and eLoadStat values
					// other than SUCCESS, FAILED and WAIT keep the item polling.
					eLoadStat l_number = ComDisp2DMain.Instance.ContGachaBannerAccess(m_AssetName, m_Data_ListIndex);
					if(l_number == eLoadStat.SUCCESS)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if(l_number == eLoadStat.FAILED)
					{
						if(m_ErrorPageRequest == true)
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_AssetName);
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == eLoadStat.WAIT)
					{
						return false;
					}
				}
				break;

				case DataReferenceAssetBundle.eParamType.GameObject:
				{
					int l_number = AssetBundleData.ContReadReq(m_AssetName, false);
					if(l_number == 1)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if((l_number == 2)||(l_number == 3))
					{
						if(m_ErrorPageRequest == true)
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_AssetName);
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == 0)
					{
						return false;
					}
				}
				break;

				case DataReferenceAssetBundle.eParamType.UvList:
				{
					int l_number = AssetBundleData.ContReadResourceNameReq(m_AssetName, false, true);
					if(l_number == 1)
					{
						m_Result = DataReferenceAssetBundle.eResult.Success;
						return true;
					}
					else
					if((l_number == 2)||(l_number == 3))
					{
						if(m_ErrorPageRequest == true)
						{
							ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(eErrorType.ERROR_CODE, -10, m_AssetName);
						}
						m_Result = DataReferenceAssetBundle.eResult.Error;
						return true;
					}
					else
					if(l_number == 0)
					{
						return false;
					}
				}
				break;
			}

			// Returning false leaves m_Step at 1, so the next Action polls again.
			return false;
		}
		
		//返り値がTrueならそのインスタンスを削除してください.
		public bool	Action()
		{
			// Trace after a SetParam_: the first call runs Init and moves to 1, later calls poll
			// Load until it returns true and move to 2, the next call sets -1, and the call after
			// that returns true so ContMain removes the item.
			switch(m_Step)
			{
			case 0:
				if(Init() == true)
				{
					m_Step++;
				}
				break;

			case 1:
				if(Load() == true)
				{
					m_Step++;
				}
				break;

			case 2:
				m_Step = -1;
				break;

			// An instance that never had SetParam_ called starts at -1, so it reports done on its
			// first call.
			case -1:
				return true;
			}
			return false;
		}
	};

	/// <summary>
	/// Shared by all requests: SetParam_ methods append to it, and only ContMain removes entries,
	/// in the same pass where Action returns true.
	/// </summary>
	public static System.Collections.Generic.List<LoadItem> s_list = new System.Collections.Generic.List<LoadItem>();

	//取りこぼしチェックを行う処理
	public static void	ContMain()
	{
		if(s_list.Count > 0)
		{
			//エラー画面遷移復帰チェック
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
			// i moves forward only when nothing is removed, because RemoveAt shifts the next item
			// into slot i.
			for(int i=0; i<s_list.Count; )
			{
				if(s_list[i].Action() == true)
				{
					s_list.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}
	}

	//取りこぼしチェックを行っている処理があるかどうかを調べる
	public static bool	IsBusy()
	{
		// Stays true for two more ContMain passes after an item's Load finishes, since steps 2 and
		// -1 each take one pass before the item is removed.
		if(0 < s_list.Count)
		{
			return true;
		}
		return false;
	}
}
