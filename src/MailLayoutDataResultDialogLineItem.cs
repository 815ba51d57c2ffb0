/*
 * Lays out one reward row of the result window as a name text, a count text and an item icon. The
 * result dialog creates each row and passes itself and the row's slot number. GetParentIndex
 * returns that number, and the dialog uses it as the scroll view unit key. InitStart loads the
 * list layout and looks up the three parts, and after that SetDisp_Item either fills them from one
 * reward or hides the row.
 */
using UnityEngine;
using nsComDisp2DScreen;

/*---------------------------------------------------------------------------------------------------------
	報酬一行アイテムレイアウト
---------------------------------------------------------------------------------------------------------*/

public class MailLayoutDataResultDialogLineItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataResultDialogLineItem";
	
	/* ---------------------------------------------------------------- */
	/*	インスタンス.													*/
	/* ---------------------------------------------------------------- */
	private LayoutScreen						m_LayoutScreen;

	/* ---------------------------------------------------------------- */
	/*	会話インターフェース.											*/
	/* ---------------------------------------------------------------- */
	private IMailLayoutDataResultDialogLineItem	m_CallBack;

	/* ---------------------------------------------------------------- */
	/*	ワークデータ.													*/
	/* ---------------------------------------------------------------- */
	private MailTool.MailWorkData				m_WorkData;

	/* ---------------------------------------------------------------- */
	/*	親レイアウト.													*/
	/* ---------------------------------------------------------------- */
	private MailLayoutDataResultDialog			m_Parent;

	/* ---------------------------------------------------------------- */
	/*	情報.															*/
	/* ---------------------------------------------------------------- */
	private int									m_ParentIndex		= -1;

	/* ---------------------------------------------------------------- */
	/*	レイアウト検索結果格納.											*/
	/* ---------------------------------------------------------------- */
	private LayoutTextView						m_Name_LayoutTextView;
	private LayoutTextView						m_Count_LayoutTextView;
	private LayoutImageView						m_Icon_LayoutImageView;

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ.													*/
	/*	※iTween対応.													*/
	/* ---------------------------------------------------------------- */
	public MailLayoutDataResultDialogLineItem(MailTool.MailWorkData a_workdata, MailLayoutDataResultDialog a_parent, int a_index, IMailLayoutDataResultDialogLineItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		// The parent and slot number are stored before the screen exists, and m_ParentIndex keeps
		// -1 only until this assignment.
		this.m_WorkData = a_workdata;
		this.m_Parent = a_parent;
		this.m_ParentIndex = a_index;
		this.InitSetFinishClear();
		// Each row owns its own LayoutScreen on the dialog's layer, keyed by this type's full
		// name.
		this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;

		//コレクター登録.
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/* ---------------------------------------------------------------- */
	/*	メンバ初期化＆終了処理.											*/
	/* ---------------------------------------------------------------- */
	private void InitSetFinishClear()
	{
		// Finishes the three parts by reference. It is used by the constructor, SetFinish and
		// InitStart, so a repeated InitStart does not keep parts from an earlier search.
		InstanceDeleter.SetFinish(ref this.m_Name_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Icon_LayoutImageView);
	}

	/* ---------------------------------------------------------------- */
	/*	レイアウトスクリーン取得.										*/
	/* ---------------------------------------------------------------- */
	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	/* ---------------------------------------------------------------- */
	/*	終了設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetFinish()
	{
		// The screen is finished first and the parts after it, in the same order as the dialog.
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	/* ---------------------------------------------------------------- */
	/*	レイアウト入力フラグ設定.										*/
	/* ---------------------------------------------------------------- */
	public void SetInput(bool a_flag)
	{
		this.m_LayoutScreen.SetInput(a_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	絶対無効化イベント設定.											*/
	/* ---------------------------------------------------------------- */
	public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	/*----------------------------------------------------------------*/
	/*	親に居るインデックスを取得.										*/
	/*----------------------------------------------------------------*/
	public int GetParentIndex()
	{
		// Returns the slot number the dialog gave, 0 to 49 for its pool, which SetDisp uses as the
		// key in UnitMode_AddItem.
		return this.m_ParentIndex;
	}

	/* ---------------------------------------------------------------- */
	/*	通信結果はウィンドウ初期化用処理開始.							*/
	/* ---------------------------------------------------------------- */
	public void InitStart()
	{
		this.InitSetFinishClear();

		// Loads the row layout from the same texture pack as the dialog, and no sub-layout or
		// collector registration is done here.
		this.m_LayoutScreen.InitStart("win_alart_item_get_list_layout", new string[]{"win_alart_pack"}, new string[]{"win_alart_pack_uvlist"});

		this.m_Name_LayoutTextView		= this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_item_name", true);
		this.m_Count_LayoutTextView		= this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_item_count", true);
		// The icon view is looked up by its default part name, and SetDisp_Item later replaces its
		// UV texture by icon number.
		this.m_Icon_LayoutImageView		= this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "com_item_ico_001", true);
	}

	/* ---------------------------------------------------------------- */
	/*	初期化処理が動いているか.										*/
	/* ---------------------------------------------------------------- */
	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	/* ---------------------------------------------------------------- */
	/*	破棄処理.														*/
	/* ---------------------------------------------------------------- */
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	/* ---------------------------------------------------------------- */
	/*	破棄処理がおわっているか.										*/
	/* ---------------------------------------------------------------- */
	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	/* ---------------------------------------------------------------- */
	/*	通信中ギミック処理実体.											*/
	/* ---------------------------------------------------------------- */
	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	/* ---------------------------------------------------------------- */
	/*	メイン処理.														*/
	/* ---------------------------------------------------------------- */
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;

		//描画の前にライフチェック.
		bool main_end = false;
		// Uses the same life check as the dialog: a phase is ended only when main_end returns
		// false, and ContMain runs in every state.
		switch (this.m_LayoutScreen.GetContMainState(ref main_end))
		{
		//初期化中.
		case LayoutScreen.ContMainState.InitNow:
			//初期化中終了設定.
			if (main_end == false)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		//破棄中.
		case LayoutScreen.ContMainState.DisableNow:
			//破棄中終了設定.
			if (main_end == false)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		//稼働中.
		case LayoutScreen.ContMainState.DispNow:
			break;
		}

		//メイン.
		this.m_LayoutScreen.ContMain(uic_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ用レイアウト別コールバック.						*/
	/* ---------------------------------------------------------------- */
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Returns true for every event without reading it.
		return true;
	}

	/* ---------------------------------------------------------------- */
	/*	レイヤー設定.													*/
	/* ---------------------------------------------------------------- */
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/* ---------------------------------------------------------------- */
	/*	表示設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetDisp_Item(bool a_disp, string a_name, long a_count, long a_icon_itemiconno)
	{
		// Hiding calls only SetDispOff and leaves the texts and icon as they were, and when
		// showing, the SetDisp() result is ignored.
		if (a_disp == false)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp() == true)
		{
		}

		//onの場合.
		if (a_disp == true)
		{
			//表示.
			this.m_Name_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ItemName", a_name);
			// The count is passed as a long to the mail count format. The -1 given to hidden slots
			// never reaches here, because hidden slots take the off branch.
			this.m_Count_LayoutTextView.SetTextFormat(true, "TextFormat_Mail_ItemCount", a_count);
			// The icon comes from the shared com_item_ico_xxx UV texture data, and the entry is
			// selected by the reward's icon number.
			this.m_Icon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), a_icon_itemiconno, true);
		}
		//offの場合.
		else
		{
			//non.
		}
	}
}
