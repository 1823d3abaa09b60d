/*
 * Base for models backed by one LitJson JsonData object: protected typed setters store values by
 * key, typed getters cast them back, and GetJsonData exposes the live object itself.
 */
using System;
using LitJson;

public abstract class JsonSuperModel
{
	protected JsonData _jsonData;

	public JsonSuperModel (JsonData jd)
	{
		this._jsonData = jd;
	}

	protected JsonSuperModel ()
	{
		// Marks the new data as a JSON object so key-based access works on an empty model.
		_jsonData = new JsonData ();
		_jsonData.SetJsonType (JsonType.Object);
	}

	public JsonData GetJsonData {
		get {
			return this._jsonData;
		}
	}

	protected void SetBool (string key, bool value)
	{
		_jsonData [key] = value;
	}

	protected void SetInt (string key, int value)
	{
		_jsonData [key] = value;
	}

	protected void SetDouble (string key, double value)
	{
		_jsonData [key] = value;
	}

	protected void SetFloat (string key, float value)
	{
		_jsonData [key] = value;
	}

	protected void SetString (string key, string value)
	{
		_jsonData [key] = value;
	}

	protected int GetInt (string key)
	{
		JsonData jsonData = GetJsonData;
		return (int)jsonData [key];
	}

	protected double GetDouble (string key)
	{
		JsonData jsonData = GetJsonData;
		return (double)jsonData [key];
	}

	protected float GetFloat (string key)
	{
		JsonData jsonData = GetJsonData;
		// Reads the stored value as a double and narrows it to float.
		return (float)((double)jsonData [key]);
	}

	protected bool GetBool (string key)
	{
		JsonData jsonData = GetJsonData;
		return (bool)jsonData [key];
	}

	protected string GetString (string key)
	{
		JsonData jsonData = GetJsonData;
		return (string)jsonData [key];
	}
}
