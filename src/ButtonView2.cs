/*
 * Acts as an image view that behaves like a button, swapping between a normal and a pressed
 * texture and easing a scale value while pressed. UpdateTouch clears and then sets the mouse-over
 * and pressed flags from the base touch state, and Update reads those flags to pick the texture
 * and step the scale. SetTexture records the normal texture in m_BackupUVData so it can be
 * restored after the pressed texture set by SetPushTexture. Turning off MouseOverAnimeFg or
 * ButtonPushAnimeFg makes Update force the matching flag to false.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ボタンView
/// </summary>
public class ButtonView2 : ImageView2
{
	/// <summary>
	/// Suffix appended to an image name to find the pressed texture, as AbsoluteView2.SetTexture
	/// does: "ok" looks up "ok_push".
	/// </summary>
	public static string PushTexStr = "_push";

	// UVデータ（テクスチャ紐付き)
	private UvData_And_Texture 	m_BackupUVData;

	// UVデータ
	private UvData_And_Texture 	m_PushUVData;

	private bool				m_MaskViewFg;

	//マウスオーバーテクスチャを描画するか（フラグがたっていたら描画するが，マウスオーバーのイベントが発生しているわけではない）
	private bool				m_MouseOverAnimeFg;
	//ボタン押し下げテクスチャを描画するか（フラグがたっていたら描画するが，ボタン押し下げイベントが発生しているわけではない）
	private bool                m_ButtonPushAnimeFg = true;

	//ボタン押し下げグループ化
	private bool				m_ButtonPushGroupFg;

	//ボタン押し下げ時のスケール
	private float               m_ButtonScaleAnime;
	//画像自体のタッチチェックを行うか
	private bool                m_TouchImageCheckFg;

	//Androidの戻るボタンを許可するか._View,Actでは使用しない
	private bool				m_BackFg;

	//マウスオーバー
	private bool				m_MouseOverFg;
	//ボタン押し下げ
	private bool                m_ButtonPushFg;

	//自動押し下げテクスチャ描画
	private bool                m_PushImageAutoDispFg = true;

	/// <summary>
	/// The scale starts at 1.0, the resting value Update returns it to after release.
	/// </summary>
	public ButtonView2( )
		: base( ViewTemplateItem.ViewType.BUTTONVIEW )
	{
		m_ButtonScaleAnime			= 1.0f;
	}

	//マスクViewかどうか
	public bool MaskViewFg
	{
		get { return m_MaskViewFg; }
		set { m_MaskViewFg = value; }
	}

	/// <summary>
	/// 押したときに使うTextureにアクセス
	/// </summary>
	public UvData_And_Texture PushUVData
	{
		get { return m_PushUVData; }
	}

	// Androidの戻るボタンを許可するか. ゲーム以外は参照しない
	public bool BackFg
	{
		get { return m_BackFg; }
		set { m_BackFg = value; }
	}

	//マウスオーバーテクスチャを描画するか
	public bool MouseOverAnimeFg
	{
		get { return m_MouseOverAnimeFg; }
		set { m_MouseOverAnimeFg = value;; }
	}

	//ボタン押し下げテクスチャを描画するか
	public bool ButtonPushAnimeFg
	{
		get { return m_ButtonPushAnimeFg; }
		set { m_ButtonPushAnimeFg = value;; }
	}
	
	//ボタン押し下げテクスチャをボタン四角形でグループ化するか
	public bool ButtonPushGroupFg
	{
		get { return m_ButtonPushGroupFg; }
		set { m_ButtonPushGroupFg = value;; }
	}
	
	//画像自体のタッチチェックを行うか
	public bool TouchImageCheckFg
	{
		get { return m_TouchImageCheckFg; }
		set { m_TouchImageCheckFg = value;; }
	}

	//マウスオーバー
	public bool MouseOverFg
	{
		get { return m_MouseOverFg; }
	}

	//ボタン押し下げ
	public bool ButtonPushFg
	{
		get { return m_ButtonPushFg; }
	}

	//ボタン押し下げテクスチャの自動描画を行うか
	public bool PushImageAutoDispFg
	{
		get { return m_PushImageAutoDispFg; }
		set { m_PushImageAutoDispFg = value; }
	}

	public override void Destroy()
	{
		m_BackupUVData = null;
		m_PushUVData = null;

		base.Destroy();
	}
	
	/// <summary>
	/// Clear child VIEW level = 1
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// DeepCopy VIEW
	/// </summary>
	public override bool CopyTo( ViewBase2 view )
	{
		// Copies only into another ButtonView2; for any other type it returns false without
		// calling base, so nothing is copied. The texture references are shared with the copy, not
		// duplicated.
		ButtonView2 v = view as ButtonView2;

		if (v != null)
		{
			base.CopyTo( view );

			v.m_BackupUVData = m_BackupUVData;
			v.m_PushUVData = m_PushUVData;
			v.m_MaskViewFg = m_MaskViewFg;
            v.m_MouseOverAnimeFg = m_MouseOverAnimeFg;
            v.m_ButtonPushAnimeFg = m_ButtonPushAnimeFg;
            v.m_ButtonPushGroupFg = m_ButtonPushGroupFg;
            v.m_TouchImageCheckFg = m_TouchImageCheckFg;
            v.m_BackFg = m_BackFg;
            v.m_MouseOverFg = m_MouseOverFg;
            v.m_ButtonPushFg = m_ButtonPushFg;
            v.m_ButtonScaleAnime = m_ButtonScaleAnime;
            v.m_PushImageAutoDispFg = m_PushImageAutoDispFg;

			return true;
		}

		return false;
	}

	/// <summary>
	/// DeepCopy VIEW
	/// </summary>
	public override ViewBase2 DeepClone()
	{
		ButtonView2 v = new ButtonView2();

		this.CopyTo( ( ViewBase2 )v );

		return v;
	}
	
	/// <summary>
	/// update VIEW
	/// </summary>
	public override void Update(ref Matrix23 a_ref_parentMtx, ref UnityEngine.Color a_ref_parentCol, float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
	{
		if ( procDisenable == false )
		{
			procDisenable = !Enable;
		}

		if ( touchDisenable == false )
		{
			touchDisenable = !TouchEnable;
		}

		// Forcing the flags false here also changes what MouseOverFg and ButtonPushFg report to
		// callers until the next UpdateTouch.
		if ( !m_MouseOverAnimeFg )
		{
			m_MouseOverFg = false;
		}

		if ( !m_ButtonPushAnimeFg )
		{
			m_ButtonPushFg = false;
		}

		//ボタン押し下げの自動描画フラグがたっていて，タッチ状態でない時
		if( touchDisenable == false && m_PushImageAutoDispFg )
		{
			// Steps are per call and not scaled by dt. Pressed, the scale climbs by 0.02 from 1.0
			// until it reaches about 1.06; released, it falls by 0.03 per call and is clamped at
			// 1.0, so 1.06 returns in two calls.
			if( m_PushUVData != null && m_ButtonPushFg )
			{
				//ボタンを押したとき，スケールサイズを大きくする
				if( m_ButtonScaleAnime < 1.06f )
				{
					m_ButtonScaleAnime += 0.02f;
				}

				//テクスチャも変更
				if ( m_PushUVData != null )
				{
					// Calls the base method directly so the override does not run and
					// m_BackupUVData keeps the normal texture.
					base.SetTexture( m_PushUVData, false );
				}
			}
			else
			{
				//ボタンをはなしたとき，スケールサイズを元に戻す
				if( m_ButtonScaleAnime > 1.0f )
				{
					m_ButtonScaleAnime -= 0.03f;
					if( m_ButtonScaleAnime < 1.0f )
					{
						m_ButtonScaleAnime = 1.0f;
					}
				}

				//テクスチャも戻す
				if ( m_BackupUVData != null )
				{
					base.SetTexture( m_BackupUVData, false );
				}
			}
		}

		base.Update( ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg );
	}

	public override void Draw( bool disenable = false )
	{
		base.Draw( disenable );
	}
	
	/// <summary>
	/// UV値設定
	/// </summary>
	public override void SetTexture( UvData_And_Texture uvdata, bool must )
	{
		base.SetTexture( uvdata , must );

		// Read after the base call so the backup holds whatever texture the base actually applied.
		m_BackupUVData = UVData;
	}

	/// <summary>
	/// タッチした時のテクスチャ設定
	/// </summary>
	public void SetPushTexture( UvData_And_Texture uvdata )
	{
		// A null texture is ignored and any earlier pressed texture stays in place.
		if ( uvdata == null )
		{
			return;
		}

		m_PushUVData = uvdata;

		//UVサイズが登録されていなかったら登録しにいく
		if ( ( m_PushUVData.texture != null ) && ( m_PushUVData.texture.name.EndsWith("low") ) )
		{
			//lowエンドだったらサイズとるだけやね
			m_PushUVData.uvlist_height = PushUVData.texture.height;
			m_PushUVData.uvlist_width = PushUVData.texture.width;
		}
	}

	/// <summary>
	/// 点座標(MyTouch座標系)との当たり判定
	/// </summary>
	public override bool IsHitCheck(float x, float y)
	{
		// A hit requires the base rectangle first; TouchImageCheckFg adds a per-pixel test through
		// IsHitTexCol.
		if (base.IsHitCheck(x, y))
		{
			if ( TouchImageCheckFg )
			{
				//画像自体のタッチカラーが閾値以上かどうか
				return IsHitTexCol( x, y );
			}
			else
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// View によるタッチイベントの更新
	/// </summary>
	public override eTouchResult UpdateTouch( MyTouchInfo info, bool active )
	{
		// Both flags are cleared on every call, so they stay true only while the current touch
		// state keeps setting them.
		m_MouseOverFg = false;
		m_ButtonPushFg = false;

		base.UpdateTouch( info, active );

		if ( !TouchEnable )
		{
			return eTouchResult.NEXT;
		}

		// When enabled, the Android back key is reported as a TOUCH_UP on this button and consumes
		// the event.
		if ( m_BackFg )
		{
			if ( TouchInput.GetAndroidBack() )
			{
				this.TouchState = ViewBase2.eTouchState.TOUCH_UP;
				return eTouchResult.FINISH;
			}
		}

		switch ( TouchState )
		{
		case eTouchState.MOUSE_OVER:
			m_MouseOverFg = true;

			return eTouchResult.FINISH;
		case eTouchState.TOUCH:
			m_ButtonPushFg = true;

			return eTouchResult.FINISH;

		case eTouchState.TOUCH_UP:
			return eTouchResult.FINISH;

		case eTouchState.LONG_TOUCH:
			// During long touch and move, the button shows as pressed only while the pointer stays
			// inside the base rectangle; the per-pixel test is not applied.
			if ( base.IsHitCheck( info.x, info.y ) )
			{
				m_ButtonPushFg = true;
			}

			return eTouchResult.FINISH;

		case eTouchState.LONG_TOUCH_UP:
			return eTouchResult.FINISH;

		case eTouchState.MOVE:
			if ( base.IsHitCheck( info.x, info.y ) )
			{
				m_ButtonPushFg = true;
			}

			return eTouchResult.FINISH;

		case eTouchState.NOACTIVE_TOUCH_UP:
			return eTouchResult.FINISH;
		}

		// States not listed above let the event pass on to other views.
		return eTouchResult.NEXT;
	}
}
