/*
 * Creates a warp camera from a prefab at the origin on Awake, and destroys that camera again when
 * this object is destroyed.
 */
using UnityEngine;
/// <summary>
/// ワーププロジェクタモデル
/// </summary>
class WarpTexture : MonoBehaviour {

    //ワープカメラプレハブ
    [SerializeField]
    private GameObject m_warpCameraPrefab;
    //ワープカメラ
    private GameObject m_warpCamera;

    //カメラに投影するテクスチャ
    [SerializeField]
    private Texture[] m_wartTexture;

    void Awake() {
        //ワープカメラを作る
        m_warpCamera = GameObject.Instantiate(m_warpCameraPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        m_warpCamera.SetActive(true);
    }
    void OnDestroy() {

        Object.Destroy(m_warpCamera);
        m_warpCamera = null;
    }
}
