/*
 * Drawable base for named items; name is virtual so subclasses can transform it, as the localized
 * item does.
 */
using UnityEngine;

/**
 * 重要度の高いアイテム達の基底クラス
 * イベント等でもない限りは決して変わることのない重要なアイテムにのみ使用する
 */
public class STSuperItem : STDrawableModel
{
	protected string _name = string.Empty;

	public virtual string name
	{
		get { return _name; }
	}

	public STSuperItem(int id, string name, string imageFileName) : base(id, imageFileName)
	{
		_name = name;
	}
}
