/*
 * Checks the game's Encryption helpers without a server. A keyed round trip must give the text
 * back only with the same key. A key encrypted against a PEM public key must be readable by the
 * matching private key.
 */
using System;
using System.Security.Cryptography;
using Xunit;

public class EncryptionTests
{
	[Fact]
	public void AesRoundTripStripsZeroPadding()
	{
		string cipher = Encryption.Encrypt("{\"status\":\"ST200\"}", "primary_key");
		Assert.NotEqual("{\"status\":\"ST200\"}", cipher);
		Assert.Equal("{\"status\":\"ST200\"}", Encryption.Decrypt(cipher, "primary_key"));
		Assert.NotEqual("{\"status\":\"ST200\"}", Encryption.Decrypt(cipher, "other_key"));
	}

	[Fact]
	public void RsaKeyFromPemEncryptsForThePrivateKey()
	{
		using var rsa = RSA.Create(1024);
		// The DER public key is wrapped in PEM armour, so EncriptKey receives a key in the same
		// form as the one the server hands out.
		string pem = "-----BEGIN PUBLIC KEY-----\n" + Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo()) + "\n-----END PUBLIC KEY-----";
		string sent = Encryption.EncriptKey("session-key", pem);
		// Decrypting with PKCS#1 v1.5 padding after base64 decoding only works if EncriptKey uses
		// that padding and encoding.
		byte[] plain = rsa.Decrypt(Convert.FromBase64String(sent), RSAEncryptionPadding.Pkcs1);
		Assert.Equal("session-key", System.Text.Encoding.UTF8.GetString(plain));
	}
}
