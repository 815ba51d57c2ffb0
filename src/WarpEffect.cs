/*
 * Drives a second camera that copies the main camera's position, rotation and field of view every
 * frame. Billboards are kept in one list per warp texture. In OnRenderObject, each non-empty list
 * is drawn as camera-facing quads with GL immediate mode, using that list's texture. Add and
 * Delete place models into the lists and take them out again through the index stored in AddNo.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ワープエフェクト
/// </summary>
class WarpEffect : MonoBehaviour {
    //ワープしたシーン
    [SerializeField]
    private Texture[] m_warpTexture;
    //マテリアル
    [SerializeField]
    private Material m_material;

    //メインカメラ
    private GameObject m_mainCamera;

    //板モデル
    private List<BillboardModel>[] m_billboardList;
    void Awake() {

        // The main camera is looked up by object name once, here in Awake.
        m_mainCamera = GameObject.Find("Main Camera");
        // List index equals texture index, so list n is always drawn with m_warpTexture[n].
        m_billboardList = new List<BillboardModel>[m_warpTexture.Length];
        for (int cnt = 0; cnt < m_billboardList.Length; cnt++) {
            m_billboardList[cnt] = new List<BillboardModel>();
        }
        // Set only here; Update and OnRenderObject do nothing until Awake has run.
        m_bInitialized = true;
    }
    void OnDestroy() {
    }
    void Update() {
        if (!m_bInitialized) {
            return;
        }
        //カメラをメインカメラに合わせる
        GetComponent<Camera>().transform.position = m_mainCamera.transform.position;
        GetComponent<Camera>().transform.rotation = m_mainCamera.transform.rotation;
        GetComponent<Camera>().fieldOfView = m_mainCamera.GetComponent<Camera>().fieldOfView;
    }
    /// <summary>
    /// ビルボード追加
    /// </summary>
    public void Add(int texNo, BillboardModel model) {
        // An out-of-range texNo is ignored, and AddNo is then left unchanged.
        if (texNo >= 0 && texNo < m_billboardList.Length) {
            model.AddNo = texNo;
            m_billboardList[texNo].Add(model);
        }
    }
    /// <summary>
    /// ビルボード削除
    /// </summary>
    public void Delete(BillboardModel model) {
        // Removal relies on the AddNo that Add recorded on the model.
        if (model.AddNo >= 0 && model.AddNo < m_billboardList.Length)
        {
            m_billboardList[model.AddNo].Remove(model);
        }
    }
    /// <summary>
    /// ワープしたシーン用エフェクト生成
    /// Instantiateを使用しています。定時以外の場面で呼ばないで下さい
    /// </summary>
    public void CreateEffect(GameObject prefab, Vector3 pos, Quaternion rot) {
        GameObject eff = GameObject.Instantiate(prefab, pos, rot) as GameObject;
        eff.layer = 10;
        eff.AddComponent<EffectAutoDestructor>();
    }
    /// <summary>
    /// カメラ描画イベント
    /// </summary>
    void OnRenderObject() {
        if (!m_bInitialized) {
            return;
        }
        if (Camera.current == null) {
            return;
        }
        // Cameras whose culling mask excludes this object's layer draw nothing.
        if ((Camera.current.cullingMask & (1 << this.gameObject.layer)) == 0) {
            return;
        }

        //ビルボード用の行列
        m_mtxBillboard = Camera.current.cameraToWorldMatrix;
         // Zeroing column 3 removes the translation, so transforming the unit X and Y axes yields
         // the camera's right and up directions in world space.
         m_mtxBillboard.SetColumn(3, Vector4.zero);
        Vector3 camRight = m_mtxBillboard.MultiplyPoint3x4(new Vector3(1f, 0f, 0f));
        Vector3 camUp = m_mtxBillboard.MultiplyPoint3x4(new Vector3(0f, 1f, 0f));
        //ビルボード
        Vector3 vtx;
        for (int watchTexNo = 0; watchTexNo < m_billboardList.Length; watchTexNo++) {
            if (m_billboardList[watchTexNo].Count == 0)
            {
                continue;
            }

            // One SetPass and one GL triangle batch are used per non-empty texture list.
            m_material.SetTexture("_MainTex", m_warpTexture[watchTexNo]);
            m_material.SetPass(0);
            GL.PushMatrix();
            GL.Begin(GL.TRIANGLES);

            for (int cnt1 = 0; cnt1 < m_billboardList[watchTexNo].Count; cnt1++) {
                BillboardModel model = m_billboardList[watchTexNo][cnt1];
                Vector3 pos = model.Position;
                // These are half extents, so each quad is centred on the model's Position and
                // measures Size.x by Size.y.
                Vector3 X = model.Size.x * camRight * 0.5f;
                Vector3 Y = model.Size.y * camUp * 0.5f;
                Vector2 uv0 = model.UV0;
                Vector2 uv1 = model.UV1;

                // The quad is two triangles: (+X+Y, +X−Y, −X+Y) and (−X+Y, +X−Y, −X−Y). The −X
                // side takes uv0.x and the +X side uv1.x; the +Y side takes uv0.y and the −Y side
                // uv1.y.
                vtx = pos + X + Y;
                GL.TexCoord3(uv1.x, uv0.y, 0.0f);
                GL.Vertex3(vtx.x, vtx.y, vtx.z);
                vtx = pos + X - Y;
                GL.TexCoord3(uv1.x, uv1.y, 0.0f);
                GL.Vertex3(vtx.x, vtx.y, vtx.z);
                vtx = pos - X + Y;
                GL.TexCoord3(uv0.x, uv0.y, 0.0f);
                GL.Vertex3(vtx.x, vtx.y, vtx.z);
                vtx = pos - X + Y;
                GL.TexCoord3(uv0.x, uv0.y, 0.0f);
                GL.Vertex3(vtx.x, vtx.y, vtx.z);
                vtx = pos + X - Y;
                GL.TexCoord3(uv1.x, uv1.y, 0.0f);
                GL.Vertex3(vtx.x, vtx.y, vtx.z);
                vtx = pos - X - Y;
                GL.TexCoord3(uv0.x, uv1.y, 0.0f);
                GL.Vertex3(vtx.x, vtx.y, vtx.z);
            }
            GL.End();
            GL.PopMatrix();
        }
    }
    private bool m_bInitialized;
    //ビルボード用行列
    private Matrix4x4 m_mtxBillboard;
}
