/*
 * Camera-side control of post effects. The warp ratio is pushed into the material's "_WarpRatio"
 * float, and a warp effect object is created from a prefab when enabled. Depth-of-field settings
 * are forwarded to a DepthOfField34 component found on the same object during Awake. OnRenderImage
 * only copies the source image to the destination. CalcColorMatrix builds a colour scale, offset
 * and grayscale matrix from 0–255 values.
 */
using UnityEngine;
[RequireComponent(typeof(Camera))]
public class PostEffectManager : MonoBehaviour {
    //shaderマテリアル
    [SerializeField]
    private Material m_material;

    //ワープ率
    private float m_warpRatio;
    /// <summary>
    /// Colour values are kept on a 0–255 scale; the colorScale property converts them to and from
    /// 0–1.
    /// </summary>
    [SerializeField]
    private Vector4 m_colorScale = new Vector4(255,255,255,255);
    [SerializeField]
    private Vector4 m_colorOffset = new Vector4(0, 0, 0, 0);
    [SerializeField]
    private float m_grayScale = 255f;
    /// <summary>
    /// 色成分
    /// </summary>
    public Color colorScale {
        // For example, a stored 255 reads as 1 and a stored 128 reads as about 0.502.
        get {
            Color col;
            col.r = m_colorScale.x / 255f;
            col.g = m_colorScale.y / 255f;
            col.b = m_colorScale.z / 255f;
            col.a = m_colorScale.w / 255f;
            return col;
        }
        set
        {
            Vector4 col;
            col.x = value.r * 255f;
            col.y = value.g * 255f;
            col.z = value.b * 255f;
            col.w = value.a * 255f;
            m_colorScale = col;
        }
    }
    /// <summary>
    /// 削除
    /// </summary>
    public void Delete()
    {
        // Both the live instance and the prefab reference are destroyed and set to null.
        Destroy(m_warpEffect);
        Destroy(m_warpEffectPrefab);
        m_warpEffect = null;
        m_warpEffectPrefab = null;
    }

    /// <summary>
    /// ワープ率
    /// </summary>
    public float WarpRatio {
        get {
            return m_warpRatio;
        }
        set {
            m_warpRatio = value;
            // The material is updated immediately, even while the warp effect is disabled.
            m_material.SetFloat("_WarpRatio", m_warpRatio);
        }
    }
    private GameObject m_warpEffect;
    [SerializeField]
    private GameObject m_warpEffectPrefab;
    public bool GetWarpEffectEnable() {
        return m_warpEffect != null ? true : false;
    }

    public void SetWarpEffectEnable(bool enable)
    {
        if (enable)
        {
            // Repeated enables reuse the existing instance; the stored ratio is re-sent because
            // disabling wrote 0 to the material.
            if(m_warpEffect == null) m_warpEffect = Instantiate(m_warpEffectPrefab);
            m_material.SetFloat("_WarpRatio", m_warpRatio);
        }
        else
        {
            // The shader sees 0 while m_warpRatio keeps its value for the next enable.
            m_material.SetFloat("_WarpRatio", 0f);
            if (m_warpEffect)
            {
                Destroy(m_warpEffect);
                m_warpEffect = null;
            }
        }
    }


    //被写界深度
    private DepthOfField34 m_dofScript;

    /// <summary>
    /// 被写界深度有効化
    /// </summary>
    public bool DofEnable {
        get {
            // Without a DepthOfField34 component, the getters return false or 0 and the setters do
            // nothing.
            if (m_dofScript != null) {
                return m_dofScript.enabled;
            }
            return false;
        }
        set {
            if (m_dofScript) {
                m_dofScript.enabled = value;
            }
        }
    }

