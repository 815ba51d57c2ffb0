/*
 * Keeps per-type lists of Layout and swfManager objects, registered through one lazily created
 * shared instance, and on ClearCash for a type calls the clear methods of each object registered
 * under it, then empties that type's lists. Types are plain string keys, such as the two constants
 * below, and any other string works as well.
 */
using System.Collections.Generic;


//キャッシュをクリアする対象をタイプごとに登録しておき、まとめてクリアするクラス
public class CashClearManager
{
	/// <summary>
	/// Created on the first read of Instance and reused by every later read.
	/// </summary>
	private static CashClearManager m_Instance;
	
	private Dictionary<string,List<Layout>> m_LayoutClearListDic = new Dictionary<string, List<Layout> >();//このマネージャーのクリア登録リスト
	private Dictionary<string,List<swfManager>> m_SwfClearListDic = new Dictionary<string, List<swfManager> >();//このマネージャーのクリア登録リスト
	
	//タイプをリスト化しておく
	public static readonly string CASHCLEAR_TYPE_SCENE = "SCENE";
	public static readonly string CASHCLEAR_TYPE_EVENT_01 = "EVENT1";
	
	//インスタンス取得
	public static CashClearManager Instance{
		get{
			if( m_Instance == null ){
				m_Instance = new CashClearManager();
				return m_Instance;
			}
			return m_Instance;
		}
	}
	
	//クリアマネージャーに登録する。タイプごとにリストで持っておけるようにする。
	public void AddLayout( Layout layout, string type )
	{
		List<Layout> clear_list = null;
		// The first registration for a type creates its list and later ones append. An object
		// registered twice is kept twice and is cleared twice.
		if( !m_LayoutClearListDic.TryGetValue( type, out clear_list ) ){
			clear_list = new List<Layout>();
			m_LayoutClearListDic.Add( type, clear_list );
		}
		
		clear_list.Add( layout );
	}
	//クリアマネージャーに登録する。タイプごとにリストで持っておけるようにする。
	public void AddSwfManager( swfManager swf, string type )
	{
		List<swfManager> clear_list = null;
		if( !m_SwfClearListDic.TryGetValue( type, out clear_list ) ){
			clear_list = new List<swfManager>();
			m_SwfClearListDic.Add( type, clear_list );
		}
		
		clear_list.Add( swf );
	}
	
	//指定されたタイプの登録分をクリア処理
	public void ClearCash( string type )
	{
		//レイアウトクリアする
		List<Layout> clear_list = null;
		// An unknown type is skipped without error. Each layout gets Destroy and then ClearList,
		// in that order.
		if( m_LayoutClearListDic.TryGetValue( type, out clear_list ) ){
			foreach( Layout layout in clear_list ){
				layout.Destroy();
				layout.ClearList();
			}
			// The list is emptied but its key stays, so a later ClearCash for the same type
			// touches only objects added since, and new registrations reuse this list.
			clear_list.Clear();
		}
		
		//swfクリアする
		List<swfManager> clear_list2 = null;
		if( m_SwfClearListDic.TryGetValue( type, out clear_list2 ) ){
			foreach( swfManager swf in clear_list2 ){
				swf.Clear();
			}
			clear_list2.Clear();
		}
		
	}
	
}
