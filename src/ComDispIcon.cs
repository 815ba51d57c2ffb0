/*
 * Shows a loading or connecting icon only on frames where something asks for it: callers set
 * requests with the SetDisp methods each frame, and LateUpdate turns them into SetActive calls and
 * then clears them, so an icon vanishes on the first frame without a request. Instance stays null
 * until Create runs.
 */
using UnityEngine;

/// <summary>
/// 読み込み中・通信中アイコン.
/// 表示したいフレームごとに要求を出し、要求の無いフレームは消える.
/// </summary>
public class ComDispIcon : MonoBehaviour
{
	public GameObject m_LoadingIcon = null;		// 読み込み中.
	public GameObject m_ConnectIcon = null;		// 通信中.

	private static ComDispIcon m_Instance = null;

	private bool m_LoadingReq;
	private bool m_ConnectReq;
	private bool m_OffReq;

	public static ComDispIcon Instance
	{
		get { return m_Instance; }
	}

	/// <summary>
	/// プレファブから生成してシーンをまたいで残す.
	/// </summary>
	public static void Create(GameObject prefab)
	{
		// With no prefab a bare object is made and given the component below, so both icon fields
		// stay null, which LateUpdate allows.
		GameObject obj = (prefab != null) ? (GameObject)Instantiate(prefab) : new GameObject("ComDispIcon");
		m_Instance = obj.GetComponent<ComDispIcon>();
		if(m_Instance == null)
		{
			m_Instance = obj.AddComponent<ComDispIcon>();
		}
		DontDestroyOnLoad(obj);
	}

	public void SetDispLoadingReq()
	{
		m_LoadingReq = true;
	}

	public void SetDispConnectReq()
	{
		m_ConnectReq = true;
	}

	/// <summary>
	/// このフレームは要求があっても出さない.
	/// </summary>
	public void SetDispOffReq()
	{
		m_OffReq = true;
	}

	/// <summary>
	/// 全ての Update の後にこのフレームの要求で表示を決め、要求を消す. 通信中は読み込み中より優先.
	/// </summary>
	private void LateUpdate()
	{
		bool connect = m_ConnectReq && !m_OffReq;
		bool loading = m_LoadingReq && !m_OffReq && !connect;
		if(m_ConnectIcon != null)
		{
			m_ConnectIcon.SetActive(connect);
		}
		if(m_LoadingIcon != null)
		{
			m_LoadingIcon.SetActive(loading);
		}
		m_LoadingReq = false;
		m_ConnectReq = false;
		m_OffReq = false;
	}
}
