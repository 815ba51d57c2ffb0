/*
 * Implements a scrollable container: items added through the public add and insert methods go into
 * an inner absolute view, whose base X and Y act as the scroll offset and whose base width and
 * height hold the content size. Two scroll bar views sit beside it as direct children. Each Update
 * advances any eased scroll animation started by the SetTargetScrollPos methods, applies the
 * current speed, pulls content back when it overshoots the visible rect, and then damps the speed.
 * UpdateTouch turns drags and wheel input into that speed, so it shares m_Speed, m_StartPos and
 * m_TargetPos with Update. The SortView methods lay out the items and set the content size that
 * the bounds checks read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollView2 : AbsoluteView2
{
    /// <summary>
    /// スクロールビューID
    /// </summary>
    public const string SCROLL_DRAW_VIEW_ID = "SCROLL DRAW VIEW";
    public const string SCROLL_XBAR_VIEW_ID = "SCROLL XBAR VIEW";
    public const string SCROLL_YBAR_VIEW_ID = "SCROLL YBAR VIEW";

    /// <summary>
    /// スクロールビュー
    /// </summary>
    private AbsoluteView2 m_ScrollDrawView = null;
    /// <summary>
    /// XバースクロールビューView
    /// </summary>
    private ScrollBarView2 m_ScrollBarXView = null;
    /// <summary>
    /// YバースクロールビューView
    /// </summary>
    private ScrollBarView2 m_ScrollBarYView = null;

    /// <summary>
    /// 惰性停止用強制停止値
    /// </summary>
    private float SCROLL_INERTIA_STOP_VAL = 1.0f;
    /// <summary>
    /// 惰性の減少割合
    /// </summary>
    private float SCROLL_INERTIA_DUMPING_RATE = 0.9f;
    /// <summary>
    /// マウスホイール感度
    /// </summary>
    private float MOUSE_WHEEL_VAL = 200.0f;
    /// <summary>
    /// タッチ補正
    /// </summary>
    private float TOUCH_RATE = 0.8f;

    /// <summary>
    /// 現在のスピード
    /// </summary>
    private Vector2 m_Speed = new Vector2();
    /// <summary>
    /// タッチ用カレントポイント
    /// </summary>
    private Vector2 m_StartPos = new Vector2();
    /// <summary>
    /// タッチ用ターゲットポイント
    /// </summary>
    private Vector2 m_TargetPos = new Vector2();

    /// <summary>
    /// アニメーション用ベース位置
    /// </summary>
    private Vector2 m_AnimeBasePos = new Vector2();
    /// <summary>
    /// アニメーション用ターゲット位置
    /// </summary>
    private Vector2 m_AnimeTargetPos = new Vector2();
    /// <summary>
    /// アニメーション用倍率
    /// </summary>
    private float m_AnimeMul = 0;
    /// <summary>
    /// アニメーション用加算値
    /// </summary>
    private float m_AnimeAdd = 0;
    /// <summary>
    /// アニメーション用カウント
    /// </summary>
    public int m_AnimeCount = 0;

    /// <summary>
    /// スクロール位置補正用余白
    /// </summary>
    private RectOffset m_Margin1 = new RectOffset();
    /// <summary>
    /// アイテム用余白
    /// </summary>
    private RectOffset m_Margin2 = new RectOffset();

    /// <summary>
    /// ドラッグ有効フラグ(スクロールボタン操作用)
    /// </summary>
    private bool m_DragEnable = true;
    /// <summary>
    /// マウスホイール有効フラグ(マウスホイール操作用)
    /// </summary>
    private bool m_MouseWheelEnable = true;
    
    /// <summary>
    /// スクロールボタン操作用のスクロールの可動有効フラグ
    /// </summary>
    private bool m_ScrollEnable = true; //ドラッグ有効にしているかどうかで,スクロールバーを動かすかどうか決められる

    /// <summary>
    /// 種類
    /// </summary>
    public enum eScrollType
    {
        /// <summary>
        /// Selects which bar InitScrollBar(type, box, enable) configures; the constructor uses
        /// ScrollBarView2's own enum instead.
        /// </summary>
        BAR_X,
        BAR_Y,
    }

    /// <summary>
    /// base.AddView is called directly because this class overrides AddView to redirect into the
    /// draw view. Calling it this way makes the draw view and both bars direct children of this
    /// view.
    /// </summary>
    public ScrollView2(bool root = false, ViewTemplateItem.ViewType a_viewtype = ViewTemplateItem.ViewType.SCROLLVIEW)
        : base(root, a_viewtype)
    {
        // スクロールビューの生成(中はAbsoluteView)
        m_ScrollDrawView = new AbsoluteView2(false, ViewTemplateItem.ViewType.ABSOLUTEVIEW);
        // The draw view starts at offset 0,0 with zero content size, so Update treats it as fully
        // visible until a SortView call or the ScrollDrawArea setters give it a size.
        m_ScrollDrawView.ID = SCROLL_DRAW_VIEW_ID;
        m_ScrollDrawView.BaseX = 0.0f;
        m_ScrollDrawView.BaseY = 0.0f;
        m_ScrollDrawView.BaseW = 0.0f;
        m_ScrollDrawView.BaseH = 0.0f;
        base.AddView(m_ScrollDrawView);
        
        // Xスクロールバーの生成
        m_ScrollBarXView = new ScrollBarView2(this, ScrollBarView2.eScrollType.BAR_X);
        // The bars are added with dispFg false; InitScrollBar and SetScrollBarX/Y later decide
        // whether they show.
        base.AddView(m_ScrollBarXView, false);

        // Yスクロールバーの生成
        m_ScrollBarYView = new ScrollBarView2(this, ScrollBarView2.eScrollType.BAR_Y);
        base.AddView(m_ScrollBarYView, false);
    }

    public AbsoluteView2 ScrollDrawView
    {
        get { return m_ScrollDrawView; }
    }

    /// <summary>
    /// X and Y are the content's scroll offset. They are 0 at the top left and turn negative as
    /// content scrolls forward, so at rest X stays between DrawRect.width - W and 0. W and H are
    /// the content size, which the SortView methods reset and rebuild.
    /// </summary>
    public float ScrollDrawAreaX
    {
        get { return ScrollDrawView.BaseX; }
        set { ScrollDrawView.BaseX = value; }
    }
    public float ScrollDrawAreaY
    {
        get { return ScrollDrawView.BaseY; }
        set { ScrollDrawView.BaseY = value; }
    }
    public float ScrollDrawAreaW
    {
        get { return ScrollDrawView.BaseW; }
        set { ScrollDrawView.BaseW = value; }
    }
    public float ScrollDrawAreaH
    {
        get { return ScrollDrawView.BaseH; }
        set { ScrollDrawView.BaseH = value; }
    }
    public bool DragEnable
    {
        get { return m_DragEnable; }
        set { m_DragEnable = value; }
    }
    public bool MouseWheelEnable
    {
        get { return m_MouseWheelEnable; }
        set { m_MouseWheelEnable = value; }
    }
    public bool ScrollEnable
    {
        get { return m_ScrollEnable; }
        set { m_ScrollEnable = value; }
    }

    /// <summary>
    /// スクロール移動アニメ中
    /// </summary>
    public bool ScrollMoveAnimeFg
    {
        // m_AnimeCount drops by one per Update, so this stays true for exactly the frame count
        // given to a SetTargetScrollPos call.
        get { return 0 < m_AnimeCount; }
    }

    public ScrollBarView2 ScrollBarXView
    {
        get { return m_ScrollBarXView; }
    }
    public ScrollBarView2 ScrollBarYView
    {
        get { return m_ScrollBarYView; }
    }

    /// <summary>
    /// Only drops the references to the draw view and bars before base teardown. Afterwards the
    /// redirecting methods such as AddView and GetView would dereference a null draw view, so they
    /// must not be called on a destroyed instance.
    /// </summary>
    public override void Destroy()
    {
        // スクロールビューの破棄
        if (null != m_ScrollDrawView)
        {
            m_ScrollDrawView = null;
        }
        if (null != m_ScrollBarXView)
        {
            m_ScrollBarXView = null;
        }
        if (null != m_ScrollBarYView)
        {
            m_ScrollBarYView = null;
        }
        base.Destroy();
    }
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Copies this view into view, despite the local name fromview. Base state goes first, then the
    /// inner draw view and both bars are copied into the target's own instances, which its
    /// constructor created. A target that is not a ScrollView2 receives nothing, not even the base
    /// state, and the call returns false.
    /// </summary>
    public override bool CopyTo(ViewBase2 view)
    {
        ScrollView2 fromview = view as ScrollView2;
        if (null != fromview)
        {
            base.CopyTo(view);

            // スクロールビューをコピー
            m_ScrollDrawView.CopyTo(fromview.m_ScrollDrawView);
            // Xバーをコピー
            m_ScrollBarXView.CopyTo(fromview.m_ScrollBarXView);
            // Yバーをコピー
            m_ScrollBarYView.CopyTo(fromview.m_ScrollBarYView);
            return true;
        }
        return false;
    }
    /// <summary>
    /// The new view builds its own draw view and bars in its constructor, so CopyTo only has to
    /// fill them. The clone is non-root because the default argument is used.
    /// </summary>
    public override ViewBase2 DeepClone()
    {
        ScrollView2 new_view = new ScrollView2();
        CopyTo(new_view);
        return new_view;
    }
    public override void Update(ref Matrix23 a_ref_parentMtx, ref Color a_ref_parentCol, float dt, bool procDisenable=false, bool touchDisenable=false, bool sleepflg=false)
    {
        // A disabled view is processed as if procDisenable were passed, which also stops the touch
        // callback from being registered below.
        if (false == procDisenable)
        {
            procDisenable = !Enable;
        }

        // With dragging off, any inertia left from earlier drag or wheel input is discarded every
        // frame.
        if (false == m_DragEnable)
        {
            m_Speed.Set(0f, 0f);
        }

        //スクロール座標移動アニメ
        if(0 < m_AnimeCount)
        {
            // The animation owns the position while it runs, so speed is cleared each frame and
            // inertia cannot fight the eased motion.
            m_AnimeCount--;
            m_Speed.Set(0, 0);
            if(0 >= m_AnimeCount)
            {
                // On the last frame the target is set exactly, so no rounding from the sine curve
                // remains.
                ScrollDrawAreaX = m_AnimeTargetPos.x;
                ScrollDrawAreaY = m_AnimeTargetPos.y;
            }
            else
            {
                // m_AnimeMul runs from 1/frame towards 1, and sin(90° × mul) eases out. With frame
                // 4 the offset covers about 38%, 71% and 92% of the distance on the first three
                // frames, and the fourth frame snaps to the target.
                m_AnimeMul += m_AnimeAdd;
                ScrollDrawAreaX = m_AnimeBasePos.x + (m_AnimeTargetPos.x - m_AnimeBasePos.x) * Mathf.Sin(90f * m_AnimeMul * Mathf.Deg2Rad);
                ScrollDrawAreaY = m_AnimeBasePos.y + (m_AnimeTargetPos.y - m_AnimeBasePos.y) * Mathf.Sin(90f * m_AnimeMul * Mathf.Deg2Rad);
            }
        }

        //タッチ操作有効時のみ
        // スワイプ制限
        if (true == ScrollEnable)
        {
            // Content that lies entirely inside the view on this axis cannot scroll, so its speed
            // is zeroed.
            if ((0 <= ScrollDrawAreaX) && (ScrollDrawAreaX + ScrollDrawAreaW <= DrawRect.width))
            {
                m_Speed.x = 0f;
            }
            else if ((0 < ScrollDrawAreaX) && (ScrollDrawAreaX + ScrollDrawAreaW > DrawRect.width))
            {
                // The content is pushed right past 0 and its right edge is beyond the view, so
                // speed adds half the gap between the predicted position and 0. With X 40 and
                // speed 0, speed becomes -20, X moves to 20, and damping then leaves -18.
                m_Speed.x += (0f - ((ScrollDrawAreaX) + m_Speed.x)) * 0.5f;
            }
            else if ((0 > ScrollDrawAreaX) && (ScrollDrawAreaX + ScrollDrawAreaW < DrawRect.width))
            {
                // Mirror case: the content has scrolled left so far that its right edge is inside
                // the view, so speed pulls that edge halfway back towards DrawRect.width.
                m_Speed.x += (DrawRect.width - ((ScrollDrawAreaX + ScrollDrawAreaW) + m_Speed.x)) * 0.5f;
            }
            ScrollDrawAreaX += m_Speed.x;

            // The Y axis repeats the same three cases using heights.
            if ((0 <= ScrollDrawAreaY) && (ScrollDrawAreaY + ScrollDrawAreaH <= DrawRect.height))
            {
                m_Speed.y = 0f;
            }
            else if ((0 < ScrollDrawAreaY) && (ScrollDrawAreaY + ScrollDrawAreaH > DrawRect.height))
            {
                m_Speed.y += (0f - ((ScrollDrawAreaY) + m_Speed.y)) * 0.5f;
            }
            else if ((0 > ScrollDrawAreaY) && (ScrollDrawAreaY + ScrollDrawAreaH < DrawRect.height))
            {
                m_Speed.y += (DrawRect.height - ((ScrollDrawAreaY + ScrollDrawAreaH) + m_Speed.y)) * 0.5f;
            }
            ScrollDrawAreaY += m_Speed.y;
            
            // Inertia loses 10% per frame. A speed of 10 falls to 1 or below after 22 frames, and
            // the checks below then snap it to 0 so small drifts end.
            m_Speed *= SCROLL_INERTIA_DUMPING_RATE;
            if ((- SCROLL_INERTIA_STOP_VAL <= m_Speed.x) && (m_Speed.x <= SCROLL_INERTIA_STOP_VAL))
            {
                m_Speed.x = 0f;
            }
            if ((- SCROLL_INERTIA_STOP_VAL <= m_Speed.y) && (m_Speed.y <= SCROLL_INERTIA_STOP_VAL))
            {
                m_Speed.y = 0f;
            }
        } //End of ScrollEnable

        //////////////////
        ///Update(子もUpdate走るので要注意)
        base.Update(ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg);

        // The callback key uses the highest draw layer, and within that layer the highest draw
        // group, found among this view and the draw view's direct children.
        Render2DManager.eLayer dlayer = DrawLayer;
        Render2D.SpriteGroupType dgroup = DrawGroup;
        int count = ScrollDrawView.ChildList.Count;
        for (int index=0; index<count; ++index)
        {
            ViewBase2 child = ScrollDrawView.ChildList[index];
            if (dlayer < child.DrawLayer)
            {
                dlayer = child.DrawLayer;
                dgroup = child.DrawGroup;
            }
            else if (dlayer == child.DrawLayer)
            {
                if (dgroup < child.DrawGroup)
                {
                    dgroup = child.DrawGroup;
                }
            }
        }

        // Layer and group are packed as layer × 1000 + group × 10, so layer 2 and group 3 give
        // 2030. No callback is registered this frame while touch or processing is off.
        if (false == touchDisenable && false == procDisenable)
        {
            // タッチコールバック追加
            AddTouchCheckCallback((((int)dlayer) * 1000) + ((int)dgroup) * 10);
        }
    }

    /// <summary>
    /// Items go into the draw view rather than beside the bars, and the draw view's draw mask is
    /// turned on again on every insert.
    /// </summary>
    public override void InsertView(ViewBase2 child, int index, bool dispFg = true, bool copyRectFg = false)
    {
        m_ScrollDrawView.InsertView(child, index, dispFg, copyRectFg);
        m_ScrollDrawView.SetDrawMask(true);
    }
    /// <summary>
    /// Same redirection as InsertView, including setting the mask on every add.
    /// </summary>
    public override void AddView(ViewBase2 child, bool dispFg = true, bool copyRectFg = false)
    {
        m_ScrollDrawView.AddView(child, dispFg, copyRectFg);
        m_ScrollDrawView.SetDrawMask(true);
    }

    /// <summary>
    /// Removal, like GetView below, works only on the draw view's children, so indexes and lookups
    /// never reach the scroll bars.
    /// </summary>
    public override void RemoveView(ViewBase2 child, bool dispFg = false)
    {
        m_ScrollDrawView.RemoveView(child, dispFg);
    }

    public override void RemoveAllView(bool dispFg = false)
    {
        m_ScrollDrawView.RemoveAllView(dispFg);
    }
    public override ViewBase2 GetView(int index)
    {
        return m_ScrollDrawView.GetView(index);
    }

    /// <summary>
    /// スクロールの余白設定
    /// </summary>
    /// <param name="rect"></param>
    public void SetScrollViewMargin(RectOffset rect)
    {
        // A null margin is ignored and the previous one is kept. RectOffset is a class, so the
        // object is held by reference and later edits to it affect the next sort. m_Margin1 pads
        // the whole content block and m_Margin2 spaces each item; only the SortView methods read
        // them.
        if (null != rect)
        {
            m_Margin1 = rect;
        }
    }

    /// <summary>
    /// アイテムの余白設定
    /// </summary>
    /// <param name="rect"></param>
    public void SetScrollItemMargin(RectOffset rect)
    {
        if (null != rect)
        {
            m_Margin2 = rect;
        }
    }

    /// <summary>
    /// スクロールビュー惰性を止める
    /// ※スクロールビューの大きさが描画できるMaxサイズを大幅に超えない限り使う必要はない
    ///   ・アイテム追加時にスクロールバーが想定位置にならない場合
    /// </summary>
    public void StopInertia()
    {
        m_Speed.Set(0, 0);
    }

    /// <summary>
    /// スクロールビュー配下の子をフィットするかどうかのソート関数
    /// </summary>
    /// <param name="fitFg">true:スクロールビュー内でフィットする false:フィットしない</param>
	/// <param name="resetFg">true:スクロールを0,0にリセットする</param>
    public void SortViewV(bool fitFg = true, bool resetFg = true)
    {
        // Layout starts at the combined left and top margins, and the content size is rebuilt from
        // zero. Hidden children are skipped and keep their old offsets.
        float offset_x = m_Margin1.left + m_Margin2.left;
        float offset_y = m_Margin1.top + m_Margin2.top;
        ScrollDrawAreaW = (0f);
        ScrollDrawAreaH = (0f);
        int count = ScrollDrawView.ChildList.Count;
        for (int index = 0; index < count; ++index)
        {
            ViewBase2 part = ScrollDrawView.ChildList[index];
            if (false == part.IsDisp())
            {
                continue;
            }
            // w and h are the right and bottom edges this item would reach at the current cursor,
            // including its trailing item margin.
            float w = offset_x + part.BaseW + m_Margin2.right;
            float h = offset_y + part.BaseH + m_Margin2.bottom;
            if (true == fitFg)
            {
                // With fitFg, items flow left to right and wrap to a new row when the item plus
                // the outer right margin would pass the view width. For example, with width 200,
                // no margins and items 80 wide, the first two sit at x 0 and 80, and the third
                // wraps to x 0 under the tallest row so far.
                if ((w + m_Margin1.right) > DrawRect.width)
                {
                    part.OffsetPosX = m_Margin1.left + m_Margin2.left;
                    part.OffsetPosY = ScrollDrawAreaH + m_Margin2.top;
                    // A wrapped item's edges use its DrawRect size rather than BaseW/BaseH, and
                    // the next item continues on the same row from its right edge.
                    w = part.OffsetPosX + part.DrawRect.width + m_Margin2.right;
                    h = part.OffsetPosY + part.DrawRect.height + m_Margin2.bottom;
                    offset_x = w + m_Margin2.left;
                    offset_y = part.OffsetPosY;
                }
                else
                {
                    part.OffsetPosX = offset_x;
                    part.OffsetPosY = offset_y;
                    offset_x = w + m_Margin2.left;
                }
            }
            else
            {
                // Without fitFg every item stacks in one column. Three items 50 high with no
                // margins land at y 0, 50 and 100, and the content height becomes 150.
                part.OffsetPosX = offset_x;
                part.OffsetPosY = offset_y;
                offset_y = h + m_Margin2.top;
            }
            // Content size is the furthest edge reached by any item, so items of mixed size all
            // fit inside it.
            if (ScrollDrawAreaW < w)
            {
                ScrollDrawAreaW = w;
            }
            if (ScrollDrawAreaH < h)
            {
                ScrollDrawAreaH = h;
            }
        }
        // The outer right and bottom margins are added once, after the loop.
        ScrollDrawAreaW += m_Margin1.right;
        ScrollDrawAreaH += m_Margin1.bottom;

        // Resetting scrolls back to the top left and clears inertia. Without a reset the old
        // offset is kept, and Update's bounds pull moves it if the new size no longer covers it.
        if (resetFg)
        {
            ScrollDrawAreaX = 0;
            ScrollDrawAreaY = 0;
            StopInertia();
        }
    }
    /// <summary>
    /// Mirror of SortViewV with the axes swapped. With fitFg, items flow top to bottom and wrap
    /// into a new column right of the widest so far when the bottom would pass the view height;
    /// without it they line up in one row. Both flags must be passed here.
    /// </summary>
    public void SortViewH(bool fitFg, bool resetFg)
    {
        float offset_x = m_Margin1.left + m_Margin2.left;
        float offset_y = m_Margin1.top + m_Margin2.top;
        ScrollDrawAreaW = (0f);
        ScrollDrawAreaH = (0f);
        int count = ScrollDrawView.ChildList.Count;
        for (int index = 0; index < count; ++index)
        {
            ViewBase2 part = ScrollDrawView.ChildList[index];
            if (false == part.IsDisp())
            {
                continue;
            }
            float w = offset_x + part.BaseW + m_Margin2.right;
            float h = offset_y + part.BaseH + m_Margin2.bottom;
            if (true == fitFg)
            {
                if ((h + m_Margin1.bottom) > DrawRect.height)
                {
                    part.OffsetPosX = ScrollDrawAreaW + m_Margin2.left;
                    part.OffsetPosY = m_Margin1.top + m_Margin2.top;
                    w = part.OffsetPosX + part.DrawRect.width + m_Margin2.right;
                    h = part.OffsetPosY + part.DrawRect.height + m_Margin2.bottom;
                    offset_x = part.OffsetPosX;
                    offset_y = h + m_Margin2.top;
                }
                else
                {
                    part.OffsetPosX = offset_x;
                    part.OffsetPosY = offset_y;
                    offset_y = h + m_Margin2.top;
                }
            }
            else
            {
                part.OffsetPosX = offset_x;
                part.OffsetPosY = offset_y;
                offset_x = w + m_Margin2.left;
            }
            if (ScrollDrawAreaW < w)
            {
                ScrollDrawAreaW = w;
            }
            if (ScrollDrawAreaH < h)
            {
                ScrollDrawAreaH = h;
            }
        }
        ScrollDrawAreaW += m_Margin1.right;
        ScrollDrawAreaH += m_Margin1.bottom;

        if (resetFg)
        {
            ScrollDrawAreaX = 0;
            ScrollDrawAreaY = 0;
            StopInertia();
        }
    }

    /// <summary>
    /// スクロール位置移動アニメ
    /// </summary>
    /// <param name="x">スクロール位置X軸</param>
    /// <param name="y">スクロール位置Y軸</param>
    /// <param name="frame">何フレームかける？</param>
    /// <param name="offsetFg">true:指定位置オフセット false:指定位置移動</param>
    public void SetTargetScrollPos(float x, float y, int frame, bool offsetFg)
    {
        // Frames below 1 are raised to 1, which also keeps 1/frame finite. One frame means the
        // next Update jumps straight to the target.
        if(1 > frame)
        {
            frame = 1;
        }
        if (true == offsetFg)
        {
            // x and y are content coordinates, so the offset is their negation. With offsetFg the
            // view scrolls by that amount from where it is: offset -100 and y 50 give a target of
            // -150. Otherwise it goes to that absolute point, so y 50 gives -50.
            m_AnimeTargetPos.x = ScrollDrawAreaX - x;
            m_AnimeTargetPos.y = ScrollDrawAreaY - y;
        }
        else
        {
            m_AnimeTargetPos.x = 0 - x;
            m_AnimeTargetPos.y = 0 - y;
        }
        // The animation starts from the current offset, so a call made mid-animation restarts from
        // wherever the previous one had reached.
        m_AnimeBasePos.x = ScrollDrawAreaX;
        m_AnimeBasePos.y = ScrollDrawAreaY;

        m_AnimeMul = 0;
        m_AnimeAdd = 1f / frame;
        m_AnimeCount = frame;
    }
    /// <summary>
    /// Same as SetTargetScrollPos but animates X only; the target Y is the current offset, so that
    /// axis stays put.
    /// </summary>
    public void SetTargetScrollPosX(float x, int frame, bool offsetFg)
    {
        if (true == offsetFg)
        {
            m_AnimeTargetPos.x = ScrollDrawAreaX - x;
            m_AnimeTargetPos.y = ScrollDrawAreaY;
        }
        else
        {
            m_AnimeTargetPos.x = 0 - x;
            m_AnimeTargetPos.y = ScrollDrawAreaY;
        }
        m_AnimeBasePos.x = ScrollDrawAreaX;
        m_AnimeBasePos.y = ScrollDrawAreaY;

        if (1 > frame)
        {
            frame = 1;
        }
        m_AnimeMul = 0;
        m_AnimeAdd = 1f / frame;
        m_AnimeCount = frame;
    }
    /// <summary>
    /// Animates Y only. userlimit_y applies only to an absolute target and clamps it into the
    /// scrollable range. With view height 300 and content height 1000 the range is -700 to 0, so y
    /// 900 becomes -700.
    /// </summary>
    public void SetTargetScrollPosY(float y, int frame, bool offsetFg, bool userlimit_y = false)
    {
        if (true == offsetFg)
        {
            m_AnimeTargetPos.x = ScrollDrawAreaX;
            m_AnimeTargetPos.y = ScrollDrawAreaY - y;
        }
        else
        {
            m_AnimeTargetPos.x = ScrollDrawAreaX;
            m_AnimeTargetPos.y = 0 - y;

            //  ターゲット移動範囲を超えていたら調整する
            if (userlimit_y == true)
            {
                if (m_AnimeTargetPos.y < DrawRect.height - ScrollDrawAreaH)
                {
                    //  下にはみ出し
                    m_AnimeTargetPos.y = DrawRect.height - ScrollDrawAreaH;
                }

                // This check runs second, so when content is shorter than the view the target ends
                // at 0, the top.
                if (m_AnimeTargetPos.y > 0)
                {
                    //  上にはみ出し
                    m_AnimeTargetPos.y = 0;
                }
            }
        }
        m_AnimeBasePos.x = ScrollDrawAreaX;
        m_AnimeBasePos.y = ScrollDrawAreaY;

        if (1 > frame)
        {
            frame = 1;
        }
        m_AnimeMul = 0;
        m_AnimeAdd = 1f / frame;
        m_AnimeCount = frame;
    }

	/// <summary>
	/// スクロールバーの一番下の位置へスクロール
	/// </summary>
	public void SetTargetScrollPosTermY(int frame)
	{
		// The target aligns the content's bottom edge with BaseH rather than DrawRect.height; with
		// BaseH 300 and content height 1000 the target is -700.
		m_AnimeBasePos.x = ScrollDrawAreaX;
		m_AnimeBasePos.y = ScrollDrawAreaY;
		
		m_AnimeTargetPos.x = m_AnimeBasePos.x;
		m_AnimeTargetPos.y = this.BaseH - ScrollDrawAreaH;
		
		if (1 > frame)
		{
			frame = 1;
		}
		m_AnimeMul = 0;
		m_AnimeAdd = 1f / frame;
		m_AnimeCount = frame;
	}


    /// <summary>
    /// Touch checking is set on the view itself, on each item in the draw view, and on the direct
    /// children, which this class fills with the draw view and both bars.
    /// </summary>
    public override void SetTouchCheck(bool enable)
    {
        base.SetTouchCheck(enable);

        int count;
        count = ScrollDrawView.ChildList.Count;
        for (int index = 0; index < count; ++index)
        {
            ScrollDrawView.ChildList[index].SetTouchCheck(enable);
        }

        count = ChildList.Count;
        for (int index = 0; index < count; ++index)
        {
            ChildList[index].SetTouchCheck(enable);
        }
    }

    
    /// <summary>
    /// タッチコールバック
    /// </summary>
    /// <param name="info">入力情報</param>
    /// <param name="active">有効ならTrue</param>
    public override eTouchResult UpdateTouch(MyTouchInfo info, bool active)
    {
        base.UpdateTouch(info, active);

        
        //スクロール操作ができないとき
        if (false == m_DragEnable || false == ScrollEnable)
        {
            m_Speed.Set(0, 0);
            return eTouchResult.NEXT;
        }

        switch(TouchState)
        {
        case eTouchState.TOUCH:
            // A fresh touch stops any remaining inertia so the content holds still under the
            // finger.
            if (global::eTouchState.BEGAN == info.state)
            {
                m_Speed.Set(0, 0);
            }
            break;

        case eTouchState.MOVE:
            // The first move only anchors start and target at the finger, so the jump from the
            // touch point to the first move report adds no speed.
            if (TouchFirstMove == true)
            {
                m_TargetPos.x = m_StartPos.x = info.x;
                m_TargetPos.y = m_StartPos.y = info.y;
            }
            else
            {
                // The start point chases the finger by 80% of the gap on each move, and that step
                // becomes the speed Update applies. Start 100 and finger 150 give speed 40 and a
                // new start of 140. FINISH consumes the move.
                m_TargetPos.x = info.x;
                m_TargetPos.y = info.y;
                m_Speed = (m_TargetPos - m_StartPos) * TOUCH_RATE;
                m_StartPos += m_Speed;
            }
            return eTouchResult.FINISH;

        default:
            
            //マウスホイール操作有効なら
            if (true == m_MouseWheelEnable && eTouchState.MOUSE_OVER == TouchState)
            {
                // Wheel input is scaled by 200 and turned into a negated vertical speed: a delta
                // of 0.1 gives 20, then speed -16.
                float pinch_delta = TouchManager.Instance.PinchDelta * MOUSE_WHEEL_VAL;
                if (0 != pinch_delta)
                {
                    m_Speed.y = 0 - (pinch_delta) * TOUCH_RATE;  //スクロールする
                    return eTouchResult.FINISH;
                }
            }

            // In other states, while the content is outside its bounds, the start point keeps
            // chasing the last finger position and feeds the leftover gap into the speed.
            bool out_area_fg = false;
            
            if ((0 < ScrollDrawAreaX) && (ScrollDrawAreaX + ScrollDrawAreaW > DrawRect.width))
            {
                out_area_fg = true;
            }
            else if ((0 > ScrollDrawAreaX) && (ScrollDrawAreaX + ScrollDrawAreaW < DrawRect.width))
            {
                out_area_fg = true;
            }
            if ((0 < ScrollDrawAreaY) && (ScrollDrawAreaY + ScrollDrawAreaH > DrawRect.height))
            {
                out_area_fg = true;
            }
            else if ((0 > ScrollDrawAreaY) && (ScrollDrawAreaY + ScrollDrawAreaH < DrawRect.height))
            {
                out_area_fg = true;
            }
            if (true == out_area_fg)
            {
                m_Speed = (m_TargetPos - m_StartPos) * TOUCH_RATE;
                m_StartPos += m_Speed;
            }
            break;
        }

        return eTouchResult.NEXT;
    }

    /// <summary>
    /// スクロールバー初期化
    /// </summary>
    public void InitScrollBar()
    {
        //dummy情報
        Rect box = new Rect();

        // Each bar gets a default 10-unit strip just outside the view, below it for X and to its
        // right for Y, plus an ID derived from this view's ID. Both bars are left hidden.
        if (null != m_ScrollBarXView)
        {   // Xスクロールバー
            box.Set(0, BaseH, BaseW, 10.0f);
            m_ScrollBarXView.ID = ID + "_dummy_bar_x";
            m_ScrollBarXView.DrawMaskFg = false;
            m_ScrollBarXView.SetScrollBar(ref box);
            m_ScrollBarXView.SetDisp(false);
        }
        if (null != m_ScrollBarYView)
        {   // Yスクロールバー
            box.Set(BaseW, 0, 10.0f, BaseH);
            m_ScrollBarYView.ID = ID + "_dummy_bar_y";
            m_ScrollBarYView.DrawMaskFg = false;
            m_ScrollBarYView.SetScrollBar(ref box);
            m_ScrollBarYView.SetDisp(false);
        }
    }
    public void InitScrollBar(eScrollType type, ref Rect box, bool enable)
    {
        // Configures one bar from the caller's rect and shows or hides it according to enable.
        // Unlike the parameterless overload, the bar's ID is left unchanged.
        if (eScrollType.BAR_X == type)
        {   // Xスクロールバー
            if (null != m_ScrollBarXView)
            {   // Xスクロールバー
                m_ScrollBarXView.DrawMaskFg = false;
                m_ScrollBarXView.SetScrollBar(ref box);
                m_ScrollBarXView.SetDisp(enable);
            }
        }
        else if (eScrollType.BAR_Y == type)
        {   // Yスクロールバー
            if (null != m_ScrollBarYView)
            {   // Yスクロールバー
                m_ScrollBarYView.DrawMaskFg = false;
                m_ScrollBarYView.SetScrollBar(ref box);
                m_ScrollBarYView.SetDisp(enable);
            }
        }
    }
    /// <summary>
    /// The null checks make these calls do nothing after Destroy has cleared the bar references.
    /// </summary>
    public void SetScrollBarX(bool enable)
    {
        if (null != m_ScrollBarXView)
        {
            m_ScrollBarXView.SetDisp(enable);
        }
    }
    public void SetScrollBarY(bool enable)
    {
        if (null != m_ScrollBarYView)
        {
            m_ScrollBarYView.SetDisp(enable);
        }
    }
}
