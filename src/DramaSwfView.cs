/*
 * Lets a 2D view drive a list of DramaDisp2DSprite entries, each with an OldSprite and an
 * ActSprite. Update passes the view's translation, scale and color to every live sprite and
 * updates it, and Draw queues them on the view's layer and group. The position read on the first
 * Update is kept as a base; unless ShakeChara is true, sprites stay at that base while the view's
 * own position moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class DramaSwfView : ViewBase2
{
	private List<DramaDisp2DSprite>		m_SpriteList;
	private bool m_ShakeChara;
	private bool m_FirstUpdate;
	private Vector2 m_BasePos;

	public DramaSwfView() : base(ViewTemplateItem.ViewType.SWFVIEW)
	{
		m_SpriteList = new List<DramaDisp2DSprite>();
	}

	public DramaDisp2DSprite[] SprList
	{
		get
		{
			// Returns a new array each call, or null when the list is empty.
			if(m_SpriteList != null && 0<m_SpriteList.Count)
			{
				return m_SpriteList.ToArray();
			}

			return null;
		}
	}

	public bool ShakeChara
	{
		get
		{
			return m_ShakeChara;
		}
		set
		{
			m_ShakeChara = value;
		}
	}


	public override void Destroy()
	{
		m_SpriteList = null;
		base.Destroy();
	}
	public override void Clear()
	{
		if(m_SpriteList != null)
		{
			m_SpriteList.Clear();
		}
		base.Clear();
	}


	/// <summary>
	/// 指定のビュー情報をコピーする
	/// </summary>
	public override bool CopyTo(ViewBase2 view)
	{
		DramaSwfView v = view as DramaSwfView;
		if( v != null )
		{
			base.CopyTo(view); // 親は先にコピー

			// The list is assigned by reference, so a copy or DeepClone shares it, and sprites
			// added through one view appear in the other.
			v.m_SpriteList					= m_SpriteList;
			v.m_BasePos						= m_BasePos;
			v.m_FirstUpdate					= m_FirstUpdate;
			v.m_ShakeChara					= m_ShakeChara;

			return true;
		}

		return false;
	}

	/// <summary>
	/// ビューをクローンする
	/// </summary>
	public override ViewBase2 DeepClone()
	{
		DramaSwfView v = new DramaSwfView();
		CopyTo(v);
		return v;
	}

	public override void Update(ref Matrix23 a_ref_parentMtx, ref Color a_ref_parentCol, float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false)
	{
		if(procDisenable == false)
		{
			// A disabled view runs base.Update as disabled and skips the sprite updates below.
			procDisenable = !Enable;
		}
		base.Update(ref a_ref_parentMtx, ref a_ref_parentCol, dt, procDisenable, touchDisenable, sleepflg);

		// The base is read after base.Update, on the first call even when processing is disabled,
		// and it is never refreshed.
		if(m_FirstUpdate == false)
		{
			m_BasePos.x = DrawMtxPosX;
			m_BasePos.y = DrawMtxPosY;
			m_FirstUpdate = true;
		}


		if(procDisenable == false)
		{
			float posX = DrawMtxPosX;
			float posY = DrawMtxPosY;
			// When ShakeChara is false, view movement after the first Update is ignored, but scale
			// and color still follow the view.
			if(!m_ShakeChara) {
				posX = m_BasePos.x;
				posY = m_BasePos.y;
			}

			for(int i = 0;i<m_SpriteList.Count;i++)
			{
				if(m_SpriteList[i] != null)
				{
					// Deleted sprites are skipped but stay in the list until RemoveSprite.
					if(m_SpriteList[i].OldSprite != null && !m_SpriteList[i].OldSprite.IsDelete)
					{
						// このスプライトは2DToolが指定している行列を参照して描画する
						m_SpriteList[i].OldSprite.UseAnimeMatrix = true;
						// 主人公用の特殊な描画モードを解除
						m_SpriteList[i].OldSprite.ReplacedToDotTRSC = false;

						m_SpriteList[i].OldSprite.Translate(posX, posY);
						m_SpriteList[i].OldSprite.Scale(DrawMtxScaleX, DrawMtxScaleY);
						m_SpriteList[i].OldSprite.SetColor(DrawCol);
						m_SpriteList[i].OldSprite.Update();
					}
					if (m_SpriteList[i].ActSprite != null && !m_SpriteList[i].ActSprite.IsDelete)
					{
						// このスプライトは2DToolが指定している行列を参照して描画する
						m_SpriteList[i].ActSprite.UseAnimeMatrix = true;
						// 主人公用の特殊な描画モードを解除
						m_SpriteList[i].ActSprite.ReplacedToDotTRSC = false;

						m_SpriteList[i].ActSprite.Translate(posX, posY);
						m_SpriteList[i].ActSprite.Scale(DrawMtxScaleX, DrawMtxScaleY);
						m_SpriteList[i].ActSprite.SetColor(DrawCol);
						m_SpriteList[i].ActSprite.Update();
					}
				}
			}
		}
	}

	public override void Draw(bool disenable = false)
	{
		if(disenable == false)
		{
			disenable = !Enable;
		}

		// Sprites are queued only when the view is enabled, on screen and in SPRITE draw mode.
		if(!disenable && !IsOutScreen && DrawMode == eDrawMode.SPRITE)
		{
			for(int i = 0;i<m_SpriteList.Count;i++)
			{
				if(m_SpriteList[i] != null)
				{
					if(m_SpriteList[i].OldSprite != null && !m_SpriteList[i].OldSprite.IsDelete)
					{
						m_SpriteList[i].OldSprite.AddSprite(DrawLayer, DrawGroup);
					}

					if(m_SpriteList[i].ActSprite != null && !m_SpriteList[i].ActSprite.IsDelete)
					{
						m_SpriteList[i].ActSprite.AddSprite(DrawLayer, DrawGroup);
					}
				}
			}
		}
	}

	public void AddSprite(DramaDisp2DSprite spr)
	{
		if(m_SpriteList != null)
		{
			// Duplicates are not checked, so one sprite added twice is updated and queued twice
			// per frame.
			m_SpriteList.Add(spr);
		}
	}

	public void RemoveSprite(DramaDisp2DSprite spr)
	{
		if(m_SpriteList != null)
		{
			// Removes only the first matching entry.
			m_SpriteList.Remove(spr);
		}
	}

	public bool IsRegSprite(DramaDisp2DSprite spr)
	{
		if(m_SpriteList != null)
		{
			for(int i = 0;i<m_SpriteList.Count;i++)
			{
				// Compares entries using ==.
				if(m_SpriteList[i] == spr)
				{
					return true;
				}
			}
		}

		return false;
	}
}
