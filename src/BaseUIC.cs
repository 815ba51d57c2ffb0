/*
 * Tracks touch state for one or more hit-test entries on a layout and turns raw touch phases into
 * per-event callbacks. Entries are added through SetAtariData, each holding an id and the view it
 * resolves to, and callbacks are registered per eEventType through SetEventCallObject and
 * SetEventCallObject_Frame. Each call of updateTouchInfo advances every entry's state, unless an
 * event is parked here or elsewhere, and routes most events through SetCallbackInit1.
 * SetCallbackInit1 either fires an event at once or, for ReleaseIn when a delay rate is set, parks
 * it and raises the shared BaseUICStaticFlag busy flag. UpdateDelayCallback must then be called
 * once per frame to count the delay down, fire the parked event and clear the flag.
 */
using System;
using System.Collections.Generic;

public class BaseUIC
{
	/// <summary>
	/// Layout used to resolve entry ids to views; SetAtariData with an id calls FindViewFromId on
	/// it, so it must be set before that call.
	/// </summary>
	protected Layout m_layout;
	/// <summary>
	/// Hit-test entries, one per registered view, scanned in order by updateTouchInfo; ListBoxUIC
	/// indexes it in parallel with its own layout list.
	/// </summary>
	public List<stAtriInfo> m_atri_info = new List<stAtriInfo > ();
	/// <summary>
	/// Touch info captured with a parked ReleaseIn event, handed back to the dispatcher when
	/// UpdateDelayCallback fires it.
	/// </summary>
	protected MyTouchInfo m_CbInfo = null;
	/// <summary>
	/// Frames counted since an event was parked: 0 means nothing is pending, and any positive value
	/// makes the base updateTouchInfo overloads return at once.
	/// </summary>
	protected int m_CbCnt = 0;
	/// <summary>
	/// Delay length in frames, set on each UpdateDelayCallback call; while it stays 0, no event is
	/// ever parked.
	/// </summary>
	protected int m_CbRateFrm = 0;

	/// <summary>
	/// One slot per eEventType from TouchIn to ReleaseOut, indexed by the enum value; a slot stays
	/// null until a callback of either kind is registered for it.
	/// </summary>
	protected UICEventerCall_Prox[] m_eventcall = new UICEventerCall_Prox[ (int)eEventType.Num ];
	/// <summary>
	/// When false, updateTouchInfo returns every entry to idle on each call and fires no events.
	/// </summary>
	protected bool m_is_enable = true;
	protected string m_uniqe_id = string.Empty;
	public string UniqeID
	{
		get { return m_uniqe_id; }
		set { m_uniqe_id = value; }
	}
	public Layout Layout{
		get { return m_layout; }
		set
		{
			m_layout = value;
			// Re-runs FindViewFromId for every entry so cached views match the new layout; ids and
			// touch state are kept.
			for( int i=0; i<m_atri_info.Count; ++i )
			{
				m_atri_info[i].view = m_layout.FindViewFromId( m_atri_info[ i ].id );
			}
		}
	}
	public bool IsEnable{
		set{ m_is_enable = value; }
		get{ return m_is_enable; }
	}

	~BaseUIC()
	{
		// When an event was still parked, the finalizer clears the shared busy flag so that
		// updateTouchInfo in other instances stops returning early.
		if( m_CbCnt > 0 )
		{
			if( BaseUICStaticFlag.IsBusy() == true )
			{
				BaseUICStaticFlag.UnSetBusy();
			}
		}

	}

	public void DelayCallBackReset()
	{
		// リセット
		m_CbCnt = 0;
	}


	/// <summary>
	/// Holds both callback kinds for one event type, so a simple and a frame callback can be
	/// registered for the same event; either may be null.
	/// </summary>
	public class UICEventerCall_Prox
	{
		public UICEventerCall m_proc_simple = null;
		public UICEventerCall_Frame m_proc_frame = null;
		public UICEventerCall_Prox( UICEventerCall a_proc )
		{
			m_proc_simple = a_proc;
		}
		public UICEventerCall_Prox( UICEventerCall_Frame a_proc)
		{
			m_proc_frame = a_proc;
		}

	};

