using UnityEngine;
using UnityEngine.Events;

public class STGameHpManager : MonoBehaviour
{

	private int _maxHp;
	private int _currentHp;

	/// <summary>
	/// ゲームオーバーの通知
	/// </summary>
	[SerializeField]
	private UnityEvent _onGameOver = new UnityEvent();

	//ノーダメージモード
	private bool _isNoDamage;

	public bool isNoDamage{

		set{_isNoDamage = value;} 
		get{return _isNoDamage;}
	}



	/// <summary>
	/// Static and mutable, so any change affects every HP manager that calls Setup afterwards.
	/// </summary>
	public static int GAME_MAX_HP = 100;
	public static int MISS_DAMANGE = 10;
	public static int BAD_DAMAGE = 5;

	// Use this for initialization
	void Start () {
	
	}

	public void Setup()
	{
		_maxHp = GAME_MAX_HP;
		_currentHp = _maxHp;
	}


	public void Damage(int num,out bool isChangedHp)
	{
		//ノーダメージモード場合
		//ダメージを受けてもHPは減らさない
		if(_isNoDamage)
		{
			isChangedHp = false;
			return;
		}

		// Since HP is clamped at 0, this check passes after a game over, so a repeated hit at 0
		// does not invoke game over again.
		if(_currentHp<=0)
		{
			isChangedHp = false;
			return;
		}

		//HP減らす
		_currentHp -= num;
		// Clamped to 0 so the displayed HP never goes negative; game over fires on the hit that
		// reaches 0 or below.
		if(_currentHp <=0)
		{
			_currentHp = 0;
			_onGameOver.Invoke();
		}
		isChangedHp = true;
	}

	public int GetMaxHp()
	{
		return _maxHp;
	}

	public int GetCurrentHp()
	{
		return _currentHp;
	}

	/// <summary>
	/// Restores full HP only; it does not reset the no-damage flag.
	/// </summary>
	public void Resurrection()
	{
		_currentHp = _maxHp;
	}
}
