/*
 * Builds a 3D scene for one gacha reward: a stage model and, for weapon rewards, a spirit model
 * plus main and sub weapon models hung on named nodes. The constructor makes a root object at the
 * origin and switches the main camera to depth-only clearing at a 60-degree field of view, saving
 * the old values for SetFinishAll to restore. InitStart arms a step counter that InitWait advances
 * on later calls, polling each asset load until its result leaves None. When InitWait returns
 * true, the frame count starts, and Update then counts frames and drives the camera animation
 * until SetFinishAll tears everything down.
 */
using UnityEngine;

public class GachaModelDataView
{
	/// <summary>
	/// Reward whose weapon parameters pick every branch in InitWait; it is set by InitStart and
	/// must be non-null before InitWait reaches step 1.
	/// </summary>
	public LayoutParam_Reward	m_Reward;

	/// <summary>
	/// Root object made by the constructor; the stage model is parented to it, and SetFinishAll
	/// destroys it without making a new one.
	/// </summary>
	private GameObject				m_MainObject = null;
	private Model					m_Model_Main = null;

	/// <summary>
	/// Attachment nodes looked up by name in step 6, and only while still null.
	/// </summary>
	private GameObject				m_Attach_Sp = null;
	private GameObject				m_Attach_Wp_Axe = null;
	private GameObject				m_Attach_Wp_Sword = null;
	private GameObject				m_Attach_Wp_Sheld_Main = null;
	private GameObject				m_Attach_Wp_Sheld_Sub = null;
	private GameObject				m_Attach_Wp_Bow = null;
	private GameObject				m_Attach_Wp_xxx1 = null;
	private GameObject				m_Attach_Wp_Hammer = null;
	private GameObject				m_Attach_Wp_xxx2 = null;

	/// <summary>
	/// Weapon models are created hidden at the origin in steps 2 to 4 and parented to nodes in step
	/// 6; Reset and SetFinishAll delete them.
	/// </summary>
	private Model					m_Model_Weapon_Spirit = null;
	private Model					m_Model_Weapon_Main = null;
	private Model					m_Model_Weapon_Sub = null;

	private Camera					m_MainCamera = null;
	private CameraClearFlags		m_Old_CameraClearFlag = CameraClearFlags.Skybox;
	private float					m_Old_CameraFieldOfView = 60.0f;

	private CameraAnimeController	m_CameraAnimeController = null;


	/// <summary>
	/// Load request of the current step; null means the step has not issued one yet, and each step
	/// clears it after reading the result so the next step issues its own.
	/// </summary>
	private DataReferenceAssetBundle.LoadItem	m_AssetBundle_LoadItem = null;
	/// <summary>
	/// -1 while idle, 0 to 6 while InitWait is working; set back to -1 when step 6 ends or by
	/// SetFinishAll.
	/// </summary>
	private int	m_InitStep = -1;
	/// <summary>
	/// -1 until InitWait completes, then 0, then raised by one on each Update call.
	/// </summary>
	private int	m_Frame = -1;

	public GachaModelDataView()
	{
		GameObject	CameraObj = GameObject.Find("Main Camera");
		if(CameraObj != null)
		{
			m_MainCamera = CameraObj.GetComponent<Camera>();
		}
		else
		{
			m_MainCamera = null;
		}

		if(m_MainCamera != null)
		{
			// Saves the current settings before overriding them, so that SetFinishAll can write
			// them back.
			m_Old_CameraClearFlag = m_MainCamera.GetComponent<Camera>().clearFlags;
			m_Old_CameraFieldOfView = m_MainCamera.GetComponent<Camera>().fieldOfView;

			// Clearing only depth keeps whatever cameras drawn earlier put behind the gacha
			// models.
			m_MainCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
			m_MainCamera.GetComponent<Camera>().fieldOfView = 60.0f;
		}
		else
		{
			// With no camera these saved values are never used, since SetFinishAll restores only
			// when a camera exists.
			m_Old_CameraClearFlag = CameraClearFlags.Skybox;
			m_Old_CameraFieldOfView = 30.0f;
		}
		// Controller taken from the village map; Update ticks it, and step 6 stops it and sets its
		// root.
		m_CameraAnimeController = VillageDefine.VillageMain.MapModel.CamAnimeCont;


		m_Model_Weapon_Spirit = null;

		m_Model_Weapon_Main = null;
		m_Model_Weapon_Sub = null;

		m_MainObject = new GameObject("gacha_main");
		if(m_MainObject != null)
		{
			m_MainObject.transform.parent = null;
			m_MainObject.transform.position = Vector3.zero;
			m_MainObject.transform.eulerAngles = Vector3.zero;
		}
		m_Model_Main = null;
	}

