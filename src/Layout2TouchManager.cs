/*
 * Keeps m_CheckList sorted by descending TouchPriority, plus a map from button view to its
 * Layout2TouchInfo. Update reads the first touch or the mouse position and offers it to every
 * listed view in turn. Once a view finishes, the remaining views are told so through the
 * touchProcFlg argument. The no-event callback runs only when no view finished. The no-event
 * callback and TempDispenable both last a single Update. Release leaves the lists null, so only
 * Clear and Release still work afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame checks one touch against the registered views, highest TouchPriority first. Views
/// reporting FINISH run their matching touch info.
/// </summary>
public class Layout2TouchManager
{
    public delegate void NoEventCallback();

    private List<ViewBase2> m_CheckList = null;
    private Dictionary<ViewBase2, Layout2TouchInfo> m_InfoList = null;
    private bool m_Enable = false;
    /// <summary>
    /// Set through TempDispenable; it blocks input for the next Update only, which resets it.
    /// </summary>
    private bool m_TempDisenable = false;

    private NoEventCallback m_NoEventCallback = null;

    public bool Enable
    {
        get { return m_Enable; }
        set { m_Enable = value; }
    }

    public bool TempDispenable
    {
        get { return m_TempDisenable; }
        set { m_TempDisenable = value; }
    }

    public Layout2TouchManager()
    {
        m_CheckList = new List<ViewBase2>();
        m_InfoList = new Dictionary<ViewBase2, Layout2TouchInfo>();
    }

    public void Release()
    {
        Clear();

        m_CheckList = null;
        m_InfoList = null;
    }

    public void Clear()
    {
        if (m_CheckList != null)
        {
            m_CheckList.Clear();
        }
        if (m_InfoList != null)
        {
            m_InfoList.Clear();
        }
    }

    public void Update()
    {
        bool touchProcFlg = false;

        ViewBase2 view = null;
        bool touchEnable = Enable && !m_TempDisenable;

        // Used when input is off: position -10000,-10000 with state NONE, so views still run
        // UpdateTouch but get no real touch.
        MyTouchInfo touchInfo = new MyTouchInfo(
            0,
            -10000.0f,
            -10000.0f,
            Vector2.zero,
            eTouchState.NONE,
            Vector2.zero);

        if (touchEnable)
        {
            int posX, posY;
            int num = TouchManager.Instance.TouchCount;

            // Only touch index 0 is used; with no touches, the mouse position is reported with
            // state NONE.
            if (num > 0)
            {
                touchInfo = TouchManager.Instance.GetTouchInfo(0);
            }
            else
            {
                TouchManager.Instance.GetMousePos(out posX, out posY);
                touchInfo = new MyTouchInfo(
                    0,
                    posX,
                    posY,
                    Vector2.zero,
                    eTouchState.NONE,
                    Vector2.zero);
            }
        }

        // タッチ判定
        for (int i = 0; i < m_CheckList.Count; i++)
        {
            view = m_CheckList[i];

            if (view != null)
            {
                // touchProcFlg tells later views that an earlier, higher-priority view already
                // finished this frame; each finishing view still runs its info.
                var result =
                    view.UpdateTouch(touchInfo, touchProcFlg);

                if (result == ViewBase2.eTouchResult.FINISH)
                {
                    touchProcFlg = true;

                    Layout2TouchInfo info = null;
                    if (m_InfoList.TryGetValue(view, out info))
                    {
                        info.RunCallback();
                    }
                }
            }
        }

        // タッチイベントがない場合
        if (!touchProcFlg && m_NoEventCallback != null)
        {
            m_NoEventCallback();
        }
        // Cleared whether or not it ran, so AddNoEventoCallback must be called again before every
        // Update that needs it.
        m_NoEventCallback = null;

        m_TempDisenable = false;
    }

    /// <summary>
    /// Empties only the check list; registered touch infos remain.
    /// </summary>
    public void TouchCheckListClear()
    {
        m_CheckList.Clear();
    }

    /// <summary>
    /// Adds the view once, matched by view.Compare, at a place that keeps priorities descending; a
    /// new view goes before existing ones of equal priority. Example: priorities [5,3,1] plus a new
    /// 3 give [5,new 3,3,1]; a new 0 is appended after 1.
    /// </summary>
    public void SetTouchDelegate(ViewBase2 view)
    {
        int index = m_CheckList.FindIndex(view.Compare);

        if (index < 0)
        {
            // 登録されていなければ追加
            if (m_CheckList.Count <= 0)
            {
                m_CheckList.Insert(0, view);
            }
            else if (view.TouchPriority < m_CheckList[m_CheckList.Count - 1].TouchPriority)
            {
                m_CheckList.Add(view);
            }
            else
            {
                for (int i = 0; i < m_CheckList.Count; i++)
                {
                    if (view.TouchPriority >= m_CheckList[i].TouchPriority)
                    {
                        m_CheckList.Insert(i, view);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keyed by the info's ButtonView, so a second info for the same view replaces the first.
    /// </summary>
    public void AddTouchInfo(Layout2TouchInfo info)
    {
        m_InfoList[info.ButtonView] = info;
    }

    public void RemoveTouchInfo(Layout2TouchInfo info)
    {
        m_InfoList.Remove(info.ButtonView);
    }

    public void RemoveAllTouchInfo()
    {
        m_InfoList.Clear();
    }

    public void AddNoEventoCallback(NoEventCallback cb)
    {
        m_NoEventCallback = cb;
    }
}
