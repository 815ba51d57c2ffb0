/*
 * Compresses and decompresses byte arrays with the Ionic.Zlib DeflateStream. Both directions copy
 * input through one static 1024-byte buffer into a DeflateStream wrapped around an in-memory
 * output. Because that buffer is shared, every call uses the same array.
 */
using System.IO;
using Ionic.Zlib;

namespace SelreVio
{
	public static class Deflate
	{
		//解凍
		// .NETのDeflateStreamによる圧縮はRFC 1952に準拠していないため、ionicライブラリを使う必要がある
		// http://dotnetzip.seaslug.org/
		// https://code.google.com/p/dotnetzip/
		
		////////////////////////////////////////////////////////////////////////////////
		////////////////////////////////////////////////////////////////////////////////
		////////////////////////////////////////////////////////////////////////////////
		private static byte[] mTemporaryBuffer = new byte[1024]; // ストリームコピー用のテンポラリバッファ

		/// <summary>
		/// Copies the stream in buffer-sized chunks until Read returns 0, so 2500 input bytes
		/// become writes of 1024, 1024 and 452 bytes.
		/// </summary>
		private static void CopyStream(System.IO.Stream src, System.IO.Stream dst)
		{
			int count = src.Read(mTemporaryBuffer, 0, mTemporaryBuffer.Length);
			while (0 < count) {
				dst.Write(mTemporaryBuffer, 0, count);
				count = src.Read(mTemporaryBuffer, 0, mTemporaryBuffer.Length);
			}
		}

		// 解凍
		public static byte[] Decompress(byte[] compressedData)
		{
			MemoryStream outMmstream = new MemoryStream();
			MemoryStream inMemstream = new MemoryStream(compressedData);

			// In Decompress mode, bytes written into this stream are inflated into outMmstream.
			DeflateStream outZstream = new DeflateStream(outMmstream, CompressionMode.Decompress);
			CopyStream(inMemstream, outZstream);

			byte[] outputData = outMmstream.ToArray();
			return outputData;
		}

		// 圧縮
		public static byte[] Compress(byte[] plainData)
		{
			MemoryStream outMmstream = new MemoryStream();
			MemoryStream inMemstream = new MemoryStream(plainData);
	
			DeflateStream outZstream = new DeflateStream(outMmstream, CompressionMode.Compress);
			CopyStream(inMemstream, outZstream);

			outZstream.Flush();
			// Closing the deflate stream writes the final compressed block, and ToArray still
			// works on the closed MemoryStream.
			outZstream.Close();

			byte[] outputData = outMmstream.ToArray();
			return outputData;
		}

	}
}