	/// <summary>
	/// Touch state for one hit-test entry. is_touch records that the press began on this entry, and
	/// it is what separates ReleaseIn or ReleaseOut from an ignored release.
	/// </summary>
	public class stAtriInfo
	{
		public eUICTouchState state;			// 状態
		public eUICTouchState last_state;		// 直前の状態
		public bool is_touch;					//「touch = downが発生した」 => trueとする
		public ViewBase view;					// 関連づいているオブジェクト
		public string id = string.Empty;

		public stAtriInfo()
		{
		}

		/// <summary>
		/// Returns the entry to idle while keeping its view and id.
		/// </summary>
		public void ResetState()
		{
			state = eUICTouchState.None;
			last_state = eUICTouchState.None;
			is_touch = false;
		}

	};

	// コールバック関数型定義
	public delegate void UICEventerCall();
	/// <summary>
	/// Receives the current delay count from UpdateDelayCallback while a ReleaseIn event is parked.
	/// </summary>
	public delegate void UICEventerCall_Frame( int a_frame );
	public delegate void UICEventerCall_FullParam( int a_frame );

	// 処理内容の種別
	public enum eEventType
	{
		/// <summary>
		/// None (-1) is only the idle value of m_CbType and has no m_eventcall slot; Num sizes the
		/// slot array and is not an event.
		/// </summary>
		None = -1,
		TouchIn = 0,
		TouchOut,
		PressMove,
		PressMoveOut,
		ReleaseIn,
		ReleaseOut,
		Num
	};
	/// <summary>
	/// Type of the parked event; it is meaningful only while m_CbCnt is above 0.
	/// </summary>
	protected eEventType m_CbType = eEventType.None;


	// コンストラクタ
    public BaseUIC()
	{
		for(int i = 0;i < (int)eEventType.Num;i++)
		{
			m_eventcall[i] = null;
		}
	}

	// コンストラクタ
    public BaseUIC( Layout layout, string id )
    {
		for(int i = 0;i < (int)eEventType.Num;i++)
		{
			m_eventcall[i] = null;
		}
		m_layout = layout;
        // Adds a single entry whose view is looked up by id, which needs the layout assigned on
        // the line above.
        SetAtariData( id );
    }

	// コンストラクタ
    public BaseUIC( Layout layout, string id_parent, string id_child )
    {
		for(int i = 0;i < (int)eEventType.Num;i++)
		{
			m_eventcall[i] = null;
		}
		m_layout = layout;
        // The parent id becomes the entry's id, and the child id is passed as the second
        // FindViewFromId argument.
        SetAtariData( id_parent, id_child );
    }

	public BaseUIC( Layout layout, ViewBase viewbase )
	{
		for(int i = 0;i < (int)eEventType.Num;i++)
		{
			m_eventcall[i] = null;
		}
		m_layout = layout;
		// Registers the given view directly, taking the id from the view, with no layout lookup.
		SetAtariData( viewbase );
	}

	public void SetAtariData( ViewBase viewbase )
	{
		stAtriInfo atari = new stAtriInfo();
		atari.ResetState();
		atari.id = viewbase.ID;
		atari.view = viewbase;

		m_atri_info.Add( atari );
	}
	/// <summary>
	/// With id_parent null the one-argument lookup is used; otherwise it is passed to the
	/// two-argument lookup. Each call appends a new entry, so repeated calls add entries rather
	/// than replacing one.
	/// </summary>
	public void SetAtariData( string id, string id_parent = null )
	{
		stAtriInfo atari = new stAtriInfo();
		atari.ResetState();
		atari.id = id;
		if ( id_parent == null )
		{
			atari.view = m_layout.FindViewFromId( atari.id );
		}
		else
		{
			atari.view = m_layout.FindViewFromId( atari.id, id_parent );
		}
		m_atri_info.Add( atari );
	}
		
	public void SetEventCallObject( eEventType event_type, UICEventerCall eventcall_simple )
	{
		// Creates the slot on first use; later calls replace only the simple callback and keep any
		// frame callback. Passing null clears it.
		if( m_eventcall[ (int)event_type ] == null ) {
			m_eventcall[ (int)event_type ] = new UICEventerCall_Prox( eventcall_simple );
		} else {
			m_eventcall[ (int)event_type ].m_proc_simple = eventcall_simple;
		}
	}
	public void SetEventCallObject_Frame( eEventType event_type, UICEventerCall_Frame eventcall_frame )
	{
		if( m_eventcall[ (int)event_type ] == null ) {
			m_eventcall[ (int)event_type ] = new UICEventerCall_Prox( eventcall_frame );
		} else {
			m_eventcall[ (int)event_type ].m_proc_frame = eventcall_frame;
		}
	}

