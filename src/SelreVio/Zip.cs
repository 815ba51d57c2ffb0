/*
 * Unity component that extracts every entry of an in-memory zip archive, passing each entry's name
 * and bytes to one callback and then calling a final callback. CreateExtractThread builds a
 * GameObject carrying the component in the Idle state. BeginExtract stores the bytes and
 * callbacks, sets Unzipping and starts a coroutine that handles one entry per frame and ends in
 * Unzipped. The caller polls isUnzipped or waits for the final callback, then calls
 * DeleteExtractThread. SyncExtract runs the same loop in a single call without the component.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Ionic.Zip;

namespace SelreVio
{
	///------------------------------------
	/// Zip 解凍
	///------------------------------------
	public class Zip : MonoBehaviour
	{
		/// レスポンス受け取りデリゲート
		public delegate void UnzippedCallback(string fileName, byte[] unzippedBytes);
		/// <summary>
		/// Called once, after the last entry has been handed out.
		/// </summary>
		public delegate void UnzippedAllCallback();

		/// 現在のステート
		public enum State : int
		{
			Idle,
			Unzipping,
			Unzipped,
		}
		
		/// オブジェクト生成
		public static Zip CreateExtractThread()
		{
			GameObject gameObject = new GameObject("SelreVio.Zip");
			Zip zip = gameObject.AddComponent<Zip>();
			// Initialize runs right after AddComponent, so the state starts as Idle and zipBytes
			// as null.
			zip.Initialize();
			
			return zip;
		}
		
		/// 解凍開始
		public void BeginExtract(byte[] zipBytes_, UnzippedCallback callback, UnzippedAllCallback allCallback)
		{
			state = State.Unzipping;
			
			zipBytes = zipBytes_;

			unzippedCallback = callback;
			unzippedAllCallback = allCallback;

			// The coroutine is started by its name string, so the method must stay named
			// ExecuteExtract.
			StartCoroutine("ExecuteExtract");
		}
		
		/// オブジェクト破棄
		public void DeleteExtractThread()
		{
			// Destroying the whole GameObject also stops the coroutine running on it.
			DestroyObject(gameObject);
		}

		//==============================================================================
		// プロパティ
		//==============================================================================
		/// 解凍中？
		public bool isUnzipping { get { return State.Unzipping == state; } }

		/// 解凍終了
		public bool isUnzipped { get { return State.Unzipped == state; } }

		/// 現在のステート
		public State state {get; private set;}

		/// 扱うデータ
		public byte[] zipBytes {get; private set;}

		/// 解凍コールバック
		public UnzippedCallback unzippedCallback {get; set;}
		/// <summary>
		/// Both callbacks can be replaced during extraction, because each is read only at the
		/// moment it is called.
		/// </summary>
		public UnzippedAllCallback unzippedAllCallback {get; set;}


		//////////////////////////////////////////////////////////////////////
		// アプリケーション
		//////////////////////////////////////////////////////////////////////
		
		/// 初期化
		private void Initialize()
		{
			//==============================================================================
			// メンバ初期化
			//==============================================================================
			state = State.Idle;
			zipBytes = null;
		}
		
		/// 解凍
		private IEnumerator ExecuteExtract() // throws Ionic.Zip.ZipException 
		{
			MemoryStream mstream = new MemoryStream(zipBytes);
			// If reading throws, the coroutine stops and the state stays Unzipping.
			ZipFile zf = ZipFile.Read(mstream);

			// you may also need the Filename property
			foreach (ZipEntry e in zf)
			{
				MemoryStream oMemoryStream  = new MemoryStream();
				// Each entry goes into its own memory stream, so every callback receives a
				// separate array.
				e.Extract(oMemoryStream);
				
				byte[] bytes = oMemoryStream.ToArray();
				oMemoryStream.Close();
				
				if (unzippedCallback != null)
				{
					unzippedCallback(e.FileName, bytes);
				}
				
				// Waits until the next frame, so an archive with N entries takes at least N
				// frames.
				yield return null;
			}
			
			zf.Dispose();
			zf = null;
			
			mstream.Close();
			
			//メモリの集積回収を試みる
			System.GC.Collect();
			// Collecting again after the finalizers run reclaims objects that were freed by those
			// finalizers.
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();

			if (unzippedAllCallback != null) {
				// The final callback runs before the state changes, so isUnzipped is still false
				// inside it.
				unzippedAllCallback();
			}

			state = State.Unzipped;
			
			yield break;
		}


		////////////////////////////////////////////////////////////////////////////////
		// 同期版(非推奨)
		////////////////////////////////////////////////////////////////////////////////

		// 解凍
		public static void SyncExtract(byte[] zipBytes_, UnzippedCallback oneCallback_, UnzippedAllCallback allCallback_) 
		{
			// Extracts the whole archive within the caller's frame and needs no component.
			MemoryStream mstream = new MemoryStream(zipBytes_);
			ZipFile zf = ZipFile.Read(mstream);

			// you may also need the Filename property
			foreach (ZipEntry e in zf)
			{
				MemoryStream oMemoryStream  = new MemoryStream();
				e.Extract(oMemoryStream);
				
				byte[] bytes = oMemoryStream.ToArray();
				oMemoryStream.Close();
				
				if (oneCallback_ != null)
				{
					oneCallback_(e.FileName, bytes);
				}
			}
			
			zf.Dispose();
			zf = null;
			
			mstream.Close();
			
			//メモリの集積回収を試みる
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();

			if (allCallback_ != null) {
				allCallback_();
			}
		}
	}
}
