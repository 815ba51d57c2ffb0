/*
 * Drives a scroll view from touches on a single hit-test entry that shares the view's id. A press
 * that begins on the view passes its position to SetTouchData. Every move or stationary sample
 * while that press lasts, on or off the view, goes to SetTouchMoveData. Events are dispatched at
 * once through the base dispatchers, with no busy-flag check, no parked release and no button
 * state changes.
 */
using UnityEngine;

public class ScrollbarBaseUIC : BaseUIC
{
	private ScrollView scroll_view = null;
	private string scr_view_id = string.Empty;

	public ScrollbarBaseUIC( Layout layout, string id )
	{
		scr_view_id = id;
		// Assigns through the property, which re-resolves entries (none exist yet) and sets the
		// layout that SetAtariData needs next.
		Layout = layout;
		SetAtariData( scr_view_id );
		// The as cast yields null when the view with that id is not a ScrollView.
		scroll_view = m_layout.FindViewFromId( scr_view_id ) as ScrollView;
	}

	public override void updateTouchInfo( bool touch, MyTouchInfo info, Layout root_lay, string id )
	{
		// Works only with exactly one entry; any other count makes every call a no-op.
		if( m_atri_info.Count != 1 ) return;

		if( m_is_enable == false ) {
			m_atri_info[ 0 ].last_state = m_atri_info[ 0 ].state;
			m_atri_info[ 0 ].ResetState();
			return;
		}

		m_atri_info[0].last_state = m_atri_info[0].state;

		if( touch == true )
		{
			bool atari = false;
			if( id.CompareTo( m_atri_info[ 0 ].id ) == 0 && root_lay == m_layout ) atari = true;

			if( info.state == eTouchState.BEGAN )
			{
				// ボタンを触った
				if( atari == true ) {
					m_atri_info[ 0 ].state = eUICTouchState.TouchIn;
					m_atri_info[ 0 ].is_touch = true;
					scroll_view.SetTouchData( info.x, info.y );
					eventTouchIn_Simple( info );
				} else {
					m_atri_info[ 0 ].state = eUICTouchState.TouchOut;
					m_atri_info[ 0 ].is_touch = false;
					eventTouchOut_Simple( info );
				}
			}
			else if( info.state == eTouchState.ENDED ) {
				if( atari == true ){
					if( m_atri_info[ 0 ].is_touch == true ){
						// 同じ場所でタッチ開始して、そこで終了した
						m_atri_info[ 0 ].state = eUICTouchState.ReleaseIn;
						eventTouchReleaseIn_Simple ( info );
					} else {
						// 最初のタッチがないので、無視する
						m_atri_info[ 0 ].ResetState();
					}
				} else {
					if( m_atri_info[ 0 ].is_touch == true ){
						// 違う場所でタッチ開始して、ここで終了した
						m_atri_info[ 0 ].state = eUICTouchState.ReleaseOut;
						eventTouchReleaseOut_Simple( info );
					} else {
						// 違う場所でタッチ開始して、そこで終了した
						m_atri_info[ 0 ].ResetState();
					}

				}
			}
			else if( (info.state == eTouchState.MOVED) || (info.state == eTouchState.STATIONARY) ) {
				if( atari == true ){
					if( m_atri_info[ 0 ].is_touch == true ){
						// 押している
						m_atri_info[ 0 ].state = eUICTouchState.PressIn;
						scroll_view.SetTouchMoveData( info.x, info.y );
						eventPressMove_Simple( info );
					} else {
						// 無視する
						m_atri_info[ 0 ].ResetState();
					}

				} else {
					if( m_atri_info[ 0 ].is_touch == true ){
						// 指が外にずれた
						m_atri_info[ 0 ].state = eUICTouchState.PressOut;
						// Moves keep feeding the scroll view after the finger leaves it, as long
						// as the press began on it.
						scroll_view.SetTouchMoveData( info.x, info.y );
						eventPressMoveOut_Simple( info );
					} else {
						// 無視する
						m_atri_info[ 0 ].ResetState();
					}
				}
			}
		} else {
			//　touchの処理を行わなかった場合はタッチしてるかではなく挙動で強制リリースをかける

			// ボタン上で離した　または　押し続けてたポインタタッチが外された
			if( m_atri_info[ 0 ].state == eUICTouchState.TouchIn || m_atri_info[ 0 ].state == eUICTouchState.PressIn )
			{
				// なんかの理由で通常releaseまでいかなかった場合はここに入る
				m_atri_info[ 0 ].state = eUICTouchState.ReleaseIn;
				eventTouchReleaseIn_Simple ( info );
			} else if( m_atri_info[ 0 ].state == eUICTouchState.PressOut ){
				// なんかの理由で通常releaseまでいかなかった場合はここに入る
				m_atri_info[ 0 ].state = eUICTouchState.ReleaseOut;
				eventTouchReleaseOut_Simple( info );
			} else {
				// 無視する
				m_atri_info[ 0 ].ResetState();
			}
		}
	}
}
