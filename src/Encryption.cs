/*
 * Encrypts and decrypts strings with a Rijndael cipher whose key and IV are MD5 digests of
 * strings, and encrypts short values with an RSA public key given as PEM text. Encrypt, Decrypt
 * and DecryptByte get their transforms from GetEnryptor or GetDecryptor. Those take the one shared
 * cipher object from InitEncryptor, set its key and create a transform, so every caller shares the
 * same block size, mode, padding and IV. On the RSA side, the PEM text is parsed with BouncyCastle
 * into .NET RSAParameters, and the ciphertext is returned as Base64.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;

public class Encryption
{
	/// <summary>
	/// Created lazily by InitEncryptor and shared by every caller; each key request overwrites its
	/// Key before creating a transform.
	/// </summary>
	static RijndaelManaged rijndaelManager;
	
	const string IV = "initial_vector";
	const CipherMode mode = CipherMode.CBC;
	const int keysize = 128;
	const int blocksize = 128;

	public static ICryptoTransform GetEnryptor(string key)
	{
		// MD5 always yields 16 bytes, which matches the 128-bit key size set on the cipher.
		byte[] KeyByte = Md5Hash.Get(key);
		
		RijndaelManaged RMCrpto = InitEncryptor();
		RMCrpto.Key = KeyByte;
		return RMCrpto.CreateEncryptor();
	}
	
	public static ICryptoTransform GetDecryptor(string key)
	{
		byte[] KeyByte = Md5Hash.Get(key);
		
		RijndaelManaged RMCrpto = InitEncryptor();
		RMCrpto.Key = KeyByte;
		return RMCrpto.CreateDecryptor();
	}
	public static string Encrypt(string plain, string key)
	{
		ICryptoTransform Encryptor = GetEnryptor(key);
		byte[] encrypt;
		using (var msEncrypt = new MemoryStream())
		{
			using (var csEncrypt = new CryptoStream(msEncrypt, Encryptor, CryptoStreamMode.Write))
			{
				using (var swEncrypt = new StreamWriter(csEncrypt))
				{
					swEncrypt.Write(plain);
				}
				// Read only after the StreamWriter is disposed, because disposing it flushes the
				// final zero-padded block into the memory stream; reading earlier would miss that
				// block.
				encrypt = msEncrypt.ToArray();
			}
		}
		string str = Convert.ToBase64String(encrypt);
		return str;
	}
	
	public static string Decrypt(string encoded_str, string key)
	{
		byte[] base64Decrypt = Convert.FromBase64String(encoded_str);
		ICryptoTransform Decryptor = GetDecryptor(key);
		string plain = null;

		using (var msDecrypt = new MemoryStream(base64Decrypt))
		{
			using (var csDecrypt = new CryptoStream(msDecrypt, Decryptor, CryptoStreamMode.Read))
			{
				using (var srDecrypt = new StreamReader(csDecrypt))
				{
					plain = srDecrypt.ReadToEnd();
				}
			}
		}
		
		// Zero padding leaves trailing NUL characters after decryption: a 20-byte plaintext is
		// encrypted as 32 bytes and decrypts with 12 zero bytes at the end, which are removed
		// here.
		plain = plain.TrimEnd('\0');
		return plain;
	}
	
	public static byte[] DecryptByte(string encoded_str, string key)
	{
		byte[] base64Decrypt  = Convert.FromBase64String(encoded_str);
		// Sized to the ciphertext length, which with zero padding is the plaintext length rounded
		// up to a multiple of 16; bytes the read does not fill stay zero.
		byte[] keyDeplicate = new byte[base64Decrypt.Length];
		ICryptoTransform Decryptor = GetDecryptor(key);

		using (var msDecrypt = new MemoryStream(base64Decrypt))
		{
			using (var csDecrypt = new CryptoStream(msDecrypt, Decryptor, CryptoStreamMode.Read))
			{
				using (var srDecrypt = new StreamReader(csDecrypt))
				{
					srDecrypt.BaseStream.Read(keyDeplicate, 0, keyDeplicate.Length);
				}
			}
		}

		return keyDeplicate;
	}
	
	public static byte[] ConvertKeyToBytes(string key)
	{
		return null;
	}
	
	public static byte[] ConvertToByte(string text)
	{
		byte[] textByte = System.Text.Encoding.GetEncoding("utf-8" ).GetBytes(text);
		int textByteLen = textByte.Length;
		int mod = textByteLen % 16;
		if(mod > 0)
		{
		}

		return System.Text.Encoding.GetEncoding("utf-8" ).GetBytes(text);
	}
	
	public static RijndaelManaged InitEncryptor ()
	{
		// Configured only on the first call; later calls return the same instance, so a change to
		// mode, padding or sizes here affects every encryptor and decryptor.
		if(rijndaelManager == null)
		{
			rijndaelManager = new RijndaelManaged();
			rijndaelManager.BlockSize = blocksize;
			rijndaelManager.KeySize = keysize;
			rijndaelManager.Mode = mode;
			rijndaelManager.Padding = PaddingMode.Zeros;
			// The IV is the MD5 of a fixed constant, giving 16 bytes to match the 128-bit block
			// size.
			byte[] ivByte = Md5Hash.Get(IV);
			rijndaelManager.IV = ivByte;
		}
		
		return rijndaelManager;
	}

	/* RSA公開鍵を使って暗号化する */
	public static string EncriptKey( string value, string pemPublicKey )
	{
		// Imports the modulus and exponent parsed from the PEM text, then encrypts the UTF-8 bytes
		// with PKCS#1 v1.5 padding (the false argument) and returns Base64.
		var rsa = new RSACryptoServiceProvider();
		rsa.ImportParameters( EncryptionPem( pemPublicKey ) );
		
		byte[] valueBytes = System.Text.Encoding.UTF8.GetBytes( value );
		byte[] encriptIV = rsa.Encrypt( valueBytes , false );
		
		return Convert.ToBase64String( encriptIV );
	}

	public static RSAParameters EncryptionPem( string pemFileConent )
	{
		// Removes the armour lines and line breaks so that only the Base64 body of the DER
		// SubjectPublicKeyInfo remains.
		pemFileConent = pemFileConent.Replace("-----BEGIN PUBLIC KEY-----", string.Empty)
			.Replace("-----END PUBLIC KEY-----", string.Empty)
			.Replace("\n", string.Empty)
			.Replace("\r", string.Empty);

		Org.BouncyCastle.Asn1.Asn1Object publicKeyInfo = Org.BouncyCastle.Asn1.Asn1Object.FromByteArray(System.Convert.FromBase64String(pemFileConent));
		Org.BouncyCastle.Asn1.DerSequence seq = (Org.BouncyCastle.Asn1.DerSequence)publicKeyInfo;

		// RSAPublicKeyに対応する部分を取得
		Org.BouncyCastle.Asn1.DerBitString publicKeyBits = (Org.BouncyCastle.Asn1.DerBitString)seq[1]; 
		// The bit string's bytes are themselves a DER RSAPublicKey: a sequence of the modulus
		// followed by the public exponent.
		Org.BouncyCastle.Asn1.DerSequence publicKey = (Org.BouncyCastle.Asn1.DerSequence)Org.BouncyCastle.Asn1.Asn1Object.FromByteArray(publicKeyBits.GetBytes());

		// modulus, exponent
		Org.BouncyCastle.Asn1.DerInteger modulus = (Org.BouncyCastle.Asn1.DerInteger)publicKey[0]; 
		Org.BouncyCastle.Asn1.DerInteger exponent = (Org.BouncyCastle.Asn1.DerInteger)publicKey[1]; 
		
		// The false argument marks these parameters as a public key.
		Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters keyParameters = new Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters(false, modulus.PositiveValue, exponent.PositiveValue);
		
		// RSAParameterに変換
		RSAParameters rsaParams = Org.BouncyCastle.Security.DotNetUtilities.ToRSAParameters(keyParameters);
		return rsaParams;
	}
	public static string GetRsaPublicKey(string pemStr, string assignKey)
	{
		//公開鍵base64文字列

		byte[] pemBytes = System.Convert.FromBase64String(pemStr = pemStr
		                                                  .Replace("-----BEGIN PUBLIC KEY-----", string.Empty)
		                                                  .Replace("-----END PUBLIC KEY-----", string.Empty)
		                                                  .Replace("\n", string.Empty)
		                                                  .Replace("\r", string.Empty));

		RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
		// Follows the same steps as EncriptKey; pemStr was already stripped by the assignment
		// inside the Base64 call, so stripping it again in EncryptionPem changes nothing.
		rsaProvider.ImportParameters(EncryptionPem(pemStr));

		//暗号化
		byte[] data = System.Text.Encoding.UTF8.GetBytes(assignKey); // データをbyte配列に
		byte[] encrypted = rsaProvider.Encrypt(data, false);         // 公開鍵で暗号化

		string encryptedString = System.Convert.ToBase64String(encrypted); // Base-64エンコードに変換
		return encryptedString;
	}
}
