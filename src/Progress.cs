using System.Threading;

/// <summary>
/// Count of finished steps out of a known total. Steps may be counted from a worker thread.
/// </summary>
public class Progress
{
	private int _total;
	private int _current;

	private Progress(int total)
	{
		_total = total;
	}

	public static Progress Create(int total)
	{
		return new Progress(total);
	}

	public int total
	{
		get { return _total; }
	}

	public int current
	{
		get { return _current; }
	}

	/// <summary>
	/// Finished share from 0 to 1; an empty task counts as finished.
	/// </summary>
	public float rate
	{
		get
		{
			if (_total <= 0)
			{
				return 1f;
			}
			return System.Math.Min(1f, (float)_current / _total);
		}
	}

	public void Next()
	{
		Interlocked.Increment(ref _current);
	}
}
