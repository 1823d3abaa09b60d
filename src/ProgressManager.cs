using UnityEngine;

/// <summary>
/// Shows the progress of a long load (the master-data import) on a LoadingSliderBar. The loader
/// sets progressOperation and calls NextProgress per step, possibly from a worker thread; the bar
/// is updated on the main thread each frame. It sits in the scene that runs the load.
/// </summary>
public class ProgressManager : MonoBehaviour
{
	public static ProgressManager s_instance = null;

	/// <summary>
	/// The load in progress; null before any.
	/// </summary>
	public static Progress progressOperation = null;

	[SerializeField]
	private LoadingSliderBar _sliderBar;

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	/// <summary>
	/// One more step of the current load is done; without a load nothing is counted.
	/// </summary>
	public void NextProgress()
	{
		if (progressOperation != null)
		{
			progressOperation.Next();
		}
	}

	void Update()
	{
		if (_sliderBar != null && progressOperation != null)
		{
			_sliderBar.progress = progressOperation.rate;
		}
	}
}
