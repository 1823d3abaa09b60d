/*
 * Turns a response body into LitJson data in one static call: a status other than 200 logs and
 * returns null, an e_n_c of 1 decrypts the d field and returns its parse, and any other e_n_c
 * returns the envelope itself.
 */
using System;
using BestHTTP;
using LitJson;
using System.Text;
using UnityEngine;

public class DecryptResponse 
{
    public DecryptResponse(){
    }
    public static JsonData GetData(HTTPResponse response){
        JsonData jd = JsonMapper.ToObject(response.DataAsText);
        int status = (int)(jd["status"]);
        if (status == 200)
        {
            int is_encrypted = (int)(jd["e_n_c"]);
            if (is_encrypted == 1)
            {
                int isVserion2UpUser = 0;
                if (jd.Keys.Contains("enc_status")) {
                    isVserion2UpUser = (int)(jd["enc_status"]);
                }
                string encrypted_data = (string)(jd["d"]);
                // An enc_status of 1 selects NetworkConstants.PRIMARY_KEY, and any other or
                // missing value uses the user-assigned key from the keychain. The decrypted root
                // is returned as it is, without the outer status field.
                if (isVserion2UpUser == 1) {
                    Debug.Log("ok");
                    encrypted_data = Encryption.Decrypt(encrypted_data, NetworkConstants.PRIMARY_KEY);
                }else{
                    string user_assigned_key = CLKeychainNative.GetString (NetworkConstants.USER_ASSIGNED_KEY);
                    Debug.Log("GetData_key loaded");

                    encrypted_data = Encryption.Decrypt(encrypted_data, user_assigned_key);
                }
                jd  = JsonMapper.ToObject(encrypted_data);
            }
        }
        else
		{
			Debug.Log ("DecryptResponse Error status = " + status);
            return null;
		}
        return jd;
    }
}
