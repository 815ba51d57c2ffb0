/*
 * Draws a fading ribbon trail behind two points that are local to m_transform. The ribbon is a
 * mesh of paired vertices, one pair per history slot. Every frame, the history moves back by
 * interporate_rate slots and loses some alpha. The newest slots are then filled with positions
 * interpolated between last frame's head and the current points, with the curve bent by last
 * frame's motion. The slot count comes from m_length and the interpolation rate.
 */
using UnityEngine;

public class WeaponTrail : MonoBehaviour {
		
    public Material m_material;
	
	private Mesh m_mesh;
	private Vector3[] m_posArray;
	private Color[] m_colArray;
	private Vector2[] m_uvArray;
	private int[] m_indexArray;
    
    public Transform m_transform;
    private int m_numBuf = 100;

    public Vector3 m_pos0 = new Vector3(0f, 0f, 0f);
    public Vector3 m_pos1 = new Vector3(2f, 0f, 0f);
    public float m_length = 1f;

    public bool enable = true;
    [SerializeField]
    private int interporate_rate = 5;

    private Vector3 m_speed0 = Vector3.zero;
    private Vector3 m_speed1 = Vector3.zero;
    public void Initialize ()
    {
        // The rate is clamped to at least 1, so the shift and fill loops always move or write at
        // least one slot.
        if (interporate_rate < 1)
            interporate_rate = 1;
        if (m_length > 0)
        {
            float length_double = 30f * m_length;
            // With m_length 1 and rate 5, the result is 30 × 5 + 1 = 151 slots, giving 302
            // vertices and 150 segments.
            m_numBuf = ((int)length_double) * interporate_rate + 1;
        }

        m_mesh = new Mesh();
        m_mesh.name = "WeaponTrail(" + m_material.name + ")";
        
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }
        meshFilter.mesh	= m_mesh;
        MeshRenderer renderer = GetComponent<MeshRenderer>();
        if (renderer == null)
        {
            renderer = gameObject.AddComponent<MeshRenderer>();
        }
		renderer.material = m_material;
        
        // Each slot holds two vertices: even indices follow m_pos0 and odd indices follow m_pos1.
        m_posArray = new Vector3[m_numBuf * 2];
        m_colArray = new Color[m_numBuf * 2];
        m_uvArray = new Vector2[m_numBuf * 2];
        m_indexArray = new int[(m_numBuf - 1) * 6];
        
        for( int i = 0; i < m_numBuf; i++ )
        {
            int i2 = i * 2;
            m_posArray[i2 + 0] = Vector3.zero;
            m_colArray[i2 + 0] = Color.black;
            m_uvArray[i2 + 0] = Vector2.zero;
        }
        
