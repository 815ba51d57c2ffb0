/*
 * Holds one view's position, rotation, size, scale and color, with scale starting at 1 and color
 * opaque white. The component properties write straight into the backing Vector2 fields, because a
 * component of a Vector2 returned by a property cannot be assigned.
 */
using UnityEngine;

public class ViewTransformData
{
    public Vector2 m_Pos = new Vector2();
    float m_Rot = 0.0f;
    Vector2 m_Size = new Vector2();
    public Vector2 m_Scale = new Vector2(1.0f, 1.0f);
    Color m_Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    
    public Vector2 Pos
    {
        get { return m_Pos; }
        set { m_Pos = value; }
    }
    public Vector2 Size
    {
        get { return m_Size; }
        set { m_Size = value; }
    }
    public Vector2 Scale
    {
        get { return m_Scale; }
        set { m_Scale = value; }
    }
    
    public float X
    {
        set { m_Pos.x = value; }
        get { return m_Pos.x; }
    }
    public float Y
    {
        set { m_Pos.y = value; }
        get { return m_Pos.y; }
    }
    public float Width
    {
        set { m_Size.x = value; }
        get { return m_Size.x; }
    }
    public float Height
    {
        set { m_Size.y = value; }
        get { return m_Size.y; }
    }
    public float ScaleX
    {
        set { m_Scale.x = value; }
        get { return m_Scale.x; }
    }
    public float ScaleY
    {
        set { m_Scale.y = value; }
        get { return m_Scale.y; }
    }
    public float Rot
    {
        set { m_Rot = value; }
        get { return m_Rot; }
    }
    public Color Col
    {
        set { m_Color = value; }
        get { return m_Color; }
    }

    /// <summary>
    /// Overwrites the target value by value; since Vector2 and Color are value types, the two
    /// objects share nothing afterwards.
    /// </summary>
    public void CopyTo(ViewTransformData data)
    {
        data.X = this.X;
        data.Y = this.Y;
        data.Width = this.Width;
        data.Height = this.Height;
        data.ScaleX = this.ScaleX;
        data.ScaleY = this.ScaleY;
        data.Rot = this.Rot;
        data.Col = this.Col;
    }
}
