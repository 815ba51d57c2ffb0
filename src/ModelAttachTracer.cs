/*
 * Keeps this GameObject's world rotation equal to a bone's after each frame's animation, without
 * following its position; Model sets the bone and label.
 */
using UnityEngine;

public class ModelAttachTracer : MonoBehaviour
{
	// アタッチ先ボーン
	private Transform m_attachBone = null;
	public Transform AttachBone {
		get { return m_attachBone; }
		set { m_attachBone = value; }
	}
	
	// ラベル
	private string m_label;
	public string Label {
		get { return m_label; }
		set { m_label = value; }
	}
	
	public void LateUpdate()
	{
		if( m_attachBone ){
			gameObject.transform.rotation = m_attachBone.rotation;//ボーンの傾きを45度でとまらないようにした。
		}
	}
}