        // Each segment joins slot i to slot i+1 with the triangles (i2, i2+1, i2+2) and (i2+2,
        // i2+1, i2+3).
        for( int i = 0; i < m_numBuf - 1; i++ )
        {
            int i6 = i * 6;
            int i2 = i * 2;
            m_indexArray[i6 + 0] = i2 + 0;
            m_indexArray[i6 + 1] = i2 + 1;
            m_indexArray[i6 + 2] = i2 + 2;
            m_indexArray[i6 + 3] = i2 + 2;
            m_indexArray[i6 + 4] = i2 + 1;
            m_indexArray[i6 + 5] = i2 + 3;
        }
    }
    private void SetLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            SetLayer(obj.transform.GetChild(i).gameObject, layer);
        }
    }
    void Awake()
    {
        Initialize();
    }

	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        // Buffers were built in Awake, so only the target transform is required before the mesh
        // updates.
        if (m_transform != null)
        {
            UpdateMesh();
        }
	}
	void UpdateMesh()
	{
		// Copying runs from the tail backwards so sources are read before they are overwritten;
		// with rate 5, slot 150 takes slot 145, down to slot 5 taking slot 0.
		for( int cnt1 = m_numBuf - 1; cnt1 >= interporate_rate; cnt1-- )
		{
			int buf1 = cnt1 * 2;
			int buf2 = buf1 - interporate_rate * 2;
			m_posArray[buf1 + 0] = m_posArray[buf2 + 0];
			m_posArray[buf1 + 1] = m_posArray[buf2 + 1];

            if (m_length > 0)
            {
                m_colArray[buf1 + 0] = m_colArray[buf2 + 0];
                m_colArray[buf1 + 1] = m_colArray[buf2 + 1];
                // Each shift removes 0.033333335/m_length alpha, so with m_length 1 a vertex fades
                // out after about 30 shifts and is then set to Color.clear.
                m_colArray[buf1 + 0].a -= 0.033333335f / m_length;
                m_colArray[buf1 + 1].a -= 0.033333335f / m_length;
                if (m_colArray[buf1 + 0].a <= 0)
                {
                    m_colArray[buf1 + 0] = Color.clear;
                }
                if (m_colArray[buf1 + 1].a <= 0)
                {
                    m_colArray[buf1 + 1] = Color.clear;
                }
            }
            else
            {
                // With a non-positive length, every shifted slot becomes transparent, so only the
                // newest slots are visible.
                m_colArray[buf1 + 0] = Color.clear;
                m_colArray[buf1 + 1] = Color.clear;
            }
			m_uvArray[buf1 + 0] = m_uvArray[buf2 + 0];
			m_uvArray[buf1 + 1] = m_uvArray[buf2 + 1];
		}
    
        // When disabled, new slots get alpha 0, and the existing trail fades out through the
        // shifted history.
        float col_a = enable ? 1f : 0f;
        Vector3 pos0 = new Vector3(0f, 0f, 0f);
        Vector3 pos1 = new Vector3(0f, 0f, 0f);
        pos0 = m_transform.localToWorldMatrix.MultiplyPoint(m_pos0);
        pos1 = m_transform.localToWorldMatrix.MultiplyPoint(m_pos1);
        // After the shift, slot interporate_rate holds what was slot 0, which is the previous
        // frame's head.
        Vector3 couple_pos0 = m_posArray[interporate_rate * 2];
        Vector3 couple_pos1 = m_posArray[interporate_rate * 2 + 1];

        // extrapolate for speed.
        Vector3 extra_pos0 = couple_pos0 + m_speed0;
        Vector3 extra_pos1 = couple_pos1 + m_speed1;

        // interporated position.
        float a = col_a;
        // Slot 0 gets i_rev 1 and lands exactly on the current points. Later slots move back
        // towards the previous head: with rate 5, i_rev runs 1, 0.8, 0.6, 0.4, 0.2. The double
        // Lerp blends the extrapolated path with the straight path.
        for (int i = 0; i < interporate_rate; ++i)
        {
            float i_rev = (float)(interporate_rate - i) / (float)interporate_rate;
            Vector3 interporate_pos0 = Vector3.Lerp(couple_pos0, extra_pos0, i_rev);
            Vector3 interporate_pos1 = Vector3.Lerp(couple_pos1, extra_pos1, i_rev);
            Vector3 pos0_dist = Vector3.Lerp(couple_pos0, pos0, i_rev);
            Vector3 pos1_dist = Vector3.Lerp(couple_pos1, pos1, i_rev);
            m_posArray[i * 2] = Vector3.Lerp(interporate_pos0, pos0_dist, i_rev);
            m_posArray[i * 2 + 1] = Vector3.Lerp(interporate_pos1, pos1_dist, i_rev);
            m_uvArray[i * 2] = new Vector2(0f, 0f);
            m_uvArray[i * 2 + 1] = new Vector2(0f, 1f);
            m_colArray[i * 2] = new Color(1.0f, 1.0f, 1.0f, a);
            m_colArray[i * 2 + 1] = new Color(1.0f, 1.0f, 1.0f, a);

            // Alpha drops by one sub-step per slot, so the sub-steps of one shift together match
            // the fade applied per shift to the history.
            a -= 0.033333335f / m_length / interporate_rate;
        }

        // This frame's head movement is stored for the extrapolation in the next frame.
        m_speed0 = pos0 - couple_pos0;
        m_speed1 = pos1 - couple_pos1;

        // Clearing first keeps the mesh from checking the new triangle indices against stale
        // vertex data.
        m_mesh.Clear();
        m_mesh.vertices = m_posArray;
        m_mesh.uv = m_uvArray;
        m_mesh.colors = m_colArray;
        m_mesh.triangles = m_indexArray;
    }
}
