/*
 * Shows a sprite animation as a view. Each Update copies the view's drawn position, scale and
 * colour into the held SpriteAnime and advances it, and Draw submits it when enabled, on screen
 * and in sprite mode. DeepClone shares one SpriteAnime among clones and counts them in a shared
 * one-element array. Destroy removes the animation from the layer's FlashManager and deletes it
 * only when that count reaches zero. The playback methods forward directly to the sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwfView2 : ViewBase2
{
    SpriteAnime m_SpriteAnime = new SpriteAnime();
    string m_SwfId = string.Empty;
    int[] m_SpriteAnimeUsers = { 1 };   // views sharing m_SpriteAnime; the last one destroyed deletes it

    public SwfView2()
        : base(ViewTemplateItem.ViewType.SWFVIEW)
    {
    }

    public string SwfId
    {
        get { return m_SwfId; }
        set { m_SwfId = value; }
    }
    public SpriteAnime Sprite
    {
        get { return m_SpriteAnime; }
        set { m_SpriteAnime = value; }
    }

    public override void Destroy()
    {
        if (null != m_SpriteAnime)
        {
            // The counter array is shared by reference with every clone made through DeepClone, so
            // each Destroy decrements the same cell. The FlashManager is looked up by this view's
            // current draw layer.
            if (--m_SpriteAnimeUsers[0] == 0)
            {
                FlashManager flash = Render2DManager.Instance.GetFlash(DrawLayer);
                flash.RemoveAnime(m_SpriteAnime);
                m_SpriteAnime.Delete();
            }
            m_SpriteAnime = null;
        }
        base.Destroy();
    }
    public override void Clear()
    {
        if (null != m_SpriteAnime)
        {
            // Frees the texture but keeps the SpriteAnime object, so a cleared view still takes
            // part in the count on Destroy.
            m_SpriteAnime.ReleaseTexture();
        }
        base.Clear();
    }
    public override bool CopyTo(ViewBase2 view)
    {
        SwfView2 fromview = view as SwfView2;
        // Base state is copied even when the target is not a SwfView2, though the call then
        // returns false.
        base.CopyTo(view);
        // Only the sprite reference is shared here; the user count is not touched, so a plain
        // CopyTo target does not join the count that DeepClone maintains.
        if (null != fromview)
        {
            // The SpriteAnime reference is shared, not copied.
            fromview.m_SpriteAnime = m_SpriteAnime;
            return true;
        }
        return false;
    }
    public override ViewBase2 DeepClone()
    {
        SwfView2 new_view = new SwfView2();
        CopyTo(new_view);
        // The clone joins the source's counter array and raises it. With one source and one clone
        // the count is 2, so the sprite survives the first Destroy.
        new_view.m_SpriteAnimeUsers = m_SpriteAnimeUsers;
        m_SpriteAnimeUsers[0]++;
        return new_view;
    }
    public override void Update(ref Matrix23 a_ref_parentMtx, ref Color a_ref_parentCol, float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
    {
        if (false == procDisenable)
        {
            procDisenable = !Enable;
        }
        base.Update(ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg);
        // Transform and colour are pushed into the sprite only after base.Update, and only while
        // processing is on and a sprite is held.
        if (false == procDisenable && null != Sprite)
        {
            Sprite.UseAnimeMatrix = true;
            Sprite.UseAnmColor = true;
            Sprite.ReplacedToDotTRSC = false;
            Sprite.Translate(DrawMtxPosX, DrawMtxPosY);
            Sprite.Scale(DrawMtxScaleX, DrawMtxScaleY);
            Sprite.SetColor(DrawCol);
            Sprite.Update();
        }
    }

    public override void Draw(bool disenable = false)
    {
        if (false == disenable)
        {
            disenable = !Enable;
        }
        // Drawing also requires the view to be on screen and in sprite draw mode, and Sprite must
        // be non-null at this point.
        if (false == disenable && false == IsOutScreen && (int)eDrawMode.SPRITE == DrawMode)
        {
            Sprite.AddSprite(DrawLayer, DrawGroup);
        }
    }
    
    public void SetSpriteAnimFormSwfId(SpriteAnimeManager SAmanager)
    {
        // The ID is matched in upper case, and when no data is found the current sprite is kept.
        // The new sprite replaces the held one without changing the user count.
        SpriteAnime sprite = SAmanager.GetAnimeData(SwfId.ToUpper());
        if (null != sprite)
        {
            Sprite = sprite;
        }
    }

    /// <summary>
    /// This and the playback methods below forward to Sprite and need a sprite to be held, so none
    /// may be called after Destroy.
    /// </summary>
    public void Play()
    {
        Sprite.Play(false);
    }
    public void Stop()
    {
        Sprite.Stop();
    }
    public bool IsPlaying()
    {
        return Sprite.IsPlaying();
    }
    public bool IsEnd()
    {
        return Sprite.IsEnd();
    }
    public ushort GetBeginToEndFrameNum()
    {
        return Sprite.GetBeginToEndFrameNum();
    }
    public void PlayOnceByFrame(ushort hBeginFrame, ushort hEndFrame)
    {
        Sprite.PlayOnceByFrame(hBeginFrame, hEndFrame);
    }
    public void PlayOnceByLabel(short hStartLabel, short hEndLabel)
    {
        Sprite.PlayOnceByLabel(hStartLabel, hEndLabel);
    }
    public void PlayLoopByFrame(ushort hBeginFrame, ushort hEndFrame)
    {
        Sprite.PlayLoopByFrame(hBeginFrame, hEndFrame);
    }
    public void PlayLoopByLabel(short hStartLabel, short hEndLabel)
    {
        Sprite.PlayLoopByLabel(hStartLabel, hEndLabel);
    }
    public void PlayNormalOnce()
    {
        Sprite.PlayNormalOnce();
    }
    public void PlayNormalLoop()
    {
        Sprite.PlayNormalLoop();
    }
    public void PlayPerFrameFromLabel(short hSLabel, short hELabel, float hPer)
    {
        Sprite.PlayPerFrameFromLabel(hSLabel, hELabel, hPer);
    }
    public ushort GetFrameFromLabel(short hLabel)
    {
        return Sprite.GetFrameFromLabel(hLabel);
    }
}