    /// <summary>
    /// 被写界深度ピント合っている距離
    /// </summary>
    public float DofFocus {
        get {
            return m_dofScript != null ? m_dofScript.focalPoint : 0f;
        }
        set {
            if (m_dofScript) {
                // The focus is clamped to just past the near plane: with nearClipPlane 0.3, a
                // value of 0.1 becomes 0.31.
                m_dofScript.focalPoint = value >= GetComponent<Camera>().nearClipPlane + 0.01f ? value : GetComponent<Camera>().nearClipPlane + 0.01f;
            }
        }
    }
    /// <summary>
    /// 被写界深度ピント合っている距離と合っていない境目の細かさ 0~1
    /// </summary>
    public float DofSmoothness {
        get {
            return m_dofScript != null ? m_dofScript.smoothness : 0f;
        }
        set {
            if (m_dofScript) {
                m_dofScript.smoothness = value;
            }
        }
    }


    //初期化済み監視
    private bool m_bInitialized;
    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake() {
        // Without a material, Awake returns early: the camera depth mode is not set, m_dofScript
        // stays null and IsInitialized stays false.
        if (m_material == null) {
            return;
        }
        GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        m_dofScript = GetComponent<Camera>().gameObject.GetComponent<DepthOfField34>();
        m_bInitialized = true;
    }

    /// <summary>
    /// 初期化済み
    /// </summary>
    public bool IsInitialized {
        get { return m_bInitialized; }
    }

    /// <summary>
    /// スクリーンイメージ
    /// </summary>
    void OnRenderImage(RenderTexture src, RenderTexture dest) {
        Graphics.Blit(src, dest);
    }

    /// <summary>
    /// カラー調整行列
    /// </summary>
    Matrix4x4 CalcColorMatrix(Vector4 scale, Vector4 offset, float gray) {
        // Inputs are on a 0–255 scale and are converted to 0–1 here.
        Vector4 scaleF = new Vector4(scale.x / 255f, scale.y / 255f, scale.z / 255f, scale.w / 255f);
        Vector4 offsetF = new Vector4(offset.x / 255f, offset.y / 255f, offset.z / 255f, offset.w / 255f);
        float grayF = gray / 255f;

        Matrix4x4 matMove = new Matrix4x4();
        matMove.m00 = scaleF.x;
        matMove.m01 = 0f;
        matMove.m02 = 0f;
        matMove.m03 = offsetF.x;

        matMove.m10 = 0f;
        matMove.m11 = scaleF.y;
        matMove.m12 = 0f;
        matMove.m13 = offsetF.y;

        matMove.m20 = 0f;
        matMove.m21 = 0f;
        matMove.m22 = scaleF.z;
        matMove.m23 = offsetF.z;

        matMove.m30 = 0f;
        matMove.m31 = 0f;
        matMove.m32 = 0f;
        matMove.m33 = 1f;

        Matrix4x4 matGray = new Matrix4x4();
        // With grayF 1 (gray 255) this matrix is the identity and keeps colour. With grayF 0,
        // every row becomes 0.3/0.6/0.1, so each channel receives the same weighted sum, giving
        // full grayscale.
        matGray.m00 = (1f - grayF) * 0.3f + grayF;
        matGray.m01 = (1f - grayF) * 0.6f;
        matGray.m02 = (1f - grayF) * 0.1f;
        matGray.m03 = 0f;

        matGray.m10 = (1f - grayF) * 0.3f;
        matGray.m11 = (1f - grayF) * 0.6f + grayF;
        matGray.m12 = (1f - grayF) * 0.1f;
        matGray.m13 = 0f;

        matGray.m20 = (1f - grayF) * 0.3f;
        matGray.m21 = (1f - grayF) * 0.6f;
        matGray.m22 = (1f - grayF) * 0.1f + grayF;
        matGray.m23 = 0f;

        matGray.m30 = 0f;
        matGray.m31 = 0f;
        matGray.m32 = 0f;
        matGray.m33 = 1f;

        // For a column colour vector, matMove * matGray applies the grayscale mix first, then the
        // per-channel scale and the offset held in the fourth column.
        matMove = matMove * matGray;

        return matMove;
    }
}
