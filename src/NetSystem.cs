/*
 * Wraps the encodings used for network data: UTF-8 text to Base64, Deflate compression, lowercase
 * hex SHA-256, and RSA through CipherRsa. InitAll loads both keys from Resources and has to run
 * before ConvEncryptToBase64 or ConvDecryptFromBase64 can use them.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using SelreVio;

/// <summary>
/// 通信データの変換（Base64、圧縮、ハッシュ、RSA暗号）
/// 鍵は Resources の証明書（公開鍵, PEM）と PKCS#12（秘密鍵）から InitAll で読み込む
/// </summary>
public static class NetSystem
{
	/// <summary>
	/// 秘密鍵ファイル（PKCS#12）のパスワード. 呼び出し元はパスワードを渡さないので空文字
	/// </summary>
	private const string PRIVATE_KEY_PASSWORD = "";

	/// <summary>鍵の読み込み（引数は Resources のパス）</summary>
	public static void InitAll( string public_key_path, string private_key_path )
	{
		// Resources.Load yields null for a missing path, so the cast gives null and reading .bytes
		// throws.
		TextAsset public_key = (TextAsset)Resources.Load( public_key_path );
		CipherRsa.InitializePublic( public_key.bytes );

		TextAsset private_key = (TextAsset)Resources.Load( private_key_path );
		CipherRsa.InitializePrivate( private_key.bytes, PRIVATE_KEY_PASSWORD );
	}

	/// <summary>文字列（UTF-8）をBase64へ</summary>
	public static string ConvToBase64( string src )
	{
		return ConvToBase64( Encoding.UTF8.GetBytes( src ) );
	}

	/// <summary>バイト列をBase64へ</summary>
	public static string ConvToBase64( byte[] src )
	{
		return Convert.ToBase64String( src );
	}

	/// <summary>文字列（UTF-8）の圧縮</summary>
	public static void ConvCompress( out byte[] dst, string src )
	{
		dst = Deflate.Compress( Encoding.UTF8.GetBytes( src ) );
	}

	/// <summary>解凍して文字列（UTF-8）へ</summary>
	public static string ConvDecompress( byte[] src )
	{
		return Encoding.UTF8.GetString( Deflate.Decompress( src ) );
	}

	/// <summary>文字列（UTF-8）のSHA-256を16進の小文字で</summary>
	public static string ConvSha256( string src )
	{
		byte[] hash;
		using( SHA256 sha = SHA256.Create() ){
			hash = sha.ComputeHash( Encoding.UTF8.GetBytes( src ) );
		}
		// A SHA-256 hash is 32 bytes, so the builder is sized for exactly 64 characters.
		StringBuilder sb = new StringBuilder( hash.Length * 2 );
		foreach( byte b in hash ){
			// x2 writes each byte as two lowercase hex digits, e.g. 10 becomes 0a.
			sb.Append( b.ToString( "x2" ) );
		}
		return sb.ToString();
	}

	/// <summary>公開鍵で暗号化してBase64へ</summary>
	public static string ConvEncryptToBase64( byte[] src )
	{
		return CipherRsa.EncryptToBase64( src );
	}

	/// <summary>Base64を秘密鍵で復号</summary>
	public static byte[] ConvDecryptFromBase64( ref string src )
	{
		return CipherRsa.DecryptFromBase64( ref src );
	}
}
