/*
 * Base for models that wrap one DataRow and read or write its columns by name through typed
 * getters and setters. Getters log and return a fallback (-1, empty string or false) when the row
 * is null or the key is missing. Setters write straight into the row with no checks, and bools are
 * stored as the ints 1 and 0.
 */
using UnityEngine;

public abstract class SuperModel
{
	protected DataRow	_rowData;
	
	/// <summary>
	/// 初期化
	/// </summary>
	protected SuperModel()
	{
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public SuperModel(DataRow row)
	{
		this._rowData = row;
	}
	
	/// <summary>
	/// intの取得
	/// </summary>
	/// <param name="key">取得したいキー</param>
	protected int GetInt(string key)
	{
		if (this._rowData == null) {
			Debug.LogError("error RowData がnullです。");
			return -1;
		}
		
		if (!this._rowData.ContainsKey(key)) {
			Debug.LogError("error key がないです。");
			return -1;
		}
		
		// A value that is not a boxed int, for example a long or a null, is replaced in the row
		// itself with 0, so every later read of that row sees 0.
		if( !( this._rowData[key] is int ) ) {
			this._rowData[key] = 0;
		}
        
        return (int)this._rowData[key];
	}

	protected float GetFloat(string key)
	{
		if (this._rowData == null) {
			Debug.LogError ("error RowData がnullです。");
			return -1;
		}
		
		if (!this._rowData.ContainsKey (key)) {
			Debug.LogError ("error key がないです。");
			return -1;
		}
		
		// A double is unboxed and then narrowed; anything else is unboxed as float, which throws
		// for a boxed int or long.
		if( this._rowData[key] is double ) {
			return (float)(double)this._rowData [key];
		}

		return (float)this._rowData [key];
	}

	protected double GetDouble(string key)
	{
		if (this._rowData == null || !this._rowData.ContainsKey (key)) {
			Debug.LogError ("error RowData がnullです。");
			return -1;
		}
		
		if (!this._rowData.ContainsKey (key)) {
			Debug.LogError ("error key がないです。");
			return -1;
		}

		return (double)this._rowData [key];
	}
	
	/// <summary>
	/// stringの取得
	/// </summary>
	/// <param name="key">取得したいキー</param>
	protected string GetString(string key)
	{
		if (this._rowData == null || !this._rowData.ContainsKey(key)) {
			Debug.Log("error RowData がnullです。");
			return string.Empty;
		}
		
		if (!this._rowData.ContainsKey(key)) {
			Debug.LogError("error key がないです。");
			return string.Empty;
		}
		
		// A stored null comes back as null, and a non-string value throws InvalidCastException.
		return (string)this._rowData[key];
	}
	
	/// <summary>
	/// boolの取得
	/// </summary>
	/// <param name="key">取得したいキー</param>
	protected bool GetBool(string key)
	{
		if (this._rowData == null || !this._rowData.ContainsKey(key)) {
			Debug.LogError("error RowData がnullです。");
			return false;
		}
		
		if (!this._rowData.ContainsKey(key)) {
			Debug.LogError("error key がないです。");
			return false;
		}

		// Only the int 1 reads as true; 0 or any other int reads as false, and a non-int value
		// throws.
		return (int)this._rowData[key] == 1 ? true: false;
	}
	
	/// <summary>
	/// intのセット
	/// </summary>
	/// <param name="key">指定したいカラム名</param>
	/// <param name="value">指定したいカラム名の値</param>
	protected void SetInt(string key, int value)
	{
		// A null _rowData throws NullReferenceException here, as it does in every setter below.
		this._rowData[key] = value;
	}
	
	/// <summary>
	/// floatのセット
	/// </summary>
	/// <param name="key">指定したいカラム名</param>
	/// <param name="value">指定したいカラム名の値</param>
	protected void SetFloat(string key, float value)
	{
		this._rowData[key] = value;
	}

	protected void SetDouble(string key, double value)
	{
		this._rowData[key] = value;
	}
	
	/// <summary>
	/// stringのセット
	/// </summary>
	/// <param name="key">指定したいカラム名</param>
	/// <param name="value">指定したいカラム名の値</param>
	protected void SetString(string key, string value)
	{
		this._rowData[key] = value;
	}
	
	/// <summary>
	/// boolのセット
	/// </summary>
	/// <param name="key">指定したいカラム名</param>
	/// <param name="value">指定したいカラム名の値</param>
	protected void SetBool(string key, bool value)
	{
		this._rowData[key] = value ? 1 : 0;
	}
}
