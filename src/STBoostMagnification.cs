/*
 * Master-data row linking how many boost items are consumed to the magnification they give;
 * magnification starts at 1 and count at 0 until the constructor sets them.
 */
using UnityEngine;

/**
 * ブーストアイテム消費量と倍率のデータ
 */
public class STBoostMagnification : STSuperMasterDataModel
{
	public static readonly string TABLE_NAME = "boost_magnification_table";
	private int _consumeCount = 0;
	private int _magnification = 1;

	/**
	 * コンストラクタ
	 */
	public STBoostMagnification(int id, int consumeCount, int magnification) : base(id)
	{
		_consumeCount = consumeCount;
		_magnification = magnification;
	}

	public int consumeCount
	{
		get { return _consumeCount; }
	}

	public int magnification
	{
		get { return _magnification; }
	}
}
