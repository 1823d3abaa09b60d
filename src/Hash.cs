/*
 * Computes lowercase hexadecimal SHA-256 digests of UTF-8 strings or raw bytes and checks a string
 * against an expected digest; the string overload and CheckHash both go through the byte overload.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Hash.
/// </summary>
public class Hash {

    public Hash() {

    }

    /// <summary>
    /// 文字列のHashをSHA256で作成する
    /// </summary>
    /// <returns>作成されたハッシュ</returns>
    /// <param name="data">ハッシュ値作る文字列</param>
    public static string HashingBySHA256(string data)
    {
		byte[] byteValue = Encoding.UTF8.GetBytes (data);
		string result = HashingBySHA256 (byteValue);
		return result;
    }

	/// <summary>
	/// byte配列からなるハッシュをSHA256で作成する
	/// </summary>
	/// <returns>作成されたハッシュ</returns>
	/// <param name="byteValue">ハッシュ値を作成するbyte配列</param>
	public static string HashingBySHA256(byte[] byteValue)
	{
		SHA256 sha256 = new SHA256CryptoServiceProvider ();
		byte[] byteResult = sha256.ComputeHash (byteValue);
		var sb = new System.Text.StringBuilder();
		foreach ( var b in byteResult ) {
			// "x2" writes two lowercase hex digits per byte, e.g. 0x0A as "0a", so the result is
			// always 64 characters.
			sb.Append (b.ToString("x2"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// ハッシュを検証する
	/// </summary>
	/// <returns>検証結果</returns>
	/// <param name="data">文字列</param>
	/// <param name="hashValue">検証するハッシュ値</param>
	public static bool CheckHash(string data, string hashValue) {
		string createHash = HashingBySHA256( data );
		// The comparison is ordinal and case-sensitive, so an uppercase digest of the same data
		// would not match.
		if (hashValue == createHash) {
			return true;
		}
		return false;
	}
}