	public void eventTouchIn_Simple( MyTouchInfo info ){
		// Each simple dispatcher checks the slot and then its simple delegate, so an unregistered
		// event is a no-op; the touch info is not forwarded to the callback.
		if( m_eventcall[ (int)eEventType.TouchIn ] != null ){
			if( m_eventcall[ (int)eEventType.TouchIn ].m_proc_simple != null ) {
				m_eventcall[ (int)eEventType.TouchIn ].m_proc_simple();
			}
		}
	}
	public void eventTouchOut_Simple( MyTouchInfo info ){
		if( m_eventcall[ (int)eEventType.TouchOut ] != null ){
			if( m_eventcall[ (int)eEventType.TouchOut ].m_proc_simple != null ) {
				m_eventcall[ (int)eEventType.TouchOut ].m_proc_simple();
			}
		}
	}
	public void eventPressMove_Simple( MyTouchInfo info ){
		if( m_eventcall[ (int)eEventType.PressMove ] != null ){
			if( m_eventcall[ (int)eEventType.PressMove ].m_proc_simple != null ) {
				m_eventcall[ (int)eEventType.PressMove ].m_proc_simple();
			}
		}
	}
	public void eventPressMoveOut_Simple( MyTouchInfo info ){
		if( m_eventcall[ (int)eEventType.PressMoveOut ] != null ){
			if( m_eventcall[ (int)eEventType.PressMoveOut ].m_proc_simple != null ) {
				m_eventcall[ (int)eEventType.PressMoveOut ].m_proc_simple();
			}
		}
	}
	public void eventTouchReleaseIn_Simple( MyTouchInfo info ){
		if( m_eventcall[ (int)eEventType.ReleaseIn ] != null ){
			if( m_eventcall[ (int)eEventType.ReleaseIn ].m_proc_simple != null ) {
				m_eventcall[ (int)eEventType.ReleaseIn ].m_proc_simple();
			}
		}
	}
	public void eventTouchReleaseIn_Frame( MyTouchInfo info, int frame ){
		// Frame-count variant used only for parked ReleaseIn events; it calls the frame delegate
		// and ignores the simple one.
		if( m_eventcall[ (int)eEventType.ReleaseIn ] != null ){
			if( m_eventcall[ (int)eEventType.ReleaseIn ].m_proc_frame != null ) {
				m_eventcall[ (int)eEventType.ReleaseIn ].m_proc_frame( frame );
			}
		}
	}

	public void eventTouchReleaseOut_Simple( MyTouchInfo info ){
		if( m_eventcall[ (int)eEventType.ReleaseOut ] != null ){
			if( m_eventcall[ (int)eEventType.ReleaseOut ].m_proc_simple != null ) {
				m_eventcall[ (int)eEventType.ReleaseOut ].m_proc_simple();
			}
		}
	}

	/*
	 * 以下、継承用イベント（何もしない）
	 * 各UICターゲットUIC動作させる際はオーバーライド宣言して動作を記述する
	 */

	/// UICインスタンス個別更新処理
	public virtual void eventBaseUpdate(){
	}
		
	/// UI全体更新処理
	public virtual void eventUpdate(){
	}
		
	public virtual void eventCompleteRequestNetData()
	{
	}

	/// UIC有効になった際の処理
	public virtual void eventEnable()
	{
	}

	/// UIC無効になった際の処理
	public virtual void eventDisable()
	{
	}

	// updateTouchに関しては子クラスでオーバーライドすること

