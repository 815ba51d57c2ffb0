/*
 * Wraps a SpriteAnime as a node of the ViewBase tree. Update pushes the view's translation, scale
 * and color into the anime, Draw submits it to a render layer and group, and the playback methods
 * forward to it. DeepClone lets several views share one anime and counts them in a one-element
 * array. Only the last Destroy removes the anime from the layer's FlashManager and deletes it.
 */
using System;
using System.Collections.Generic;


//--------------------------------------------------------------
/// <summary>
/// SWF画像を画面に表示する
/// </summary>
//--------------------------------------------------------------
public class SwfView : ViewBase
{
    //-------------------------------------------------------
        // Field
        //-------------------------------------------------------
        private SpriteAnime m_SpriteAnime;
        private Render2D.SpriteGroupType m_DrawGroup;
        private string m_SwfId = string.Empty;      // SWFID
        /// <summary>
        /// Draw submits the anime to this layer, and Destroy fetches this layer's FlashManager to
        /// remove the anime.
        /// </summary>
        private Render2DManager.eLayer m_DrawLayer = Render2DManager.eLayer.BOTTOM;
        /// <summary>
        /// When false, IsHit always returns false, but LayoutHitCheck itself ignores this flag.
        /// </summary>
        private bool m_IsTouchCheck = true; //タッチ判定フラグ
        /// <summary>
        /// This is an array rather than an int so that clones made by DeepClone hold the same
        /// object and see each other's increments and decrements.
        /// </summary>
        private int[] m_SpriteAnimeUsers = { 1 };   // views sharing m_SpriteAnime; the last one destroyed deletes it


    //-------------------------------------------------------
        // Property
        //-------------------------------------------------------
        public string SwfId
        {
            get { return this.m_SwfId; }
            set { this.m_SwfId = value; }
        }
        public SpriteAnime SpAnime { get { return this.m_SpriteAnime; } set { this.m_SpriteAnime = value; } }
        public Render2DManager.eLayer DrawLayer { get { return this.m_DrawLayer; } set { this.m_DrawLayer = value; } }
        public Render2D.SpriteGroupType DrawGroup { get { return this.m_DrawGroup; } set { this.m_DrawGroup = value; } }
        public bool IsTouchCheck { get { return this.m_IsTouchCheck; } set { this.m_IsTouchCheck = value; } }

        /// <summary>
        /// These four forward to SpAnime and throw NullReferenceException once SpAnime is null, for
        /// example after Clear or Destroy.
        /// </summary>
        public ushort FrameNum { get { return SpAnime.FrameNum; } set { SpAnime.FrameNum = value; } }
        public ushort CurrentFrame { get { return SpAnime.CurrentFrame; } set { SpAnime.CurrentFrame = value; } }
        public ushort BeginFrame { get { return SpAnime.BeginFrame; } set { SpAnime.BeginFrame = value; } }
        public ushort EndFrame { get { return SpAnime.EndFrame; } set { SpAnime.EndFrame = value; } }

    //-------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------
        public SwfView()
        {
            // Each new view starts with its own anime and a user count of one.
            m_SpriteAnime = new SpriteAnime();//アニメ用ポインタのメモリ確保
        }

    //-------------------------------------------------------
        // メンバー関数
        //-------------------------------------------------------
        public override void Clear()
        {
            SpAnime = null;
        }

        public void SetSpriteAnimFormSwfId(SpriteAnimeManager SAmanager)
        {
            // The id is upper-cased before the lookup. If the manager returns null, the current
            // anime is kept, and a null SwfId would throw here.
            SpriteAnime sa = SAmanager.GetAnimeData(SwfId.ToUpper());
            if (sa != null)
            { // スプライトセット
                SpAnime = sa;
            }
        }

        public override void Update(ref Matrix23 a_ref_parentMat, ref UnityEngine.Color a_ref_parentCol)
        {
            // Returning before base.Update leaves a disabled view's matrix and color as they were
            // at its last enabled update.
            if (enabled == false)
                return;

            base.Update(ref a_ref_parentMat, ref a_ref_parentCol);

            if (SpAnime != null)
            {
                SpAnime.UseAnimeMatrix = true;
                SpAnime.ReplacedToDotTRSC = false;
                // Only the translation and the diagonal scale terms of the matrix are passed on,
                // so any rotation or skew in it does not reach the anime.
                SpAnime.Translate(m_CurrentMtx._02, m_CurrentMtx._12);//アニメーションの座標を指定の場所に
                SpAnime.Scale(m_CurrentMtx._00, m_CurrentMtx._11);//アニメーションを指定の倍率に
                SpAnime.SetColor(m_CurrentColor);
                SpAnime.Update();
            }
        }

