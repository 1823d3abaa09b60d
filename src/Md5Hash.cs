/*
 * Computes MD5 digests of UTF-8 text through one lazily created MD5 instance, returning either 16
 * raw bytes or 32 lowercase hex characters.
 */
using System.Security.Cryptography;
using System.Text;

public class Md5Hash
{
	static MD5 md5;
	
	static MD5 getMd5()
	{
		if(md5 == null)
		{
			md5 = System.Security.Cryptography.MD5.Create();
		}
		
		return md5;
	}
	

	
	public static byte[] Get(string plain)
	{
		byte[] result = getMd5().ComputeHash(System.Text.Encoding.UTF8.GetBytes(plain));
		return result;
	}
	
	public static string GetHashString(string plain)
	{
		byte[] md5byte = Get(plain);

		StringBuilder sb = new StringBuilder();
		foreach (byte b in md5byte)
		{
			// Appends two lowercase hex digits per byte, so 0x0A becomes "0a".
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
}
