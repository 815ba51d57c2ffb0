/*
 * Shows a 3D GameObject at this view's screen position. Each enabled Update runs the base update,
 * then turns X and Y into a screen point ModelZ beyond the camera's near clip plane and moves the
 * object to the matching world point. It then rotates the object so that ModelDir, given in camera
 * space, is turned toward the camera. Nothing moves until both the object and the camera are set.
 */
using UnityEngine;

/// <summary>
/// 3Dモデル表示用のビュー
/// 
/// スクリーン座標位置および、モデルの向きを、リアルな座標位置に変換する
/// </summary>
public class ModelView : ViewBase {
	// 表示するゲームオブジェクト
	GameObject m_gameobject = null;
	// 表示するゲームオブジェクト向きで重要な要素になるカメラ
	Camera m_camera = null;
	// カメラから見たどれくらいの位置に表示するのかの値
	float m_ModelZ = 0.0f;

	// このビューのスクリーン座標位置
	// Update が実行されるたびにモデルのワールド座標位置算出に使われるもの
	Vector3 m_ScreenPos = new Vector3( 0.0f, 0.0f, 0.0f );

	// スクリーン上に平面的に表示される画面上どちらの方向にモデルは向いていているかを示すベクトル
	Vector3 m_ModelDir = new Vector3( 0.0f, 0.0f, 1.0f );
	
	public GameObject gameobject
	{
		get { return m_gameobject; }
		set { m_gameobject = value; }
	}

	public Camera camera
	{
		get { return m_camera; }
		set { m_camera = value; }
	}

	public float ModelZ
	{
		get { return m_ModelZ; }
		set { m_ModelZ = value; }
	}

	public Vector3 ModelDir
	{
		get { return m_ModelDir; }
		set {
			m_ModelDir = value;
			// Normalized on set, so only the direction of the assigned vector matters.
			m_ModelDir.Normalize();
		}
	}
	
	public override void Update(ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol)
	{
		if ( this.enabled ) {
			base.Update( ref a_ref_parentMat, ref a_ref_parentCol );

			if ( m_gameobject != null && m_camera != null ) {
				// スクリーン座標の算出
				m_ScreenPos.x = X * SystemManager.AdjustScale;
				// Unity screen Y grows upward, so the view's Y is flipped. Example: screen height
				// 1080, Y 100, scale 1 gives 980.
				m_ScreenPos.y = SystemManager.ScreenSize.y - Y * SystemManager.AdjustScale;
				m_ScreenPos.z = m_camera.nearClipPlane + m_ModelZ;

				m_gameobject.transform.position = m_camera.ScreenToWorldPoint( m_ScreenPos );


				// ビューポート上の平面的なベクトルをワールドベクトルに変換
				Vector3 worldDir = m_camera.cameraToWorldMatrix.MultiplyVector( -m_ModelDir );

				// 回転の計算
				m_gameobject.transform.rotation = Quaternion.LookRotation( worldDir );

				// カメラのほうを見るように
				Vector3 sightDir = m_camera.transform.position - m_gameobject.transform.position;
				// Multiplying on the left applies the turn toward the camera, in world space, on
				// top of the ModelDir orientation.
				m_gameobject.transform.rotation = Quaternion.LookRotation( sightDir ) * m_gameobject.transform.rotation;
			}
		}
	}
	
	public override void CopyTo(ViewBase view)
	{
		base.CopyTo( view );
		ModelView work = (ModelView)view;
		// GameObject and Camera are reference types, so the copy drives the same object with the
		// same camera.
		work.gameobject = m_gameobject;
		work.camera = m_camera;
		work.ModelZ = m_ModelZ;
		work.ModelDir = m_ModelDir;
	}

	public override ViewBase DeepClone()
	{
		ModelView pNewObj = new ModelView();
		this.CopyTo( pNewObj );
		return pNewObj;
	}
}
