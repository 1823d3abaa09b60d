/*
 * Creates random numeric strings and random lowercase alphanumeric passwords.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;


public class RandomNameManager
{
	static readonly string passwordChars = "0123456789abcdefghijklmnopqrstuvwxyz";

	public static string CreateRandomNum()
	{
		System.Random random = new System.Random();
		// The upper bound is exclusive, so the result is always eight digits, from 10000000 to
		// 99999998.
		int num = random.Next(10000000, 99999999);

		return num.ToString();
	}

	public static string GeneratePassword(int length) 
	{
		StringBuilder builder = new StringBuilder(length);
		using (RandomNumberGenerator random = RandomNumberGenerator.Create())
		{
			byte[] randomBytes = new byte[4];

			for (int i = 0; i < length; i++) 
			{
				random.GetBytes(randomBytes);
				// Four fresh random bytes per character are reduced modulo 36; for example, 100 %
				// 36 = 28 selects 's'. A length of zero returns an empty string.
				int passwordCharsIndex = (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)passwordChars.Length);
				char passwordChar = passwordChars[passwordCharsIndex];
				builder.Append(passwordChar);
			}
		}
		return builder.ToString();
	}
}
