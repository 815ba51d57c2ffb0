/*
 * AbsoluteLayout is a container view that keeps an ordered list of child views and forwards most
 * operations down the tree, recursing into child layouts and acting directly on leaf views. List
 * order matters: children are drawn first to last, and touch tests scan from last to first, so
 * later-added views take touches first. In a frame, UpdateAll pushes this layout's computed matrix
 * and color down to every child, Draw, GUIDraw and GUITextDraw render, and TouchUpdate or
 * MultiTouchUpdate hit-test and fire the hit image's delegates. When IsOutScreen is true and
 * m_IsChildScreenCheck is on, children are skipped for update, drawing and touch; TextView
 * children are still drawn in 3D mode.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/******************************************************************************
 * class
 ******************************************************************************/
/// <summary>
/// 絶対座標にViewを配置できるLayout
/// </summary>
public class AbsoluteLayout : ViewBase 
{	
	
	/// <summary>
	/// 子ビュー
	/// </summary>
	protected List<ViewBase> m_List = new List<ViewBase>();
	
	/// <summary>
	/// 子供のImageView等にチェックが必要か
	/// </summary>
	protected bool		m_IsChildScreenCheck	= true;
	
	/******************************************************************************
	 * コンストラクタ
	 ******************************************************************************/
	/// <summary>
	/// コンストラクター
	/// </summary>
	public AbsoluteLayout() :base()
	{

	}

	/******************************************************************************
	 * メソッドデリゲート
	 ******************************************************************************/
	public delegate void OnFunction(ViewBase view);

	/******************************************************************************
	 * アクセス
	 ******************************************************************************/
	/// <summary>
	/// 子ビュー配列
	/// </summary>
	public List<ViewBase> GetList { 
		// Returns the list itself, not a copy, so views added through it do not get their Parent
		// set as AddView does.
		get{ return m_List; }
	}

	/// <summary>
	/// 子供のImageView等にチェックが必要か
	/// </summary>
	public bool IsChildScreenCheck 
	{
		get { return m_IsChildScreenCheck; }
		// Turning this off makes an off-screen layout still update, draw and hit-test its
		// children; UpdateAll, Draw, GUIDraw, GUITextDraw, TouchUpdate, CheckTouch and
		// ChkCursorOver all read it.
		set { m_IsChildScreenCheck = value; }
	}

	/******************************************************************************
	 * メソッド
	 ******************************************************************************/
	/// <summary>
	/// クリア
	/// </summary>
	public override void Clear()
	{
		// Nested layouts are cleared recursively and image and text children are cleared; other
		// child types are only dropped from the list. No child's Parent is reset here.
		foreach(ViewBase child in m_List)
		{
			if( child is AbsoluteLayout )
			{
				((AbsoluteLayout)child).Clear();
			}
			else if(child is ImageView)
			{
				((ImageView)child).Clear();
			}
			else if(child is TextView)
			{
				((TextView)child).Clear();
			}
		}
		
		if(m_List.Count > 0)
		{
			m_List.Clear();
		}
	}

	/// <summary>
	/// 自身のリストをクリア
	/// </summary>
	public void ClearSelf()
	{
		// Unlike Clear, this only empties the list and leaves every child's own state and Parent
		// untouched.
		m_List.Clear();
	}
	
	/// <summary>
	/// アイテムデストラクト
	/// </summary>
	public override void Destroy()
	{
		// Every child is destroyed first, then Clear runs over the same list. A nested layout has
		// already emptied its own list in its Destroy, so the later Clear finds it empty.
		foreach(ViewBase child in m_List)
		{
			child.Destroy();
		}
		
		Clear();
	}
	
	/// <summary>
	/// ビュー追加
	/// </summary>
	public virtual void AddView(ViewBase child){
		// There is no duplicate check, so the same view can be added twice and would then be
		// updated, drawn and hit-tested twice.
		child.Parent = this;
		m_List.Add(child);
	}
	/// <summary>
	/// ビュー挿入
	/// </summary>
	public virtual void InsertView(int index, ViewBase child){
		child.Parent = this;
		// Index follows List.Insert (0 to Count, otherwise ArgumentOutOfRangeException) and
		// decides both draw order and touch priority.
		m_List.Insert(index, child);
	}
	
	/// <summary>
	/// 指定したビューのインデックス取得
	/// </summary>
	public int FindIndexView(ViewBase view)
	{
		// Uses view.Compare as the match predicate and returns the first matching child's index,
		// or -1 when none matches.
		return m_List.FindIndex( view.Compare );
	}
	
