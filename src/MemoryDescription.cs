/*
 * Stores a random integer in the native keychain under one fixed key and reads it back. CreateKey
 * writes a fresh value from GeneratePassword, and GetKey returns whatever is stored.
 */
using UnityEngine;

public class MemoryDescription {

    public static int GetKey()
    {
        int check = CLKeychainNative.GetInt("vxruY0oVqdjldO4qnMDsUZ0NbOtZLNPBLKEn74IRQXzrCB6KC55qklq2SLG5eg7eZExfIpjGmpcFi1uk8NLtpVmeIcu5Bs2oCRUEo6h6TEG96wST38JV65kc72jqmLIt");

        return check;
    }

    public static void CreateKey()
    {
        CLKeychainNative.SetInt("vxruY0oVqdjldO4qnMDsUZ0NbOtZLNPBLKEn74IRQXzrCB6KC55qklq2SLG5eg7eZExfIpjGmpcFi1uk8NLtpVmeIcu5Bs2oCRUEo6h6TEG96wST38JV65kc72jqmLIt", GeneratePassword());
    }

    public static int GeneratePassword()
    {
        //指定した範囲でランダムな数値を作る
        byte[] bytes = new byte[4];
        new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(bytes);
        // Masking clears the sign bit, giving 0 to int.MaxValue; the modulo then turns only
        // int.MaxValue itself into 0.
        int randNum = (System.BitConverter.ToInt32(bytes, 0) & int.MaxValue) % int.MaxValue;

        return randNum;
    }
}