	/// <summary>
	/// Deletes the four models but keeps the root object, camera settings and step state; step 0 of
	/// InitWait calls it so that a rerun drops the previous reward's models.
	/// </summary>
	public void		Reset()
	{
		if(m_Model_Weapon_Spirit != null)
		{
			Model.Delete(m_Model_Weapon_Spirit);
		}
		m_Model_Weapon_Spirit = null;

		if(m_Model_Weapon_Main != null)
		{
			Model.Delete(m_Model_Weapon_Main);
		}
		m_Model_Weapon_Main = null;
		if(m_Model_Weapon_Sub != null)
		{
			Model.Delete(m_Model_Weapon_Sub);
		}
		m_Model_Weapon_Sub = null;

		if(m_Model_Main != null)
		{
			Model.Delete(m_Model_Main);
		}
		m_Model_Main = null;
	}

	/// <summary>
	/// Full teardown: it stops frame counting and any init in progress, deletes models, destroys
	/// the root, restores the saved camera settings and puts the village camera animation back in
	/// construct mode.
	/// </summary>
	public void		SetFinishAll()
	{
		m_Frame = -1;
		m_InitStep = -1;

		if(m_Model_Weapon_Spirit != null)
		{
		    Model.Delete(m_Model_Weapon_Spirit);
		}
		m_Model_Weapon_Spirit = null;

		if(m_Model_Weapon_Main != null)
		{
			Model.Delete(m_Model_Weapon_Main);
		}
		m_Model_Weapon_Main = null;
		if(m_Model_Weapon_Sub != null)
		{
		    Model.Delete(m_Model_Weapon_Sub);
		}
		m_Model_Weapon_Sub = null;

		if(m_Model_Main != null)
		{
			Model.Delete(m_Model_Main);
		}
		m_Model_Main = null;

		if(m_MainObject != null)
		{
			GameObject.Destroy(m_MainObject);
		}
		m_MainObject = null;

		if(m_MainCamera != null)
		{
			m_MainCamera.GetComponent<Camera>().clearFlags = m_Old_CameraClearFlag;
			m_MainCamera.GetComponent<Camera>().fieldOfView = m_Old_CameraFieldOfView;
		}

		VillageDefine.VillageMain.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
	}

	/// <summary>
	/// Does nothing while m_Frame is -1; after init completes, the first call makes GetFrame return
	/// 1 and also ticks the camera animation.
	/// </summary>
	public void		Update()
	{
		if(m_Frame < 0)
		{
			return ;
		}

		m_Frame ++;

		if(m_CameraAnimeController != null)
		{
			m_CameraAnimeController.Update();
		}
	}

	public int	GetFrame()
	{
		if(m_Frame < 0)
		{
			return -1;
		}
		return m_Frame;
	}