	/// <summary>
	/// ビュー削除
	/// </summary>	
	public void RemoveView(ViewBase child){
		// Null is ignored; a view that is not in this list still has its Parent cleared.
		if(child!=null){
			child.Parent = null;
			m_List.Remove(child);
		}
	}
	/// <summary>
	/// テクスチャセッティング
	/// </summary>
	public virtual void SettingTexture(TexUVList a_texuvlist){
	
		//UVデータ
		TexUVList texuv = a_texuvlist;

		// Each image child looks its texture up again by ImageName. Plain image views keep their
		// current texture when the lookup returns null. Nested layouts recurse with the same list.
		foreach(ViewBase child in m_List){
			if(child is ImageView){
				ImageView imview = (ImageView)child;
				
				//テクスチャ情報を最新のデータから取ってくる
				UvData_And_Texture tmpData = texuv.GetUVDataAndTexture(imview.ImageName);
                if (imview is ImageButton)
                {
                    ImageButton imbtn = (ImageButton)imview;
                    if (tmpData != null)
                    {
                        imbtn.SetTexture(tmpData,true);
                    }

                    // The pressed texture is looked up under the image name plus PushTexStr,
                    // reusing tmpData.
                    tmpData = texuv.GetUVDataAndTexture(imview.ImageName + ImageButton.PushTexStr);
                    if (tmpData != null)
                    {
                        imbtn.SetPushTexture(tmpData);
                    }

                    // Buttons are reset to untouch even when neither lookup found a texture.
                    imbtn.SetState(ImageButton.State.untouch, false);
                } 
                else if (tmpData != null) 
                {
                    imview.SetTexture(tmpData,true);
                }
			}
			else if( child is AbsoluteLayout )
			{
				((AbsoluteLayout)child).SettingTexture(a_texuvlist);
			}
		}
	}
	/// <summary>
	/// SWFモーションセッティング
	/// </summary>
	public void SettingSwf(SpriteAnimeManager saManager){
		// Only SwfView children are bound to the manager; nested layouts recurse and other views
		// are ignored.
		foreach(ViewBase child in m_List){
			if(child is SwfView){
				((SwfView)child).SetSpriteAnimFormSwfId(saManager);
			}else if(child is AbsoluteLayout){
				((AbsoluteLayout)child).SettingSwf(saManager);
			}
		}
	}
	
	/// <summary>
	/// 全ての子Viewの座標遷移情報をセットする
	/// </summary>
	public void UpdateAll(ref Matrix23 a_ref_parentMat, ref Color a_ref_parentCol, ViewBase mask=null )
	{
		// A disabled layout skips its own Update and its whole subtree. Update fills m_CurrentMtx
		// and m_CurrentColor, which every child receives as its parent transform, so it must run
		// before the loop.
		if( enabled )
		{
		Update(ref a_ref_parentMat, ref a_ref_parentCol);
		
		// Children are updated when this layout is on screen or when screen checking is off.
		if( !IsOutScreen || !m_IsChildScreenCheck )
		{
			foreach(ViewBase child in m_List) {
				// Inside a ScrollView every child is cast to AbsoluteLayout and gets the scroll
				// view as its mask, so ScrollView children must be layouts or the cast throws.
				if( this is ScrollView )
				{
					((AbsoluteLayout)child).UpdateAll(ref m_CurrentMtx, ref m_CurrentColor, this);
				}
				else if( child is AbsoluteLayout )
				{
					((AbsoluteLayout)child).UpdateAll(ref m_CurrentMtx, ref m_CurrentColor, mask);
				}
				else 
				{
					// Only image children flagged IsMask take the mask that was handed down from
					// an enclosing ScrollView.
					if( mask != null && child is ImageView && (child as ImageView).IsMask )
					{
						(child as ImageView).SetMaskFromView( mask );
					}
					
					child.Update(ref m_CurrentMtx, ref m_CurrentColor);
				}
			}
		}
		}
	}
	
