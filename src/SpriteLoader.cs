/*
 * Static wrappers around Resources.Load and LoadAll for single sprites and sprite sheets, with
 * lookups by name or by index. Paths are relative to a Resources folder and have no file
 * extension.
 */
using UnityEngine;
using System;//Array.Find 使うのに必要

//csファイルのパスはResouceフォルダの直接したから始まる
//画像を取得できる Spriteクラスはすべてロードされるので、
//必要なものを必要なタイミングでロードするようにしてください。
public class SpriteLoader : MonoBehaviour {

	public SpriteLoader()
	{

	}

	//パスで決める １枚絵
    public static Sprite LoadSprite(string filePath)
    {
        return Resources.Load<Sprite>(filePath);     
    }

	//パスで決める　スプライトシート
	public static Sprite[] LoadSpriteSheet(string filePath)
	{
		return Resources.LoadAll<Sprite> (filePath);
    }

	//パスと、目的の名前が含まれてるのか情報、2つで決める スプライトシート
	public static Sprite[] LoadSpriteSheet(string filePath, string prefix)
	{
		var sprites = Resources.LoadAll<Sprite> (filePath);
		// Keeps every sprite whose name contains prefix anywhere in it, not only at the start, so
		// "run" matches both "run_01" and "rerun_01".
		return Array.FindAll (sprites, sprite => sprite.name.Contains (prefix));
	}

	//パスと、目的の名前が含まれてるのか情報、2つで決める 
	public static Sprite LoadSpriteInSpriteSheet(string filePath, string spriteName)
	{
		var sprites = Resources.LoadAll<Sprite> (filePath);
		// Returns the first sprite whose name contains spriteName, or null if none does.
		return Array.Find (sprites, sprite => sprite.name.Contains (spriteName));
	}

	//パスと、目的のindex指定 4つに区切ったときの３番目みたいな
	public static Sprite LoadSpriteInSpriteSheet(string filePath, int index)
	{
		var sprites = Resources.LoadAll<Sprite> (filePath);
		// An index outside the sheet throws IndexOutOfRangeException.
		return  sprites [index];
	}

	//スプライトシートのスプライトのみを名前で探す場合（パスで読み込む範囲を指定した後に絞り込み検索するのに使用します）
	public static Sprite GetSpriteByName(Sprite[] sprites, string spriteName){
			return Array.Find (sprites, sprite => sprite.name.Contains (spriteName));
	}

	//スプライトシートのスプライトのみを含むの結果で探す場合（パスで読み込む範囲を指定した後に絞り込み検索するのに使用します）
	public Sprite[] GetSpritesByName(Sprite[] sprites, string prefix)
	{
		// Unlike the other helpers this is an instance method, so it needs a SpriteLoader
		// instance.
		return Array.FindAll (sprites, sprite => sprite.name.Contains (prefix));
	}


}
