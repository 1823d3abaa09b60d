/*
 * Builds random alphanumeric strings with a cryptographic generator. RandomString picks each
 * character by asking NextIndex for a position in the combined digit and letter set, and creates
 * the shared generator on first use.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class CreateAssignKey
{
    private static RandomNumberGenerator _r;

    private static string STR_GROUP_NUMBER = "0123456789";
    private static string STR_GROUP_ALPHABET_LARGE = "ABCDEFGHIJKLNMOPQRSTUVWXYZ";
    private static string STR_GROUP_ALPHABET_SMALL = "abcdefghijklnmopqrstuvwxyz";

    public static string RandomString(int count)
    {
        if (_r == null)
        {
            _r = RandomNumberGenerator.Create();
        }

        // グループ
        string group = STR_GROUP_NUMBER + STR_GROUP_ALPHABET_LARGE + STR_GROUP_ALPHABET_SMALL;
        char[] buf;

        // 結果用
        buf = new char[count];

        // A count of zero returns an empty string.
        for (int i = 0; i < count; i++)
        {
            int dst = NextIndex(group.Length);
            buf[i] = group[dst];
        }

        // 結果を返却
        return new string(buf);
    }

    private static int NextIndex(int max)
    {
        byte[] bytes = new byte[4];
        _r.GetBytes(bytes);
        // Four random bytes become an unsigned 32-bit value reduced modulo max; with the
        // 62-character set, a value of 100 gives index 38, which is 'c'.
        return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)max);
    }
}