	public virtual void updateTouchInfo( bool touch, MyTouchInfo info, ViewBase viewbase )
	{
		// A parked event freezes this instance, so no state changes until UpdateDelayCallback
		// fires the event or DelayCallBackReset drops it.
		if( m_CbCnt > 0 ) return;

		// Disabled: every entry goes idle, so re-enabling starts clean and no release fires for a
		// press that was in progress.
		if( m_is_enable == false ) {
			for (int i = 0; i < m_atri_info.Count; i++)
			{
				m_atri_info[ i ].last_state = m_atri_info[ i ].state;

				m_atri_info[ i ].ResetState();
			}
			return;
		}

		// Another instance has a parked event, so all touch handling waits until the shared flag
		// is cleared.
		if( BaseUICStaticFlag.IsBusy() )
		{
			return;
		}

		// Every entry is processed on every call. A touch that begins on entry A therefore fires
		// TouchIn for A and TouchOut once for each other entry.
		for(int i = 0; i < m_atri_info.Count; i++)
		{
			m_atri_info[ i ].last_state = m_atri_info[ i ].state;

			if( touch == true )
			{
				bool atari = false;
				// The hit test is by reference: an entry counts as hit only when its cached view
				// is the very view that was touched.
				if( m_atri_info[ i ].view == viewbase ) atari = true;

				if( info.state == eTouchState.BEGAN )
				{
					// ボタンを触った
					if( atari == true ) {
						m_atri_info[ i ].state = eUICTouchState.TouchIn;
						m_atri_info[ i ].is_touch = true;
						ImageButton img = m_atri_info[ i ].view as ImageButton;
						if( img != null ) {
							img.SetState( ImageButton.State.touch, false );
						}
						// Goes through SetCallbackInit1; TouchIn is never parked, so it fires at
						// once.
						SetCallbackInit1( eEventType.TouchIn, info );
					} else {
						m_atri_info[ i ].state = eUICTouchState.TouchOut;
						m_atri_info[ i ].is_touch = false;
						ImageButton img = m_atri_info[ i ].view as ImageButton;
						if( img != null ) {
							img.SetState( ImageButton.State.untouch, false );
						}
						SetCallbackInit1( eEventType.TouchOut, info );
					}
				}
				else if( info.state == eTouchState.ENDED ) {
					if( atari == true ){
						// A release counts as ReleaseIn only if the press began on this entry,
						// which is_touch carries over from BEGAN.
						if( m_atri_info[ i ].is_touch == true ){
							// 同じ場所でタッチ開始して、そこで終了した
							m_atri_info[ i ].state = eUICTouchState.ReleaseIn;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, true ); //SE用.こうしないとマーカーが反転しない
							}
							// With a delay rate set, this event is parked and raises the busy
							// flag, but the remaining entries in this same loop are still
							// processed.
							SetCallbackInit1( eEventType.ReleaseIn, info );
	
						} else {
							// 最初のタッチがないので、無視する
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false ); //SE用.こうしないとマーカーが反転しない
							}
							m_atri_info[ i ].ResetState();
						}
					} else {
						if( m_atri_info[ i ].is_touch == true ){
							// 違う場所でタッチ開始して、ここで終了した
							m_atri_info[ i ].state = eUICTouchState.ReleaseOut;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							SetCallbackInit1( eEventType.ReleaseOut, info );
						} else {
							// 違う場所でタッチ開始して、そこで終了した
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}

					}
				}
				else if( (info.state == eTouchState.MOVED) || (info.state == eTouchState.STATIONARY) ) {
					/// press系に関しては基本使用しない

					if( atari == true ){
						if( m_atri_info[ i ].is_touch == true ){
							// 押している
							m_atri_info[ i ].state = eUICTouchState.PressIn;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.touch, false );
							}
							// PressMove is fired by calling its dispatcher directly rather than
							// through SetCallbackInit1.
							eventPressMove_Simple( info );
						} else {
							// 無視する
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}

					} else {
						if( m_atri_info[ i ].is_touch == true ){
							// 指が外にずれた
							m_atri_info[ i ].state = eUICTouchState.PressOut;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							SetCallbackInit1( eEventType.PressMoveOut, info );
						} else {
							// 無視する
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}
					}
				}
			} else {
				//　touchの処理を行わなかった場合はタッチしてるかではなく挙動で強制リリースをかける

				// ボタン上で離した　または　押し続けてたポインタタッチが外された
				if( m_atri_info[ i ].state == eUICTouchState.TouchIn || m_atri_info[ i ].state == eUICTouchState.PressIn )
				{
					// なんかの理由で通常releaseまでいかなかった場合はここに入る
					m_atri_info[ i ].state = eUICTouchState.ReleaseIn;
					ImageButton img = m_atri_info[ i ].view as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					SetCallbackInit1( eEventType.ReleaseIn, info );

				} else if( m_atri_info[ i ].state == eUICTouchState.PressOut ){
					// なんかの理由で通常releaseまでいかなかった場合はここに入る
					m_atri_info[ i ].state = eUICTouchState.ReleaseOut;
					ImageButton img = m_atri_info[ i ].view as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					SetCallbackInit1( eEventType.ReleaseOut, info );
				} else {
					// 無視する
					ImageButton img = m_atri_info[ i ].view as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					m_atri_info[ i ].ResetState();
				}
			}
		}
	}

	// updateTouchに関しては子クラスでオーバーライドすること

	/*
	 * InputTouchInfoDynamicの存在を取っ払ったのでこっち使ってる処は、親子関係が絡むデータがなくなった
	 * -> 親子関係が絡むかの判定はやっぱりレイアウトでを引き渡すほうがいいかもしれないから、現状維持している
	 */

	public virtual void updateTouchInfo( bool touch, MyTouchInfo info, Layout root_lay, string id )
	{
		// Same state machine as the ViewBase overload, but the hit test compares the touched
		// layout by reference and the id as a string, so entries need no resolved view to be hit.
		if( m_CbCnt > 0 ) return;

		if( m_is_enable == false ) {
			for (int i = 0; i < m_atri_info.Count; i++)
			{
				m_atri_info[ i ].last_state = m_atri_info[ i ].state;
				m_atri_info[ i ].ResetState();
			}
			return;
		}

		// BaseOverUICに該当する部分
		if( BaseUICStaticFlag.IsBusy() )
		{
			return;
		}

		for(int i = 0; i < m_atri_info.Count; i++)
		{
			m_atri_info[ i ].last_state = m_atri_info[ i ].state;

			if( touch == true )
			{
				bool atari = false;
				if( root_lay == m_layout && id.CompareTo( m_atri_info[ i ].id ) == 0) atari = true;

				if( info.state == eTouchState.BEGAN )
				{
					// ボタンを触った
					if( atari == true ) {
						m_atri_info[ i ].state = eUICTouchState.TouchIn;
						m_atri_info[ i ].is_touch = true;
						ImageButton img = m_atri_info[ i ].view as ImageButton;
						if( img != null ) {
							img.SetState( ImageButton.State.touch, false );
						}
						SetCallbackInit1( eEventType.TouchIn, info );
					} else {
						m_atri_info[ i ].state = eUICTouchState.TouchOut;
						m_atri_info[ i ].is_touch = false;
						ImageButton img = m_atri_info[ i ].view as ImageButton;
						if( img != null ) {
							img.SetState( ImageButton.State.untouch, false );
						}
						SetCallbackInit1( eEventType.TouchOut, info );
					}
				}
				else if( info.state == eTouchState.ENDED ) {
					if( atari == true ){
						if( m_atri_info[ i ].is_touch == true ){
							// 同じ場所でタッチ開始して、そこで終了した
							m_atri_info[ i ].state = eUICTouchState.ReleaseIn;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, true ); //SE用.こうしないとマーカーが反転しない
							}
							SetCallbackInit1( eEventType.ReleaseIn, info );
						} else {
							// 最初のタッチがないので、無視する
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false ); //SE用.こうしないとマーカーが反転しない
							}
							m_atri_info[ i ].ResetState();
						}
					} else {
						if( m_atri_info[ i ].is_touch == true ){
							// 違う場所でタッチ開始して、ここで終了した
							m_atri_info[ i ].state = eUICTouchState.ReleaseOut;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							SetCallbackInit1( eEventType.ReleaseOut, info );
						} else {
							// 違う場所でタッチ開始して、そこで終了した
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}

					}
				}
				else if( (info.state == eTouchState.MOVED) || (info.state == eTouchState.STATIONARY) ) {
					if( atari == true ){
						if( m_atri_info[ i ].is_touch == true ){
							// 押している
							m_atri_info[ i ].state = eUICTouchState.PressIn;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.touch, false );
							}
							// Here PressMove goes through SetCallbackInit1, which fires it at once
							// because only ReleaseIn is parked.
							SetCallbackInit1( eEventType.PressMove, info );
						} else {
							// 無視する
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}

					} else {
						if( m_atri_info[ i ].is_touch == true ){
							// 指が外にずれた
							m_atri_info[ i ].state = eUICTouchState.PressOut;
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							SetCallbackInit1( eEventType.PressMoveOut, info );
						} else {
							// 無視する
							ImageButton img = m_atri_info[ i ].view as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}
					}
				}
			} else {
				//　touchの処理を行わなかった場合はタッチしてるかではなく挙動で強制リリースをかける

				// ボタン上で離した　または　押し続けてたポインタタッチが外された
				if( m_atri_info[ i ].state == eUICTouchState.TouchIn || m_atri_info[ i ].state == eUICTouchState.PressIn ){
					// なんかの理由で通常releaseまでいかなかった場合はここに入る
					m_atri_info[ i ].state = eUICTouchState.ReleaseIn;
					ImageButton img = m_atri_info[ i ].view as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					SetCallbackInit1( eEventType.ReleaseIn, info );

				} else if( m_atri_info[ i ].state == eUICTouchState.PressOut ){
					// なんかの理由で通常releaseまでいかなかった場合はここに入る
					m_atri_info[ i ].state = eUICTouchState.ReleaseOut;
					ImageButton img = m_atri_info[ i ].view as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					SetCallbackInit1( eEventType.ReleaseOut, info );
				} else {
					// 無視する
					ImageButton img = m_atri_info[ i ].view as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					m_atri_info[ i ].ResetState();
				}
			}
		}
	}

	/// 準備→呼び出し
	private void SetCallbackInit2( eEventType type, MyTouchInfo info ){
		// Maps the event type to its simple dispatcher; None and Num match no case and do nothing.
		switch( type ){
		case eEventType.TouchIn:
			eventTouchIn_Simple( info );
			break;
		case eEventType.TouchOut:
			eventTouchOut_Simple( info );
			break;
		case eEventType.PressMove:
			eventPressMove_Simple( info );
			break;
		case eEventType.PressMoveOut:
			eventPressMoveOut_Simple( info );
			break;
		case eEventType.ReleaseIn:
			eventTouchReleaseIn_Simple( info );
			break;
		case eEventType.ReleaseOut:
			eventTouchReleaseOut_Simple( info );
			break;
		}
	}

	/// 遅延してコール場合はコール情報を保存する・排他処理も同時に行う
	private void SetCallbackInit1( eEventType type, MyTouchInfo info )
	{
		/**
		 * ExecEvent_Main_InGameProgressでのfalse,falseに対応するため
		 * ここで例外処理(bool+falseに対応)
		 */
		if( m_CbRateFrm > 0 && type == eEventType.ReleaseIn )
		{
			// Only ReleaseIn is parked, and only after UpdateDelayCallback has set a positive
			// rate. The count starts at 1 and the shared flag records this instance as owner;
			// every other case falls through to immediate dispatch.
			m_CbType = type;
			m_CbInfo = info;
			m_CbCnt = 1;
			BaseUICStaticFlag.SetBusy( this );
			return;
		}
		SetCallbackInit2( type, info );
	}

	public void UpdateDelayCallback( bool uic_update, int frm )
	{
		// The rate is taken anew on each call, so it can change while an event is parked.
		m_CbRateFrm = frm;
		if( m_CbCnt > 0)
		{
			m_CbCnt++;
			// Example with frm 3: parking sets the count to 1, and the next three calls raise it
			// to 2, 3 and 4. The first two fire the frame callback with 2 and 3; the call that
			// reaches 4 fires the ReleaseIn callback, then clears the count and the busy flag.
			if( m_CbCnt > m_CbRateFrm ) {
				// With uic_update false the parked event is dropped rather than fired, but the
				// count and the flag are still cleared.
				if( uic_update == true ) {
					SetCallbackInit2( m_CbType, m_CbInfo );
				}
				m_CbCnt=0;
				BaseUICStaticFlag.UnSetBusy();
			} else {
				if( (uic_update == true)&&(m_CbType==eEventType.ReleaseIn) ) {
					eventTouchReleaseIn_Frame( m_CbInfo, m_CbCnt );
				}
			}
		}
	}

	public void ResetState()
	{
		// Returns every entry to idle; any parked event and the busy flag are left as they are.
		for( int i=0;i < m_atri_info.Count; ++i)
		{
			m_atri_info[i].ResetState();
		}
	}
}