	/// <summary>
	/// アニメーションを初期化する
	/// </summary>
	public void InitAllAnimation()
	{
		// The layout initialises itself before its children, and nested layouts recurse.
		InitAnimation();
		
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).InitAllAnimation();
			}else {
				child.InitAnimation();
			}
		}
	}
	
	/// <summary>
	/// 全ての子Viewのアニメーションをアップデートする
	/// </summary>
	public void UpdateAllAnimation(float dt)
	{
		// The same dt reaches every level of the tree unchanged.
		UpdateAnim(dt);
		
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).UpdateAllAnimation(dt);
			}else {
				child.UpdateAnim(dt);
			}
		}	
	}
	
	/// <summary>
	/// 全てのアニメーションを再始動する
	/// </summary>
	public void StartAllAnimation(float time)
	{
		// The same start time is passed to this layout and to every descendant.
		StartAnim(time);
		
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).StartAllAnimation(time);
			}else {
				child.StartAnim(time);
			}
		}
	}
	
	/// <summary>
	/// 全てのアニメーションを停止する
	/// </summary>
	public void StopAllAnimation()
	{
		// Stops this layout first, then every descendant.
		StopAnim();
		
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).StopAllAnimation();
			}else {
				child.StopAnim();
			}
		}
	}
	
	/// <summary>
	/// 全ての子Viewのアニメーションの終了チェックをする
	/// </summary>
	public bool CheckAnimation()
	{
		// Returns true as soon as this layout or any descendant reports IsAnimation, and stops
		// searching at the first hit. A disabled layout reports false for its whole subtree, but
		// disabled leaf children are still asked.
		bool ret = false;
		
		if( this.enabled == false )
		{
			return false;
		}
		
		ret = IsAnimation();
		{
			if(!ret) {
				foreach(ViewBase child in m_List) {
					if(child is AbsoluteLayout) {
						ret = (((AbsoluteLayout)child)).CheckAnimation();
						if(ret){
	                    	break;
	                    }
					}
					else {
						ret = child.IsAnimation();
						if(ret){
	                    	break;
	                    }
					}
				}
			}
		}
		
		
		return ret;
	}
	
	/// <summary>
	/// 描画
	/// </summary>
	public override void Draw()
	{
		// Only 3D draw mode draws here. Layout and text children are drawn even when this layout
		// is disabled. Other leaf views are skipped when this layout or its parent layout is
		// disabled.
		if(DrawMode == EDrawMode.d3)
		{
	       	foreach(ViewBase child in m_List) {
				
				// When off screen and screen checking is on, only TextView children are still
				// drawn.
				if( IsOutScreen && m_IsChildScreenCheck )
				{
					if( child is TextView )
					{
						//文字は例外
						child.Draw();
						continue;
					}
					continue;
				}
				
				if(child is AbsoluteLayout || child is TextView) {
					child.Draw();
				}else {
					if(!enabled) {
						continue;
					}
					if(Parent != null && Parent is AbsoluteLayout) {
						if(!Parent.enabled) {
							continue;
						}
					}
					child.Draw();
				}
			}
		}
	}
	/// <summary>
	/// GUIで描画
	/// </summary>
	public override void GUIDraw()
	{
		// Only direct children get GUIDraw; each nested layout applies its own enabled, mode and
		// screen checks.
		if(!enabled){
			return;
		}
		if( DrawMode != ViewBase.EDrawMode.gui )
		{
			return;
		}
		
		//Layoutより呼ばれる
		foreach(ViewBase child in m_List) {
			if( IsOutScreen && m_IsChildScreenCheck ) continue;
			child.GUIDraw();
		}
	}
	
	/// <summary>
	/// 文字だけGUI描画
	/// </summary>
	public void GUITextDraw()
	{
		// Unlike GUIDraw this does not check DrawMode, and it draws only TextView descendants.
		if(!enabled){
			return;
		}
		//Layoutより呼ばれる
		foreach(ViewBase child in m_List) {
			if( IsOutScreen && m_IsChildScreenCheck ) continue;
			if(child is AbsoluteLayout) {
				((AbsoluteLayout)child).GUITextDraw();
			}else {
				if( child is TextView ){
					child.GUIDraw();
				}
			}
		}
	}
	/// <summary>
	/// タッチアップデート
	/// </summary>
	public virtual string TouchUpdate(MyTouchInfo info, ref bool touched, out ViewBase ret_view)
	{
		// Returns the hit view's ID, or an empty string when nothing was hit, and sets touched and
		// ret_view to match.
		string ret = string.Empty;
		
		ViewBase tmp = TouchUpdate(info);
		if(tmp != null)
		{
			ret = tmp.ID;
			touched = true;
		}
		else
		{
			touched = false;
		}
		
		ret_view = tmp;
		return ret;
	}
	
	/// <summary>
	/// タッチアップデート
	/// </summary>
	public virtual ViewBase TouchUpdate(MyTouchInfo info)
	{
		// While the busy flag is set, nothing is hit-tested and no button state is reset.
		if( BaseUICStaticFlag.IsBusy() )
		{
			return null;
		}
		
		float posX	= info.x;
		float posY	= info.y;
		
		ViewBase ret = null;
		
		//this.IsOutScreenを見ることで	投げ銭演出中にButtonが無効化される処理を回避
		
		if(enabled) 
		{
			if( !IsOutScreen || !m_IsChildScreenCheck )
			{
				//前に入れたやつから判定
				for(int i = m_List.Count-1; i >= 0 ; --i) 
				{
					// The loop runs backwards, so the last-added child, drawn on top, is tested
					// first.
					ViewBase child = m_List[i];
					// An image child with zero alpha in currentCol, col or Col is skipped
					// entirely, including the untouch reset.
					if(child is ImageView) {
						//透明度０なら判定しない
						if( child.currentCol.a == 0 || child.col.a == 0 || child.Col.a == 0 )
						{
							continue;
						}
						
						// Once a hit is found, every lower button is reset to untouch, and so is
						// any off-screen button, so its color returns to normal.
						if( ret != null || child.IsOutScreen )
						{
							//判定済みか画面外にあるときはタッチ判定してもしょうがないので外に出る際の処理だけやらせる
							//外に出てればSetTouchColorが動かないので色が戻らなくなる対策
							if( child is ImageButton )
							{
								((ImageButton)child).SetState( ImageButton.State.untouch, false );
							}
							continue;
						}
						else
						{
							ImageView imageView = ((ImageView)child);
							// Only the first hit image fires a delegate, chosen by touch state.
							// MOVED and STATIONARY share the move delegate. Other states fire
							// nothing but still count as a hit.
							if(imageView.IsHit(posX, posY)) 
							{
								ret = child;
								
								switch( info.state )
								{
									case eTouchState.BEGAN:
										if( imageView.onTouchBeginDelegate != null )
										{
											imageView.onTouchBeginDelegate(child, info);
										}
									break;
									
									case eTouchState.MOVED:
									case eTouchState.STATIONARY:
										if( imageView.onTouchMoveDelegete != null )
										{
											imageView.onTouchMoveDelegete(child, info);
										}
									break;
									
									case eTouchState.ENDED:
										if( imageView.onTouchEndDelegete != null )
										{
											imageView.onTouchEndDelegete(child, info);
										}
									break;
								}
							}
						}
					}
					else if(child is AbsoluteLayout)
					{
						// A nested layout is searched only while nothing has been hit; otherwise
						// UntouchUpdate resets the buttons inside it. Children that are neither
						// image nor layout are ignored.
						if( ret == null && (!IsOutScreen || !m_IsChildScreenCheck) )
						{
							//まだ見当たっていないので見てみる
							ret = ((AbsoluteLayout)child).TouchUpdate(info);
						}
						else
						{
							//見つかったのでスキップ
							((AbsoluteLayout)child).UntouchUpdate();
						}
					}
				}
			}
		}
		
		return ret;
	}
	
    /// <summary>
    /// Same as the TouchUpdate wrapper but without returning the hit view.
    /// </summary>
    public virtual String MultiTouchUpdate(MyTouchInfo info, ref bool touched)
    {
        string ret = String.Empty;

        ViewBase tmp = MultiTouchUpdate(info);
        if (tmp != null)
        {
            ret = tmp.ID;
            touched = true;
        }
        else
        {
            touched = false;
        }

        return ret;
    }	

	
	/// <summary>
    /// タッチアップデート
    /// </summary>
    public virtual ViewBase MultiTouchUpdate(MyTouchInfo info)
	{
		// Differs from TouchUpdate: no off-screen or alpha checks, and it returns at the first hit
		// without resetting the remaining buttons.
		if( BaseUICStaticFlag.IsBusy() )
		{
			return null;
		}
		
		float posX	= info.x;
		float posY	= info.y;
		
		ViewBase ret = null;
		
		if(enabled) 
		{
			//前に入れたやつから判定
			for(int i = m_List.Count-1; i >= 0 ; --i) 
			{
				ViewBase child = m_List[i];
				if(child is ImageView) {
					ImageView imageView = ((ImageView)child);
					if(imageView.IsHit(posX, posY)) {
						ret = child;
						
						switch( info.state )
						{
							case eTouchState.BEGAN:
								if( imageView.onTouchBeginDelegate != null )
								{
									imageView.onTouchBeginDelegate(child, info);
								}
							break;
							
							case eTouchState.MOVED:
							case eTouchState.STATIONARY:
								if( imageView.onTouchMoveDelegete != null )
								{
									imageView.onTouchMoveDelegete(child, info);
								}
							break;
							
							case eTouchState.ENDED:
								if( imageView.onTouchEndDelegete != null )
								{
									imageView.onTouchEndDelegete(child, info);
								}
							break;
						}
						
                        return ret;
					}
				}
				else if(child is AbsoluteLayout)
				{
					ret = ((AbsoluteLayout)child).MultiTouchUpdate(info);

					if(ret != null)
						return ret;
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// 未タッチアップデート
	/// </summary>
	public virtual void UntouchUpdate()
	{
		// Resets every button in the enabled subtree to untouch without firing any delegate.
		if(enabled) 
		{
			for(int i = m_List.Count-1; i >= 0 ; --i) 
			{
				ViewBase child = m_List[i];
				if(child is ImageView) {
					if( child is ImageButton )
					{
						((ImageButton)child).SetState( ImageButton.State.untouch, false );
					}
				}
				else if(child is AbsoluteLayout)
				{
					((AbsoluteLayout)child).UntouchUpdate();
				}
			}
		}
	}

    /// <summary>
    /// 当たり判定チェック
    /// </summary>
    public bool CheckTouch(MyTouchInfo info)
    {
        // A pure query that fires no delegates and changes no state. ImageButton is tested before
        // ImageView because a button is also an ImageView, and buttons use IsHitBase instead of
        // IsHit.
        float posX = info.x;
        float posY = info.y;

        if (enabled)
        {
            if (!IsOutScreen || !m_IsChildScreenCheck)
            {
                //前に入れたやつから判定
                for (int i = m_List.Count - 1; i >= 0; --i)
                {
                    ViewBase child = m_List[i];
                    if (child is ImageButton)
                    {
                        ImageButton btn = ((ImageButton)child);
						if (btn.IsHitBase(posX, posY))
                        {
                            return true;
                        }
                    }
                    else if (child is ImageView)
                    {
                        ImageView imageView = ((ImageView)child);
                        if (imageView.IsHit(posX, posY))
                        {
                            return true;
                        }
                    }
                    else if (child is AbsoluteLayout)
                    {
                        bool check = ((AbsoluteLayout)child).CheckTouch(info);
                        if (check == true)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
	/// カーソルが上にあるかどうか
	/// </summary>
	public bool ChkCursorOver(float posx, float posy, string name=null)
	{
		// Every child is visited with no early exit, so each button's hover texture is set on or
		// off. Results from nested layouts are ORed into ret.
		bool ret = false;
		bool skip = false;

		if( enabled == false ) return false;
		if( !IsOutScreen || !m_IsChildScreenCheck )
		{
			//this.IsOutScreenを見ることで	投げ銭演出中にButtonが無効化される処理を回避
		}
		else
		{
			// With skip set, every image child here counts as not hovered, so button hover
			// textures are cleared; nested layouts still apply their own checks.
			skip = true;
		}
		
		{
			ViewBase child;
			ImageView imageView;
			
			int i;
			
			//前に入れたやつから判定
			for(i = m_List.Count-1; i >= 0 ; --i)
			{
				child = m_List[i];
				
				if(child is AbsoluteLayout) {
					ret |= ((AbsoluteLayout)child).ChkCursorOver(posx, posy, name);
				}
				else if(child is ImageView)
				{
					imageView = ((ImageView)child);
					
					// With a name given, images whose ID differs are left untouched.
					if( name != null && imageView.ID != name ) continue;
					
					//スキップフラグが立っていない時にヒットチェック
					if( !skip && imageView.IsHitOnly(posx, posy) ){
						if( child is ImageButton )
						{
							((ImageButton)child).SetCursorOverTexture(true);
						}
						
						ret = true;
					}
					else
					{
						if( child is ImageButton )
						{
							((ImageButton)child).SetCursorOverTexture(false);
						}
					}
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// レイアウト以下にある指定したIDを持つViewを見つける
	/// </summary>
	public ViewBase FindViewFromId(string id)
	{
		ViewBase target = null;
		
		// Depth-first search: each layout checks its own ID before its children, and the first
		// match in list order wins. A null id throws from CompareTo.
		if(id.CompareTo(ID) == 0) 
		{			
			target = this;			
		}
		else
		{
			foreach(ViewBase child in m_List) {
				if(child is AbsoluteLayout) 
				{
					target = (((AbsoluteLayout)child)).FindViewFromId(id);
					
					if(target != null){
						break;
					}
				}
				else 
				{
					if(id.CompareTo(child.ID)==0) 
					{
						target = child;
						break;
					}
				}
			}
		}
		
		return target;
	}
	
	/// <summary>
	/// レイアウト以下にある指定したIDを持つViewを見つける
	/// </summary>
	public View FindViewFromId<View>(string id) where View : ViewBase, new()
	{
		// Returns null when the found view is not of type View.
		View view = FindViewFromId(id) as View;
		
		return view;
	}

	/// <summary>
	/// レイアウト以下にある指定したIDを持つViewを見つける
	/// １つ目のレイアウトのみで判断
	/// </summary>
	public ViewBase FindViewFromId(string id_parent, string id_child)
	{
		ViewBase target = null;
		
		// Only direct child layouts whose ID equals id_parent are searched, and the first one that
		// contains id_child wins.
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout && id_parent.CompareTo(child.ID)==0 ) 
			{
				target = ((AbsoluteLayout)child).FindViewFromId(id_child);
				
				if(target != null){
					break;
				}
			}
		}
		
		return target;
	}
	

	/// <summary>
	/// 再生アニメーションを再構築する
	/// </summary>
	public void SetAllAnimationFromLayout( Layout layout ) {
		//自分自身
		SetAnimationFromLayout(layout);
		
		// This layout is rebuilt first, then every descendant from the same Layout.
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).SetAllAnimationFromLayout(layout);
			}else {
				child.SetAnimationFromLayout(layout);
			}
		}
	}
	
	/// <summary>
	/// モードをセットします
	/// </summary>
	public void SetDrawMode( EDrawMode mode ){
		// Sets the whole subtree; Draw and GUIDraw read this mode.
		DrawMode = mode;
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).SetDrawMode(mode);
			}else {
				child.DrawMode = mode;
			}
		}
	}	
	
	/// <summary>
	/// レイヤーの設定をします
	/// </summary>
	public virtual void SetDrawLayer( Render2DManager.eLayer layer )
	{
		// This layout's own layer is not set, and child types other than image, swf and text views
		// are ignored.
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).SetDrawLayer(layer);
			}else if(child is ImageView){
				((ImageView)child).DrawLayer = layer;
			}else if(child is SwfView){
				((SwfView)child).DrawLayer = layer;
			}else if(child is TextView){
				((TextView)child).DrawLayer = layer;
			}
		}
	}
	
	/// <summary>
	/// スプライトグループをセットします
	/// </summary>
	public virtual void SetDrawGroup( Render2D.SpriteGroupType a_spritegroup_type )
	{
		// Unlike SetDrawLayer, TextView children are not given the group.
		foreach(ViewBase child in m_List) {
			if(child is AbsoluteLayout) {
				(((AbsoluteLayout)child)).SetDrawGroup(a_spritegroup_type);
			}else if(child is ImageView){
				((ImageView)child).DrawGroup = a_spritegroup_type;
			}else if(child is SwfView){
				((SwfView)child).DrawGroup = a_spritegroup_type;
			}
		}
	}
	/// <summary>
	/// このViewにマスクをかける
	/// </summary>
	public void SetViewMask()
	{
		// Uses this layout as the mask for every image and text descendant.
		SetViewMask(this);
	}

	/// <summary>
	/// マスクをかける
	/// </summary>
	public void SetViewMask(ViewBase maskView)
	{
		foreach(ViewBase child in m_List) {
			SetViewMask(maskView, child);
		}
	}

	/// <summary>
	/// マスクをかける
	/// </summary>
	public void SetViewMask(ViewBase maskView, ViewBase view)
	{
		// Nested layouts recurse with the same mask view, so the whole subtree is masked by it.
		if(view is AbsoluteLayout)
		{
			((AbsoluteLayout)view).SetViewMask(maskView);
		}
		else if(view is TextView)
		{
			((TextView)view).SetMaskFromView(maskView);
			((TextView)view).IsMask = true;
		}
		else if(view is ImageView)
		{
			((ImageView)view).SetMaskFromView(maskView);
			((ImageView)view).IsMask = true;
		}
	}

	/// <summary>
	/// マスクをかける
	/// </summary>
	public void SetViewMask(Rect rect)
	{
		// Each image and text descendant gets the same rect and has IsMask turned on.
		foreach(ViewBase view in m_List) {
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).SetViewMask(rect);
			}
			else if(view is TextView)
			{
				((TextView)view).SetMaskRect(rect);
				((TextView)view).IsMask = true;
			}
			else if(view is ImageView)
			{
				((ImageView)view).SetMaskRect(rect);
				((ImageView)view).IsMask = true;
			}
		}
	}

	/// <summary>
	/// マスクをかける
	/// </summary>
	public void SetGUIViewMask(Rect rect)
	{
		// Converts a GUI-space rect into layout space by subtracting AdjustPosition and dividing
		// by AdjustScale. For example, x 110 with offset 10 and scale 2 gives 50, and width 200
		// gives 100. Nested layouts receive the converted rect through SetViewMask and do not
		// convert it again.
		Rect newRect = new Rect( 
		                        (rect.x - SystemManager.AdjustPosition.x) / SystemManager.AdjustScale, 
		                        (rect.y - SystemManager.AdjustPosition.y) / SystemManager.AdjustScale, 
		                        (rect.width / SystemManager.AdjustScale), 
		                        (rect.height / SystemManager.AdjustScale)
		                       );
		foreach(ViewBase view in m_List) {
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).SetViewMask(newRect);
			}
			else if(view is TextView)
			{
				((TextView)view).SetMaskRect(newRect);
				((TextView)view).IsMask = true;
			}
			else if(view is ImageView)
			{
				((ImageView)view).SetMaskRect(newRect);
				((ImageView)view).IsMask = true;
			}
		}
	}

	/// <summary>
	/// マスクを解除する
	/// </summary>
	public void CancelViewMask()
	{
		// Only the IsMask flag is cleared; the stored mask view or rect is not changed here.
		foreach(ViewBase view in m_List) {
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).CancelViewMask();
			}
			else if(view is TextView)
			{
				((TextView)view).IsMask = false;
			}
			else if(view is ImageView)
			{
				((ImageView)view).IsMask = false;
			}
		}
	}

	/// <summary>
	/// 全ての子ビューの補間タイプを設定する
	/// </summary>
	public void SetAllInterpolationType(ViewAnimation.InterpolationType type)
	{
		// Sets the interpolation type on this layout and on every descendant.
		SetInterpolationType(type);

		foreach( ViewBase child in m_List )
		{
			SetInterpolationType(type);
			if( child is AbsoluteLayout )
			{
				((AbsoluteLayout)child).SetAllInterpolationType(type);
			}
			else
			{
				child.SetInterpolationType(type);
			}
		}
	}

	/// <summary>
	/// 目標値を指定してアニメーションする、
	///WHと拡縮情報をセットする前にこちらを呼んでやる必要がある。
	/// </summary>
	public override void SetTargetTransform( ViewTransformData data )
	{
		//preparation 準備
		//LayoutをLayoutクラス等でテクスチャを読み込んでUpdate情報を必要としていないAbsoluteLayout
		if( m_transformData.Width >= 0 || m_transformData.Width >= 0 )
		{
			// The scale is split so the larger of the current and target sizes keeps scale 1. With
			// Width 100 and target 200, data.ScaleX becomes 1 and ScaleX 0.5. With Width 200 and
			// target 100, ScaleX becomes 1 and data.ScaleX 0.5.
			if( Width < data.Width )
			{
				data.ScaleX = 1;
				ScaleX = Width / data.Width;
			}
			else
			{
				ScaleX = 1;
				data.ScaleX = data.Width / Width;
			}
			
			if( Height < data.Height )
			{
				data.ScaleY = 1;
				ScaleY = Height / data.Height;
			}
			else
			{
				ScaleY = 1;
				data.ScaleY = data.Height / Height;
			}

			// The animation base is taken after the scales are adjusted, so the animation starts
			// from the adjusted current transform. When the guard fails, nothing is set, not even
			// through the base call.
			viewAnimation.SetBase(m_transformData);
			
			base.SetTargetTransform(data);
			
		}
	}

	/// <summary>
	/// 文字列の置き換え（プレースホルダ）
	/// </summary>
	public void Replace(TextReplace rep)
	{
		// Only TextView descendants get the replacement.
		foreach(ViewBase child in m_List)
		{
			if(child is AbsoluteLayout)
			{
				((AbsoluteLayout)child).Replace(rep);
			}
			else if(child is TextView)
			{
				((TextView)child).Replace(rep);
			}
		}
	}

	/// <summary>
	/// 子ビューを探索
	/// </summary>
	public void EnumView(System.Type type, OnFunction func)
	{
		// Matches the exact runtime type only, so subclasses are not matched. A nested layout's
		// descendants are visited before the layout itself is tested.
		foreach(ViewBase child in m_List)
		{
			if(child is AbsoluteLayout)
			{
				((AbsoluteLayout)child).EnumView(type, func);
			}
			if(child.GetType() == type)
			{
				func(child);
			}
		}
	}
	/// <summary>
	/// Fades in every TextView in the subtree with its default fade.
	/// </summary>
	public void TextFadeIn()
	{
		foreach(ViewBase view in m_List)
		{
			if(view is TextView)
			{
				TextView v = (TextView)view;
				v.FadeIn();
				
			}
			else if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).TextFadeIn();
			}
		}
	}
	/// <summary>
	/// Passes the same time and color to every TextView in the subtree.
	/// </summary>
	public void TextFadeIn(float time, Color col)
	{
		foreach(ViewBase view in m_List)
		{
			if(view is TextView)
			{
				TextView v = (TextView)view;
				v.FadeIn(time, col);
				
			}
			else if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).TextFadeIn(time, col);
			}
		}
	}
	/// <summary>
	/// Fades out every TextView in the subtree with its default fade.
	/// </summary>
	public void TextFadeOut()
	{
		foreach(ViewBase view in m_List)
		{
			if(view is TextView)
			{
				TextView v = (TextView)view;
				v.FadeOut();
				
			}
			else if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).TextFadeOut();
			}
		}
	}
	public void TextFadeOut(float time, Color col)
	{
		foreach(ViewBase view in m_List)
		{
			if(view is TextView)
			{
				TextView v = (TextView)view;
				v.FadeOut(time, col);
				
			}
			else if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).TextFadeOut(time, col);
			}
		}
	}
	/// <summary>
	/// Only descends through nested layouts and calls nothing on non-layout children.
	/// </summary>
	public void StartTextAutoScroll()
	{
		foreach(ViewBase view in m_List)
		{
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).StartTextAutoScroll();
			}
		}
	}
	public void StopTextAutoScroll()
	{
		foreach(ViewBase view in m_List)
		{
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).StartTextAutoScroll();
			}
		}
	}

	public void ResetScroll()
	{
		foreach(ViewBase view in m_List)
		{
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).StartTextAutoScroll();
			}
		}
	}

	/// <summary>
	/// 子ビューのデフォルト色を変更する
	/// </summary>
	public void SetChildColor(Color col)
	{
		// Only image views in the subtree get the color; layouts and other views keep theirs.
		foreach(ViewBase view in m_List)
		{
			if(view is ImageView)
			{
				view.Col = col;
			}
			else if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).SetChildColor(col);
			}
		}
	}
	
	/// <summary>
	/// 子ビューのデフォルト色を変更する
	/// </summary>
	public void SetAllChildColor(Color col)
	{
		// Every non-layout view in the subtree gets the color; layouts themselves do not.
		foreach(ViewBase view in m_List)
		{
			if(view is AbsoluteLayout)
			{
				((AbsoluteLayout)view).SetAllChildColor(col);
			}
			else
			{
				view.Col = col;
			}
		}
	}

	/// <summary>
	/// 全体コピー
	/// </summary>
	public override void CopyTo(ViewBase view)
	{
		// The target must be an AbsoluteLayout or the cast throws. Its old children are dropped
		// without being destroyed, and then each child is deep-cloned and attached through
		// AddView, so the clones get the target as Parent.
		base.CopyTo(view);
		AbsoluteLayout child = ( AbsoluteLayout )view;
		
		child.m_List.Clear();
		
		foreach(ViewBase view2 in m_List)
		{
			child.AddView( view2.DeepClone() );
		}
	}
	
	public override ViewBase DeepClone()
	{
		// Builds a plain AbsoluteLayout and fills it through CopyTo, so children are cloned
		// recursively by their own DeepClone.
		AbsoluteLayout view = new AbsoluteLayout();
		
		CopyTo( view );
		
		return view;
	}
	
	/// <summary>
	/// 指定したレイアウトがサブにあるかどうか
	/// </summary>
	public AbsoluteLayout ChkSubLayout( AbsoluteLayout layout )
	{
		// Looks only at direct children and returns the one that is the given layout's Parent, or
		// null when there is none or the layout has no Parent.
		foreach( ViewBase child in m_List ){
			if(child is AbsoluteLayout){
				if( child == layout.Parent ){
					return (AbsoluteLayout)child;
				}
			}
		}
		
		return null;
	}
};
