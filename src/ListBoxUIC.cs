/*
 * Treats a set of layouts as list items, each with one hit-test entry, and tracks which item is
 * selected. AddListItem appends a layout and an entry together, so layout_list[i] and
 * m_atri_info[i] describe the same item and must stay aligned. The overridden updateTouchInfo runs
 * the base touch state machine per entry but dispatches every event at once, neither checking the
 * shared busy flag nor parking a release. A completed tap on an item other than the selected one
 * changes the selection and calls the select callback, after which the selected item's button is
 * shown as touched.
 */
using System.Collections.Generic;

public class ListBoxUIC : BaseUIC
{
    protected List<Layout> layout_list = new List<Layout>();

    /*
		*	リストが選択された時のコールバック
		*/
	public delegate void CallEventer( int index );
    /// <summary>
    /// Called with the new selection index; null means no listener.
    /// </summary>
    protected CallEventer list_select_event = null;

    // 直前で選択されていたリスト番号
    private int select_list_no = (-1);

    public ListBoxUIC()
    {
    }

	/// <summary>
	/// Setting this directly changes which item the next updateTouchInfo highlights, without
	/// calling the select callback.
	/// </summary>
	public int SelectListNo
	{
		get{ return select_list_no; }
		set{ select_list_no = value; }
	}

    public CallEventer ListSelectEventCall
    {
        set { this.list_select_event = value; }
    }

	/// リストの情報を追加する
    public void AddListItem(Layout layout, string id)
    {
		// The layout and the entry are added at the same index; the entry's view is still looked
		// up in the base m_layout, which must already be set.
		layout_list.Add( layout );
        SetAtariData( id );
    }

    public void EventListSelect( int index )
    {
        // The callback receives select_list_no, which updateTouchInfo sets to index right before
        // this call, so the two agree.
        if( list_select_event != null )
        {
            list_select_event( select_list_no );
        }
    }

    public override void updateTouchInfo( bool touch, MyTouchInfo info, Layout root_lay, string id )
    {
        // Disabled: entries go idle and the selection highlight is not refreshed.
        if( m_is_enable == false ) {
            for (int i = 0; i < m_atri_info.Count; i++)
            {
                m_atri_info[ i ].last_state = m_atri_info[ i ].state;

                m_atri_info[ i ].ResetState();
            }
            return;
        }

        // Index of the item hit on this call, or -1 when none was.
        int usetouch_list_no = (-1);

        for (int i = 0; i < m_atri_info.Count; i++)
        {
            m_atri_info[i].last_state = m_atri_info[i].state;

			if( touch == true )
			{
                bool atari = false;
                // Hit only when the touched id matches this entry and the touched layout is this
                // item's own layout, so items may share the same id.
                if (id.CompareTo(m_atri_info[i].id) == 0 && root_lay == layout_list[ i ]) atari = true;

				if( info.state == eTouchState.BEGAN )
				{
					// ボタンを触った
                    if (atari == true)
                    {
                        m_atri_info[i].state = eUICTouchState.TouchIn;
                        m_atri_info[i].is_touch = true;
						// Buttons are looked up in the item's layout on every call rather than
						// taken from the entry's cached view.
						ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
						if( img != null ) {
							img.SetState( ImageButton.State.touch, false );
						}
                        usetouch_list_no = i;
                        eventTouchIn_Simple(info);
                    }
                    else
                    {
                        m_atri_info[i].state = eUICTouchState.TouchOut;
                        m_atri_info[i].is_touch = false;
						ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
						if( img != null ) {
							img.SetState( ImageButton.State.untouch, false );
						}
                        eventTouchOut_Simple(info);
                    }
                }
				else if( info.state == eTouchState.ENDED ) {
					if( atari == true ){
						if( m_atri_info[ i ].is_touch == true ){
							// 同じ場所でタッチ開始して、そこで終了した
                            m_atri_info[i].state = eUICTouchState.ReleaseIn;
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
                            usetouch_list_no = i;
                            // Re-tapping the already selected item changes nothing and fires no
                            // select callback.
                            if (select_list_no != usetouch_list_no)
                            {
                                select_list_no = usetouch_list_no;
                                EventListSelect(usetouch_list_no);
                            }
						} else {
							// 最初のタッチがないので、無視する
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}
					} else {
						if( m_atri_info[ i ].is_touch == true ){
							// 違う場所でタッチ開始して、ここで終了した
                            m_atri_info[i].state = eUICTouchState.ReleaseOut;
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
                            eventTouchReleaseOut_Simple(info);
						} else {
							// 違う場所でタッチ開始して、そこで終了した
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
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
                            m_atri_info[i].state = eUICTouchState.PressIn;
                            ImageButton img = layout_list[i].FindViewFromId(m_atri_info[i].id) as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.touch, false );
							}
                            usetouch_list_no = i;
                            eventPressMove_Simple(info);
						} else {
							// 無視する
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
							m_atri_info[ i ].ResetState();
						}

					} else {
						if( m_atri_info[ i ].is_touch == true ){
                            // 指が外にずれた
                            m_atri_info[i].state = eUICTouchState.PressOut;
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
							if( img != null ) {
								img.SetState( ImageButton.State.untouch, false );
							}
                            eventPressMoveOut_Simple(info);
						} else {
							// 無視する
							ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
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
                    m_atri_info[i].state = eUICTouchState.ReleaseIn;
					ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
                    // Forced releases fire at once and never change the selection; only a real
                    // ENDED on the item does that.
                    eventTouchReleaseIn_Simple(info);
				} else if( m_atri_info[ i ].state == eUICTouchState.PressOut ){
					// なんかの理由で通常releaseまでいかなかった場合はここに入る
                    m_atri_info[i].state = eUICTouchState.ReleaseOut;
					ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
                    eventTouchReleaseOut_Simple(info);
				} else {
					// 無視する
					ImageButton img = layout_list[ i ].FindViewFromId( m_atri_info[ i ].id ) as ImageButton;
					if( img != null ) {
						img.SetState( ImageButton.State.untouch, false );
					}
					m_atri_info[ i ].ResetState();
				}
			}
		}

		// With nothing selected yet, no highlight is applied.
		if (select_list_no == (-1)) {
			return;
		}

		// The loop shows every item that is not held as untouched, including the selected one, so
		// this step re-applies the highlight. Example: with items 0 to 2 and item 1 selected,
		// BEGAN on 2 sets usetouch to 2 and takes the first branch. ENDED on 2 then makes 2 the
		// selection, usetouch equals it, and item 2 is lit.
		if((usetouch_list_no!=(-1))&&(usetouch_list_no !=select_list_no)){
			// 直前で選択していたリストを戻す
			ImageButton img = layout_list[ select_list_no ].FindViewFromId( m_atri_info[ usetouch_list_no ].id ) as ImageButton;
			if( img != null ) {
				img.SetState( ImageButton.State.untouch, false );
			}
		}else{
			// 選択しているリストを明るく
			ImageButton img = layout_list[ select_list_no ].FindViewFromId( m_atri_info[ select_list_no ].id ) as ImageButton;
			if( img != null ) {
				img.SetState( ImageButton.State.touch, false );
			}
		}
    }
}