	/// <summary>
	/// True from InitStart until step 6 completes or SetFinishAll runs.
	/// </summary>
	public bool	IsInitNow()
	{
		if(m_InitStep >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only stores the reward and arms step 0; all the work happens in later InitWait calls.
	/// </summary>
	public void	InitStart(LayoutParam_Reward a_reward)
	{
		m_Reward = a_reward;
		m_InitStep = 0;
	}

	/// <summary>
	/// Call once per frame after InitStart until it returns true; each call runs a single step.
	/// Loading steps first issue a request and then poll on later calls. Rewards without weapon
	/// parameters skip steps 2 to 4 without loading. Without InitStart the counter is -1, no branch
	/// matches, and the result is always false.
	/// </summary>
	public bool	InitWait()
	{
		// The loading indicator is requested on every call unless a retry dialog is showing.
		if(AssetBundleData.RetryDialogFg == false)
		{
			ComDispIcon.Instance.SetDispLoadingReq();
		}

		if(m_InitStep == 0)
		{
			this.Reset();
			m_AssetBundle_LoadItem = null;

			m_InitStep ++;
		}
		else
		if(m_InitStep == 1)
		{
			// The first call in this step issues the request; later calls only poll it.
			if(m_AssetBundle_LoadItem == null)
			{
				m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
				m_AssetBundle_LoadItem.SetParam_GameObject("vo004");
				m_AssetBundle_LoadItem.Set_ErrorPageRequest(true);
			}
			else
			{
				// Any result other than None ends the step, including a failed load; the
				// stage model is then read from whatever AssetBundleData holds, and a null object
				// leaves m_Model_Main null.
				if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
				{
					// Weapon rewards build the stage from the "vo_gacha_top" object, other rewards
					// from "vo_gacha_top_item"; both are placed hidden, on layer 16, under the
					// root and turned 90 degrees about X.
					if(m_Reward.Get_Weapon_Param_WAC() != null)
					{
						GameObject	TmpObj = AssetBundleData.InitData("vo_gacha_top", "vo_gacha_top") as GameObject;
						if(TmpObj != null)
						{
							m_Model_Main = Model.Create(TmpObj, "vo_gacha_top");
							if(m_Model_Main != null)
							{
								m_Model_Main.Parent = m_MainObject;
								m_Model_Main.Layer = 16;
								// Kept hidden until step 6, after every load has finished.
								m_Model_Main.Enable = false;

								m_Model_Main.LocalPosition = Vector3.zero;
								m_Model_Main.transform.eulerAngles = new Vector3(90, 0, 0);

								m_MainObject.transform.position = Vector3.zero;
							}
						}
					}
					else
					{
						GameObject	TmpObj = AssetBundleData.InitData("vo_gacha_top", "vo_gacha_top_item") as GameObject;
						if(TmpObj != null)
						{
							m_Model_Main = Model.Create(TmpObj, "vo_gacha_top_item");
							if(m_Model_Main != null)
							{
								m_Model_Main.Parent = m_MainObject;
								m_Model_Main.Layer = 16;
								m_Model_Main.Enable = false;

								m_Model_Main.LocalPosition = Vector3.zero;
								m_Model_Main.transform.eulerAngles = new Vector3(90, 0, 0);

								m_MainObject.transform.position = Vector3.zero;
							}
						}
					}

					m_AssetBundle_LoadItem = null;

					m_InitStep ++;
				}
			}
		}
		else
		if(m_InitStep == 2)
		{
			// Weapon rewards request the spirit model by the weapon master id; item rewards go
			// straight to step 3 with no request.
			if(m_AssetBundle_LoadItem == null)
			{
				if(m_Reward.Get_Weapon_Param_WAC() != null)
				{
					m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
					m_AssetBundle_LoadItem.SetParam_SpritModel(m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId);
				}
				else
				{
					m_InitStep ++;
				}
			}
			else
			{
				if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
				{
					long	modelNo = m_AssetBundle_LoadItem.Get_Weapon_ImageDataNo();
					// A negative number leaves the spirit model null, but the step still advances.
					if(modelNo >= 0)
					{
						//master問い合せ
						string resName = ParamCommon.GetSpirit((int)modelNo).GetResourceFileName();

						//データ初期化
						if(resName != null)
						{
							GameObject	TmpObj = AssetBundleData.InitData(resName, null) as GameObject;
							if(TmpObj != null)
							{
								m_Model_Weapon_Spirit = Model.Create(TmpObj, "mod_spirit");
								if(m_Model_Weapon_Spirit != null)
								{
									m_Model_Weapon_Spirit.Layer = 16;
									
									m_Model_Weapon_Spirit.Enable = false;

									m_Model_Weapon_Spirit.transform.position = Vector3.zero;
									m_Model_Weapon_Spirit.transform.eulerAngles = Vector3.zero;
								}
							}
						}
					}

					m_AssetBundle_LoadItem = null;

					m_InitStep ++;
				}
			}
		}
		else
		if(m_InitStep == 3)
		{
			if(m_AssetBundle_LoadItem == null)
			{
				if(m_Reward.Get_Weapon_Param_WAC() != null)
				{
					m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
					m_AssetBundle_LoadItem.SetParam_WeaponMainModel(m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId);
				}
				else
				{
					m_InitStep ++;
				}
			}
			else
			{
				if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
				{
					long	modelNo = m_AssetBundle_LoadItem.Get_Weapon_MainModelNo();
					if(modelNo >= 0)
					{
						// The long model number is narrowed to int for the weapon model lookup.
						GameObject	TmpObj = AssetBundleData.InitWeaponModelData((int)modelNo) as GameObject;
						if(TmpObj != null)
						{
							m_Model_Weapon_Main = Model.Create(TmpObj, "model_no_0");
							if(m_Model_Weapon_Main != null)
							{
								m_Model_Weapon_Main.Layer = 16;
								
								m_Model_Weapon_Main.Enable = false;

								m_Model_Weapon_Main.transform.position = Vector3.zero;
								m_Model_Weapon_Main.transform.eulerAngles = Vector3.zero;
							}
						}
					}

					m_AssetBundle_LoadItem = null;

					m_InitStep ++;
				}
			}
		}
		else
		if(m_InitStep == 4)
		{
			if(m_AssetBundle_LoadItem == null)
			{
				if(m_Reward.Get_Weapon_Param_WAC() != null)
				{
					m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
					m_AssetBundle_LoadItem.SetParam_WeaponSubModel(m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId);
				}
				else
				{
					m_InitStep ++;
				}
			}
			else
			{
				if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
				{
					// Same pattern as step 3, but the result goes to the sub weapon model.
					long	modelNo = m_AssetBundle_LoadItem.Get_Weapon_SubModelNo();
					if(modelNo >= 0)
					{
						GameObject	TmpObj = AssetBundleData.InitWeaponModelData((int)modelNo) as GameObject;
						if(TmpObj != null)
						{
							m_Model_Weapon_Sub = Model.Create(TmpObj, "model_no_1");
							if(m_Model_Weapon_Sub != null)
							{
								m_Model_Weapon_Sub.Layer = 16;
								
								m_Model_Weapon_Sub.Enable = false;

								m_Model_Weapon_Sub.transform.position = Vector3.zero;
								m_Model_Weapon_Sub.transform.eulerAngles = Vector3.zero;
							}
						}
					}

					m_AssetBundle_LoadItem = null;

					m_InitStep ++;
				}
			}
		}
		else
		if(m_InitStep == 5)
		{

			// Step 5 only advances, so attaching happens one call after the last load finishes.
			m_InitStep ++;
		}
		else
		if(m_InitStep == 6)
		{
			// Step 6 runs in one call: it shows the stage, finds the nodes, attaches models,
			// resets the camera and starts the frame count. GameObject.Find returns only active
			// objects, so a node that is inactive at this point stays null.
			if(m_Model_Main != null)
			{
				m_Model_Main.Enable = true;
			}

			//ノードを捜索
			if(m_Attach_Sp == null)
			{
				m_Attach_Sp = GameObject.Find("sp");
			}
			if(m_Attach_Wp_Axe == null)
			{
				m_Attach_Wp_Axe = GameObject.Find("wp_03");
			}
			if(m_Attach_Wp_Sword == null)
			{
				m_Attach_Wp_Sword = GameObject.Find("wp_02");
			}
			if(m_Attach_Wp_Sheld_Main == null)
			{
				m_Attach_Wp_Sheld_Main = GameObject.Find("wp_11");
			}
			if(m_Attach_Wp_Sheld_Sub == null)
			{
				m_Attach_Wp_Sheld_Sub = GameObject.Find("wp_01");
			}
			if(m_Attach_Wp_Bow == null)
			{
				m_Attach_Wp_Bow = GameObject.Find("wp_06");
			}
			if(m_Attach_Wp_xxx1 == null)
			{
				m_Attach_Wp_xxx1 = GameObject.Find("wp_11");
			}
			if(m_Attach_Wp_Hammer == null)
			{
				m_Attach_Wp_Hammer = GameObject.Find("wp_04");
			}
			if(m_Attach_Wp_xxx2 == null)
			{
				// Kinds 4 and 6 resolve to the same node as the shield main point, so their main and
				// sub weapon can end up under one node.
				m_Attach_Wp_xxx2 = GameObject.Find("wp_11");
			}

			//アタッチ
			if(m_Attach_Sp != null)
			{
				// The spirit node is activated; the spirit model is placed at its origin with unit
				// scale.
				m_Attach_Sp.SetActive(true);

				if(m_Reward.Get_Weapon_Param_WAC() != null)
				{
					if(m_Model_Weapon_Spirit != null)
					{
						m_Model_Weapon_Spirit.Parent = m_Attach_Sp;
						m_Model_Weapon_Spirit.Enable = true;

						m_Model_Weapon_Spirit.LocalPosition = Vector3.zero;
						m_Model_Weapon_Spirit.transform.localScale = Vector3.one;
						m_Model_Weapon_Spirit.transform.localEulerAngles = Vector3.one;
					}
				}
				else
				{
					// Item rewards have no spirit model; instead an icon texture is chosen by the
					// reward's icon number from the "com_item_ico_xxx" package and shown through a
					// new TexUVMaterial.
					UvData_And_Texture	datatmp = StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx").GetItem(m_Reward.Get_IconNo());

					TexUVMaterial	tmpUVMaterial = new TexUVMaterial();
					tmpUVMaterial.Init("icom_nodel", "icon_m");
					tmpUVMaterial.SetTexture(datatmp, new TexUVList(), true);
					tmpUVMaterial.Visible = true;
				}
			}
			// Weapon kind selects the main model's node. Kinds outside 0 to 6 leave Target1 null,
			// so the main model stays hidden and unparented.
			GameObject	Target1 = null;
			if(m_Reward.Get_Weapon_Param_WAC() != null)
			{
				long	equipType = m_Reward.Get_Weapon_Param_WAC().m_Weapon_Kind;
				if(
				   (equipType >= 0)
				&& (equipType <= 6)
				)
				{
					switch(equipType)
					{
						case 0:	{	Target1 = m_Attach_Wp_Axe;			}	break;
						case 1:	{	Target1 = m_Attach_Wp_Sword;			}	break;
						case 2:	{	Target1 = m_Attach_Wp_Sheld_Main;	}	break;
						case 3:	{	Target1 = m_Attach_Wp_Bow;			}	break;
						case 4:	{	Target1 = m_Attach_Wp_xxx1;			}	break;
						case 5:	{	Target1 = m_Attach_Wp_Hammer;		}	break;
						case 6:	{	Target1 = m_Attach_Wp_xxx2;			}	break;
					}
				}
			}

			if(Target1 != null)
			{
				Target1.SetActive(true);
				if(m_Model_Weapon_Main != null)
				{
					m_Model_Weapon_Main.Parent = Target1;
					m_Model_Weapon_Main.Enable = true;

					m_Model_Weapon_Main.LocalPosition = Vector3.zero;
					m_Model_Weapon_Main.transform.localScale = Vector3.one;
					m_Model_Weapon_Main.transform.localEulerAngles = Vector3.one;
				}
			}

			// Same table as Target1 except for kind 2, which uses the "wp_01" node. For example,
			// kind 2 puts the main model on "wp_11" and the sub model on "wp_01", while kind 1
			// puts both on "wp_02".
			GameObject	Target2 = null;
			if(m_Reward.Get_Weapon_Param_WAC() != null)
			{
				long	equipType = m_Reward.Get_Weapon_Param_WAC().m_Weapon_Kind;
				if(
				   (equipType >= 0)
				&& (equipType <= 6)
				)
				{
					switch(equipType)
					{
						case 0:	{	Target2 = m_Attach_Wp_Axe;			}	break;
						case 1:	{	Target2 = m_Attach_Wp_Sword;		}	break;
						case 2:	{	Target2 = m_Attach_Wp_Sheld_Sub;	}	break;
						case 3:	{	Target2 = m_Attach_Wp_Bow;			}	break;
						case 4:	{	Target2 = m_Attach_Wp_xxx1;			}	break;
						case 5:	{	Target2 = m_Attach_Wp_Hammer;		}	break;
						case 6:	{	Target2 = m_Attach_Wp_xxx2;			}	break;
					}
				}
			}

			if(Target2 != null)
			{
				Target2.SetActive(true);
				if(m_Model_Weapon_Sub != null)
				{
					m_Model_Weapon_Sub.Parent = Target2;
					m_Model_Weapon_Sub.Enable = true;

					m_Model_Weapon_Sub.LocalPosition = Vector3.zero;
					m_Model_Weapon_Sub.transform.localScale = Vector3.one;
					m_Model_Weapon_Sub.transform.localEulerAngles = Vector3.one;
				}
			}


			// The camera animation is stopped and its root set to (0, 1, -10) with zero rotation;
			// the main camera's local transform is zeroed right after.
			if(m_CameraAnimeController != null)
			{
				m_CameraAnimeController.StopCameraAnim();

				m_CameraAnimeController.SetParentRoot(new Vector3(0.0f, 1.0f, -10.0f), Vector3.zero);
			}

			if(m_MainCamera != null)
			{
				m_MainCamera.transform.localPosition = Vector3.zero;
				m_MainCamera.transform.localEulerAngles = Vector3.zero;
			}

			// Starting the count here is what lets Update and GetFrame begin reporting.
			m_Frame = 0;

			AssetBundleData.SetDeleteAll(false);

			// Marks init as finished, so IsInitNow turns false and further InitWait calls return
			// false without doing anything.
			m_InitStep = -1;
			return true;
		}

		return false;
	}
}
