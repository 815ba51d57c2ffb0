/*
 * Wraps one AbsoluteView2 tree as a layout that can be loaded from XML, driven each frame, nested
 * inside other layouts and styled through its root. A successful CreateLayout or CreateAnimeLayout
 * fills the root and runs one zero-time Update with the base matrix and white color. It then
 * leaves the root hidden with touch checks off, so callers must use SetDisplay and SetTouchCheck
 * to show it and take input. Update and the draw calls act only while IsStandalone holds, so a
 * displayed layout attached under another view is skipped here. Every member except the finalizer
 * and Destroy reads m_Root, so Destroy must be the last call.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout2
{
    /// <summary>
    /// The root view that every other member forwards to; it is also the node attached to or
    /// detached from another layout's view tree.
    /// </summary>
    AbsoluteView2 m_Root = new AbsoluteView2(true, ViewTemplateItem.ViewType.ABSOLUTEVIEW);
    /// <summary>
    /// Transform passed by reference to each root Update; CopyTo assigns it to the target layout.
    /// </summary>
    Matrix23 m_BaseMtx = new Matrix23(0.0f);
    /// <summary>
    /// Static, so every Layout2 passes the same Color variable by reference as the root's parent
    /// color.
    /// </summary>
    static Color s_Color_white = Color.white;

    public bool Enable { get { return m_Root.IsDisp(); } }
    /// <summary>
    /// False only when the root is displayed and has a parent; a hidden root with a parent, or any
    /// root without one, counts as standalone. Example: after AddLayout and SetDisplay(true), a
    /// child layout returns false, so its own Update and Draw calls do nothing.
    /// </summary>
    public bool IsStandalone
    {
        get
        {
            if (Enable && m_Root.Parent != null)
            {
                return false;
            }
            return true;
        }
    }

    public AbsoluteView2 Root { get { return m_Root; } }

    public bool IsPlayAnime { get { return Root.IsPlayAnime; } }

    public bool TouchCheckEnable
    {
        get { return this.Root.TouchEnable; }
    }

    /// <summary>
    /// Only drops the reference; the view tree is released by Destroy.
    /// </summary>
    ~Layout2()
    {
        if (m_Root != null)
        {
            m_Root = null;
        }
    }

    /// <summary>
    /// Destroys the root tree and nulls it, so a second call does nothing.
    /// </summary>
    public void Destroy()
    {
        if (m_Root != null)
        {
            m_Root.Destroy();
            m_Root = null;
        }
    }

    /// <summary>
    /// Copies the root view data into the target's existing root and gives the target this layout's
    /// base matrix; how much of the tree is copied depends on AbsoluteView2.CopyTo.
    /// </summary>
    public void CopyTo(Layout2 layout)
    {
        m_Root.CopyTo(layout.m_Root);

        layout.m_BaseMtx = m_BaseMtx;
    }

    /// <summary>
    /// Builds a new layout with its own fresh root and fills it through CopyTo.
    /// </summary>
    public Layout2 DeepClone()
    {
        Layout2 layout = new Layout2();
        this.CopyTo(layout);
        return layout;
    }

    /// <summary>
    /// The flags go unchanged to the root Update, together with the base matrix and the shared
    /// white color.
    /// </summary>
    public void Update(float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
    {
        if (IsStandalone)
        {
            Root.Update(ref m_BaseMtx, ref s_Color_white, dt, procDisenable, touchDisenable, sleepflg);
        }
    }

    public void Draw(bool disenable = false)
    {
        if (IsStandalone)
        {
            Root.Draw(disenable);
        }
    }

    public void GUIDraw(bool disenable = false)
    {
        if (IsStandalone)
        {
            Root.GUIDraw(disenable);
        }
    }

    public void GUITextDraw(bool disenable = false)
    {
        if (IsStandalone)
        {
            Root.GUITextDraw(disenable);
        }
    }

    public void OnGUI()
    {
        if (IsStandalone)
        {
            Root.OnGUI();
        }
    }

    /// <summary>
    /// Loads the layout described by a resource entry into the root. The static XmlReader font and
    /// shadow font prefabs are set before ReadXml, with their init layer at this draw layer's
    /// depth, so the read uses this layer. Returns false when ReadXml fails, and the draw layer,
    /// display and touch changes are then skipped.
    /// </summary>
    public bool CreateLayout(
        nsComDisp2DScreen.UnitLayoutResource path_info,
        Render2DManager.eLayer drawLayer = Render2DManager.eLayer.BOTTOM)
    {
        XmlReader.FontPrefab = SystemManager.Instance.FontPrefab;
        XmlReader.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(drawLayer));
        XmlReader.ShadowFontPrefab = SystemManager.Instance.ShadowFontPrefab;
        XmlReader.ShadowFontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(drawLayer));

        if (XmlReader.ReadXml(path_info, m_Root, false))
        {
            this.Root.SetDrawLayer(drawLayer);
            // One zero-time update applies the base matrix and color to the freshly read tree
            // before it is hidden.
            this.Root.Update(ref m_BaseMtx, ref s_Color_white, 0.0f);
            this.Root.SetTouchCheck(false);
            this.Root.SetDisp(false);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Same steps as the resource overload, reading by file name instead.
    /// </summary>
    public bool CreateLayout(
        string fileName,
        Render2DManager.eLayer drawLayer = Render2DManager.eLayer.BOTTOM)
    {
        XmlReader.FontPrefab = SystemManager.Instance.FontPrefab;
        XmlReader.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(drawLayer));
        XmlReader.ShadowFontPrefab = SystemManager.Instance.ShadowFontPrefab;
        XmlReader.ShadowFontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(drawLayer));

        if (XmlReader.ReadXml(fileName, m_Root, false))
        {
            this.Root.SetDrawLayer(drawLayer);
            this.Root.Update(ref m_BaseMtx, ref s_Color_white, 0.0f);
            this.Root.SetTouchCheck(false);
            this.Root.SetDisp(false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads with ReadXml's last argument true and, unlike CreateLayout, sets no font prefabs or
    /// draw layer; it still hides the root and turns touch checks off.
    /// </summary>
    public bool CreateAnimeLayout(string fileName)
    {
        if (XmlReader.ReadXml(fileName, m_Root, true))
        {
            this.Root.Update(ref m_BaseMtx, ref s_Color_white, 0.0f);
            this.Root.SetTouchCheck(false);
            this.Root.SetDisp(false);
            return true;
        }

        return false;
    }

    public void SetTextureManager(TexUVList a_texuvlist)
    {
        Root.SetTexture(a_texuvlist);
    }

    public void SetDrawMode(ViewBase2.eDrawMode mode)
    {
        Root.SetDrawMode(mode);
    }

    public void SetDrawLayer(Render2DManager.eLayer layer)
    {
        Root.SetDrawLayer(layer);
    }

    public void SetDisplay(bool enable)
    {
        Root.SetDisp(enable);
    }

    public bool IsDisplay()
    {
        return Root.IsDisp();
    }

    /// <summary>
    /// baseFg chooses the root's base coordinates; otherwise the offset coordinates are set.
    /// SetScale and SetColor follow the same split.
    /// </summary>
    public void SetPosition(float x, float y, bool baseFg = false)
    {
        if (baseFg)
        {
            Root.BaseX = x;
            Root.BaseY = y;
        }
        else
        {
            Root.OffsetPosX = x;
            Root.OffsetPosY = y;
        }
    }

    public void SetScale(float x, float y, bool baseFg = false)
    {
        if (baseFg)
        {
            Root.BaseScaleX = x;
            Root.BaseScaleY = y;
        }
        else
        {
            Root.OffsetScale = new Vector2(x, y);
        }
    }

    public void SetColor(Color col, bool baseFg = false)
    {
        if (baseFg)
        {
            Root.BaseCol = col;
        }
        else
        {
            Root.OffsetColor = col;
        }
    }

    public void SetTouchCheck(bool enable)
    {
        Root.SetTouchCheck(enable);
    }

    /// <summary>
    /// A null root means searching from this layout's own root; ids is the path handed to
    /// FindViewFromId, and log is passed through unchanged.
    /// </summary>
    public ViewBase2 GetViewBase(AbsoluteView2 root, string[] ids, bool log = true)
    {
        if (root == null)
        {
            root = this.Root;
        }
        return root.FindViewFromId(ids, log);
    }

    /// <summary>
    /// With null ids, layout.Root is added under this root; otherwise it goes under the view found
    /// by ids, but only if that view is an AbsoluteView2. A failed lookup or another view type adds
    /// nothing.
    /// </summary>
    public void AddLayout(string[] ids, Layout2 layout)
    {
        AbsoluteView2 npView = Root;
        if (ids != null)
        {
            npView = GetViewBase(null, ids, true) as AbsoluteView2;
        }

        if (npView != null)
        {
            npView.AddView(layout.Root, true);
        }
    }

    /// <summary>
    /// Reverses the roles of AddLayout: this layout is added into the given one at ids.
    /// </summary>
    public void AddToLayout(Layout2 layout, string[] ids)
    {
        layout.AddLayout(ids, this);
    }

    /// <summary>
    /// Finds the parent the same way as AddLayout and removes layout.Root from it; nothing happens
    /// when the lookup fails or finds another view type.
    /// </summary>
    public void RemoveLayout(string[] ids, Layout2 layout)
    {
        AbsoluteView2 npView = Root;
        if (ids != null)
        {
            npView = GetViewBase(null, ids, true) as AbsoluteView2;
        }

        if (npView != null)
        {
            npView.RemoveView(layout.Root);
        }
    }

    /// <summary>
    /// Detaches this root from its parent, which must be an AbsoluteView2; afterwards IsStandalone
    /// is true again.
    /// </summary>
    public void RemoveFromParentLayout()
    {
        if (this.Root.Parent != null)
        {
            (this.Root.Parent as AbsoluteView2).RemoveView(Root);
        }
    }

    /// <summary>
    /// Null ids masks the root. Scroll and absolute views get their own SetDrawMask calls; any
    /// other found view only has DrawMaskFg set.
    /// </summary>
    public void SetDrawMask(string[] ids, bool enable)
    {
        if (ids == null)
        {
            Root.SetDrawMask(enable);
        }
        else
        {
            ViewBase2 view = GetViewBase(null, ids, true);

            if (view != null)
            {
                if (view.IsScrollView())
                {
                    (view as ScrollView2).SetDrawMask(enable);
                }
                else if (view.IsAbsoluteView())
                {
                    (view as AbsoluteView2).SetDrawMask(enable);
                }
                else
                {
                    view.DrawMaskFg = enable;
                }
            }
        }
    }

    public void SetAnimeInterpolationType(ViewAnimation.InterpolationType type)
    {
        Root.SetAnimeInterpolationType(type);
    }

    /// <summary>
    /// The condition reduces to force or no animation playing, so without force a running animation
    /// is not interrupted. Anime data is reset before the target layout's root and time are set.
    /// </summary>
    public void SetAnimeLayout(Layout2 layout, float time, bool force)
    {
        if (force || (!force && !Root.IsPlayAnime))
        {
            Root.InitAnimeData();
            this.Root.SetAnimeView(layout.Root, time);
        }
    }

    public void SetTouchDelegate(ViewBase2.SendTouchDelegate cb)
    {
        Root.SetTouchDelegate(cb);
    }

    public void ReplaceText(TextReplace rep)
    {
        Root.ReplaceText(rep);
    }
}
