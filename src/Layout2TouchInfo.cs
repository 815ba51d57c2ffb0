/*
 * Keeps per-button touch handlers: one EventInfo slot per touch state, each holding an enable
 * flag, a callback and a sound id. RunCallback reads the button's current TouchState. When that
 * state's slot is enabled and has a callback, it records the state in EventState, sends the slot's
 * sound id through SeCallback unless it is -1, then calls the callback with this object. Slots are
 * indexed by (int)eTouchState, so every state value used must be below 8. SetEventCallback with a
 * null callback always leaves the slot disabled.
 */
using UnityEngine;

public class Layout2TouchInfo
{
    public delegate void EventCallback(Layout2TouchInfo info);
    public delegate void EventSeCallback(int se);

    public class EventInfo
    {
        public bool m_Enable;
        public EventCallback m_Callback;
        /// <summary>
        /// -1 means no sound; RunCallback skips sending it.
        /// </summary>
        public int m_Se = -1;
    }

    ButtonView2 m_ButtonView = null;
    /// <summary>
    /// Holds the last state whose callback fired, not the current one; it stays NONE until a
    /// callback runs.
    /// </summary>
    ViewBase2.eTouchState m_EventState = ViewBase2.eTouchState.NONE;
    EventInfo[] m_EventInfo = null;
    EventSeCallback m_EventSeCallback = null;

    string m_Id = string.Empty;
    int m_No = -1;
    bool m_Enable = true;

    public string ID
    {
        get { return m_Id; }
        set { m_Id = value; }
    }

    public int No
    {
        get { return m_No; }
        set { m_No = value; }
    }

    public bool Enable
    {
        get { return m_Enable; }
        set { m_Enable = value; }
    }

    public ButtonView2 ButtonView { get { return m_ButtonView; } }

    public ViewBase2.eTouchState EventState { get { return m_EventState; } }

    public EventSeCallback SeCallback
    {
        get { return m_EventSeCallback; }
        set { m_EventSeCallback = value; }
    }

    /// <summary>
    /// seList gives sound ids by touch-state index; entries past the eighth are ignored, and
    /// missing ones stay -1. Example: seList {3,5} sets slots 0 and 1 and leaves slots 2 to 7 at
    /// -1. backFg is stored on the view only when a view is given.
    /// </summary>
    public Layout2TouchInfo(
        string id,
        int no,
        ButtonView2 view = null,
        int[] seList = null,
        bool backFg = false)
    {
        m_ButtonView = view;
        m_Id = id;
        m_No = no;

        {
            m_EventState = ViewBase2.eTouchState.NONE;

            m_EventInfo = new EventInfo[8];
            for (int i = 0; i < m_EventInfo.Length; i++)
            {
                m_EventInfo[i] = new EventInfo();
                if (seList != null)
                {
                    if (seList.Length > i)
                    {
                        m_EventInfo[i].m_Se = seList[i];
                    }
                }
            }
        }

        if (m_ButtonView != null)
        {
            m_ButtonView.BackFg = backFg;
        }
    }

    /// <summary>
    /// Requires a ButtonView, since its TouchState is read without a null check; does nothing while
    /// Enable is false.
    /// </summary>
    public void RunCallback()
    {
        if (Enable)
        {
            ViewBase2.eTouchState state =
                ButtonView.TouchState;

            if (IsEventEnable(state) &&
                IsEventCallback(state))
            {
                m_EventState = state;
                EventInfo info =
                    m_EventInfo[(int)state];

                if (info.m_Se != -1 &&
                    m_EventSeCallback != null)
                {
                    m_EventSeCallback(info.m_Se);
                }

                if (info.m_Callback != null)
                {
                    info.m_Callback(this);
                }
            }
        }
    }

    public void SetEventCallback(
        ViewBase2.eTouchState id,
        EventCallback cb,
        bool enable,
        int se)
    {
        EventInfo info =
            m_EventInfo[(int)id];

        info.m_Enable = enable;
        info.m_Callback = cb;
        info.m_Se = se;

        if (cb == null)
        {
            info.m_Enable = false;
        }
    }

    public void SetEventCallback(
        ViewBase2.eTouchState id,
        EventCallback cb,
        bool enable)
    {
        EventInfo info =
            m_EventInfo[(int)id];

        info.m_Enable = enable;
        info.m_Callback = cb;

        if (cb == null)
        {
            info.m_Enable = false;
        }
    }

    public void SetEventEnable(
        ViewBase2.eTouchState id,
        bool enable)
    {
        m_EventInfo[(int)id].m_Enable = enable;
    }

    public void SetEventSe(
        ViewBase2.eTouchState id,
        int se)
    {
        m_EventInfo[(int)id].m_Se = se;
    }

    public bool IsEventEnable(ViewBase2.eTouchState id)
    {
        return m_EventInfo[(int)id].m_Enable;
    }

    public bool IsEventCallback(ViewBase2.eTouchState id)
    {
        return (m_EventInfo[(int)id].m_Callback != null);
    }

    /// <summary>
    /// Unlike RunCallback, sends the slot's sound id even when it is -1.
    /// </summary>
    public void PlayEventSe(ViewBase2.eTouchState id)
    {
        if (m_EventSeCallback != null)
        {
            m_EventSeCallback(m_EventInfo[(int)id].m_Se);
        }
    }

    /// <summary>
    /// Sends the sound list id as an int, bypassing the slots.
    /// </summary>
    public void PlayEventSe(ComSound.eSeList seId)
    {
        if (m_EventSeCallback != null)
        {
            m_EventSeCallback((int)seId);
        }
    }
}
