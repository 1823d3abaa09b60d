using System;
using CLViews;
using UnityEngine;

/// <summary>
/// Represents one day cell of a month calendar. Setup marks a day that has a result: it shows a
/// medal or ranking text and stores the result id. SetupRemainderDay marks a day without a result:
/// it stores the date and sets the id to -1. On click, the id picks the route: a known result goes
/// through its id, otherwise the stored date is sent to the calendar scene controller.
/// </summary>
public class STDayButtonView : CLUIComponentView
{
	[SerializeField]
	GameObject _notPlayBackImage;
	[SerializeField]
	GameObject _playBackImage;
	[SerializeField]
	GameObject _rankingText;
	[SerializeField]
	GameObject _first;
	[SerializeField]
	GameObject _second;
	[SerializeField]
	GameObject _third;
	[SerializeField]
	GameObject _minHundred;

	private int _dailyChallengeResultId;
    private DateTime _day;
	
	public GameObject notPlayBackImage {
		get {
			return _notPlayBackImage;
		}
		set {
			_notPlayBackImage = value;
		}
	}

	public GameObject playBackImage {
		get {
			return _playBackImage;
		}
		set {
			_playBackImage = value;
		}
	}

	public GameObject rankText {
		get {
			return _rankingText;
		}
		set {
			_rankingText = value;
		}
	}

	public GameObject first {
		get {
			return _first;
		}
		set {
			_first = value;
		}
	}

	public GameObject second {
		get {
			return _second;
		}
		set {
			_second = value;
		}
	}

	public GameObject third {
		get {
			return _third;
		}
		set {
			_third = value;
		}
	}

	public GameObject minHundred {
		get {
			return _minHundred;
		}
		set {
			_minHundred = value;
		}
	}

	public void Setup(int ranking, int id) {
		_dailyChallengeResultId = id;

		// Rankings 1 to 3 show their medal objects. 4 to 100 show the minHundred object plus "Nth"
		// text, so 57 shows "57th". Above 100 only the text is shown. 0 shows the not-played
		// background with the aggregate key. -1 shows the played background with "-". Other
		// negative values show nothing.
		if (ranking == 1) {
			_first.SetActive(true);

		} else if (ranking == 2) {
			_second.SetActive(true);

		} else if (ranking == 3) {
			_third.SetActive(true);

		} else if (ranking > 0 && ranking <= 100) {
			_minHundred.SetActive(true);
			_rankingText.SetActive(true);
			_rankingText.GetComponent<CLTextView>().SetText(ranking + "th");

		} else if (ranking > 100) {
			_rankingText.SetActive(true);
			_rankingText.GetComponent<CLTextView>().SetText(ranking + "th");


		} else if (ranking == 0) {
			_notPlayBackImage.SetActive(true);
			_rankingText.SetActive(true);
			_rankingText.GetComponent<CLTextView>().SetText("LOCALIZATION_CHALLENGE_RANKING_AGGREGATE");

		} else if (ranking == -1) {
			_playBackImage.SetActive(true);
			_rankingText.SetActive(true);
			_rankingText.GetComponent<CLTextView>().text.text = "-";
		}

		// Every positive ranking also shows the played background.
		if (ranking > 0) {
			_playBackImage.SetActive(true);

		}

	}

    public void SetupRemainderDay(DateTime day)
    {
        _day = day;
        _notPlayBackImage.SetActive(true);
        _rankingText.SetActive(true);
        _rankingText.GetComponent<CLTextView>().text.text = "Day" + day.Day;
        // -1 marks a date-only button; a Setup call with id -1 would be routed the same way.
        _dailyChallengeResultId = -1;
    }

    public void OnClickDayButton() {
		// Result days go through the result id; date-only days send the stored date so the canvas
		// can still show it.
		if (_dailyChallengeResultId != -1) {
			SingletonMonoBehaviour <STChallengeCalendarSceneController>.Instance.OnClickDayButton(_dailyChallengeResultId);	
		}
		else {
			SingletonMonoBehaviour <STChallengeCalendarSceneController>.Instance.OnClickFutureDayButton(_day);
		}
	}

	
}
