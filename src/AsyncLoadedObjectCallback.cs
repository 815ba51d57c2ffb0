using System;
using UnityEngine;

/// <summary>
/// 非同期ロードしたオブジェクトのコールバック.
/// </summary>
/// <param name="loadedObject">Loaded object.</param>
public delegate void AsyncLoadedObjectCallback(UnityEngine.Object loadedObject);
