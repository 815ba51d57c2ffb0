/*
 * Gives each MonoBehaviour type T one shared instance, cached in a static field that is separate
 * for every T. Instance searches the scene when the cache is empty, Create adds a new GameObject
 * carrying T only when that search finds nothing, and OnDestroy empties the cache.
 */
using UnityEngine;

/// <summary>
/// シングルトンパターン
/// </summary>
/// <typeparam name="T">MonoBehaviourを継承した型を指定</typeparam>
class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	//オブジェクトを複数定義できない
	protected static T m_instance;

	/// <summary>
	/// インスタンスを取得する
	/// </summary>
	public static T Instance {
		get {
			//	まだ作成されていない場合は、取得を試みる
			if (m_instance == null) 
			{
				// FindObjectOfType returns null when no active T exists, so the search is repeated
				// on every access until one appears.
				m_instance = (T)FindObjectOfType (typeof(T));
			}

			return m_instance;
		}
	}

    //システムで自動で動く関数
	static SingletonMonoBehaviour ()
	{
	}

    /// <summary>
    /// シングルトンで1個目のオブジェクトを作成
    /// </summary>
    public static T Create()
    {
        if (SingletonMonoBehaviour<T>.Instance != null)
            return SingletonMonoBehaviour<T>.Instance;

        GameObject gameObject = new GameObject();
        m_instance = gameObject.AddComponent<T>();
        gameObject.name = m_instance.name;

        return m_instance;
    }

    public virtual void Awake()
    {
    }



	void OnDestroy ()
	{
		m_instance = null;
	}
}