        public bool IsHit(float x, float y)
        {
            if (!enabled || !IsTouchCheck)
                return false;

            return this.LayoutHitCheck(x, y);
        }

        override public bool LayoutHitCheck(float x, float y)
        {
            bool hit = false;

            // The box runs from the translation to translation plus size times scale, with
            // inclusive edges. With translation (10, 20), scale (2, 0.5), Width 50 and Height 40,
            // the box spans x 10 to 110 and y 20 to 40, so (60, 30) hits. A negative scale puts
            // the end below the start, and then no point hits.
            float sx = m_CurrentMtx._02;
            float sy = m_CurrentMtx._12;

            float ex = sx + this.Width * m_CurrentMtx._00;
            float ey = sy + this.Height * m_CurrentMtx._11;

            if ((sx <= x) && (x <= ex) && (sy <= y) && (y <= ey))
            {
                hit = true;
            }
            return hit;
        }

        public override void Destroy()
        {
            if (SpAnime != null)
            {
                // With an original and two DeepClone copies the count is 3. Whichever view is
                // destroyed third drops it to 0 and alone removes and deletes the anime, while the
                // others only drop their reference.
                if (--m_SpriteAnimeUsers[0] == 0)
                {
                    FlashManager f = Render2DManager.Instance.GetFlash(m_DrawLayer);
                    f.RemoveAnime(SpAnime);
                    SpAnime.Delete();
                }
                SpAnime = null;
            }

            base.Destroy();
        }

        public override void Draw()
        {
            if (enabled == false || DrawMode != EDrawMode.d3)
                return;

            if (SpAnime != null)
            {
                ViewBase p = Parent;
                while (p != null)
                {
                    // The off-screen test sits inside the ancestor walk, so it is made only when
                    // the view has a parent. Any disabled ancestor also stops the draw.
                    if (p.enabled == false || IsOutScreen)
                        return;

                    p = p.Parent;
                }
                SpAnime.AddSprite(m_DrawLayer, m_DrawGroup);
            }
        }

        public void PlayOnceByFrame(ushort hBeginFrame, ushort hEndFrame)
        {
            SpAnime.PlayOnceByFrame(hBeginFrame, hEndFrame);
        }

        public void PlayOnceByLabel(short hStartLabel, short hEndLabel)
        {
            SpAnime.PlayOnceByLabel(hStartLabel, hEndLabel);
        }

        public void PlayLoopByFrame(ushort hBeginFrame, ushort hEndFrame)
        {
            SpAnime.PlayLoopByFrame(hBeginFrame, hEndFrame);
        }

        public void PlayLoopByLabel(short hStartLabel, short hEndLabel)
        {
            SpAnime.PlayLoopByLabel(hStartLabel, hEndLabel);
        }

        public void PlayNormalOnce()
        {
            SpAnime.PlayNormalOnce();
        }

        public void PlayNormalLoop()
        {
            SpAnime.PlayNormalLoop();
        }

        public void PlayPerFrameFromLabel(short hSLabel, short hELabel, float hPer)
        {
            SpAnime.PlayPerFrameFromLabel(hSLabel, hELabel, hPer);
        }


        public ushort GetFrameFromLabel(short hLabel)
        {
            return SpAnime.GetFrameFromLabel(hLabel);
        }

        public void Play()
        {
            SpAnime.Play(false);
        }

        public void Stop()
        {
            SpAnime.Stop();
        }

        public bool IsPlaying()
        {
            return SpAnime.IsPlaying();
        }

        public bool IsEnd()
        {
            return SpAnime.IsEnd();
        }

        public ushort GetBeginToEndFrameNum()
        {
            return SpAnime.GetBeginToEndFrameNum();
        }

        /// <summary>
        /// The SpriteAnime is shared by reference, not copied. DrawGroup and IsTouchCheck keep the
        /// target's own values.
        /// </summary>
        public override void CopyTo(ViewBase view)
        {
            base.CopyTo(view);

            // The cast throws InvalidCastException if view is not a SwfView. The user count array
            // is not copied here, so only DeepClone joins the target to the shared count.
            SwfView sv = (SwfView)view;
            sv.SwfId = m_SwfId;
            sv.SpAnime = m_SpriteAnime;
            sv.DrawLayer = m_DrawLayer;
        }

        public override ViewBase DeepClone()
        {
            // The SpriteAnime allocated by the constructor is replaced in CopyTo by the source's
            // shared instance, which the last of the sharing views to be destroyed deletes.
            SwfView paste = new SwfView();
            CopyTo(paste);
            // Joining the source's array and incrementing it makes the clone one more user that
            // must be destroyed before the anime is deleted.
            paste.m_SpriteAnimeUsers = m_SpriteAnimeUsers;
            m_SpriteAnimeUsers[0]++;
            return paste;
        }
}
