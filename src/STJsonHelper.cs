/*
 * Reads typed values out of LitJson JsonData by key. Any exception from the key lookup or the type
 * conversion is logged as an error, and the caller's default is returned. A missing key or a value
 * of an unexpected JSON type therefore never reaches the caller as an exception, only as the
 * default plus a log entry.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;


public class STJsonHelper
{
	public STJsonHelper()
    {

    }

	public static JsonData getJson(JsonData json, string key, JsonData defaultValue = null)
    {
        try {
            return json[key];
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }


    public static string getString(JsonData json, string key, string defaultValue = "")
    {
        try {
            var value = json[key];
            // Only getString checks for a null value, returning the default without logging
            // anything.
            if (value == null)
                return defaultValue;
            return (string)value;
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }


    public static int getInt(JsonData json, string key, int defaultValue = 0)
    {
        try {
            return (int)json[key];
        } catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }


    public static long getLong(JsonData json, string key, long defaultValue = 0)
    {
        try {
            return (long)json[key];
        } catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }


    public static float getFloat(JsonData json, string key, float defaultValue = 0f)
    {
        try {
            // JsonData offers no float conversion, so the value is read as a double and then
            // narrowed, which can lose precision; for example, 0.1 becomes the nearest float.
            return (float)(double)json[key];
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }


    public static double getDouble(JsonData json, string key, double defaultValue = 0)
    {
        try {
            return (double)json[key];
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }


    public static bool getBool(JsonData json, string key, bool defaultValue = false)
    {
        try {
            return (bool)json[key];
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
        return defaultValue;
    }
}
