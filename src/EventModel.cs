/*
 * Serves as the base for JSON-backed models that may be limited in time: it decides whether an
 * item is available now and how long it has left. Raw fields come from the JsonSuperModel getters.
 * The date list, weekday list and daily time window are parsed from strings on first access and
 * then cached. isAvailable checks login, then the event and active flags, then the time window
 * chosen by condition. GetRemainTime calls isAvailable first and then measures the time left to
 * the matching finish time.
 */
using System;
using System.Collections.Generic;
using LitJson;

public abstract class EventModel : JsonSuperModel
{
	/// <summary>
	/// Set from the integer condition field: 0 is DATE, 1 is DOW and 2 is PERIOD.
	/// </summary>
	public enum Condition
	{
		DATE,
		DOW,
		PERIOD
	}

	public class Date
	{
		private int _year;
		private int _month;
		private int _day;

		public Date(int year, int month, int day)
		{
			_year = year;
			_month = month;
			_day = day;
		}

		public int year
		{
			get{ return _year; }
		}

		public int month
		{
			get{ return _month; }
		}

		public int day
		{
			get{ return _day; }
		}
	}

	public class EventTime
	{
		private Time _startTime;
		private Time _finishTime;

		public EventTime(Time startTime, Time finishTime)
		{
			_startTime = startTime;
			_finishTime = finishTime;
		}

		public Time startTime
		{
			get{ return _startTime; }
		}

		public Time finishTime
		{
			get{ return _finishTime; }
		}
	}

	public class Time
	{
		private int _hour;
		private int _minute;

		public Time(int hour, int minute)
		{
			_hour = hour;
			_minute = minute;
		}

		public int hour
		{
			get{ return _hour; }
		}

		public int minute
		{
			get{ return _minute; }
		}
	}

	protected EventModel()
	{
	}

	private List<EventModel.Date> _dateList;
	private List<int> _dayOfWeekList;
	private EventTime _eventTimeData;
	private DateTime _periodFinishTime;

	public int id
	{
		get { return GetInt("id"); }
	}

	public bool isEvent
	{
		get { return GetBool("is_event"); }
	}

	public bool isActive
	{
		get { return GetBool("is_active"); }
	}

	public Condition condition
	{
		// An integer outside 0 to 2 gives an unnamed Condition value, which isAvailable and
		// GetRemainTime handle through their default branches.
		get { return (Condition)Enum.ToObject(typeof(Condition), GetInt("condition")); }
	}

	public string date
	{
		get { return GetString("date"); }
	}

	public List<EventModel.Date> dateList
	{
		get
		{
			// Parsed once from date as comma-separated year/month/day entries; the cache is not
			// rebuilt if the underlying JSON changes later.
			if (_dateList == null)
			{
				_dateList = new List<EventModel.Date>();
				var splitDate = date.Split(',');
				foreach (var d in splitDate)
				{
					var ymd = d.Split('/');
					var year = int.Parse(ymd[0]);
					var month = int.Parse(ymd[1]);
					var day = int.Parse(ymd[2]);

					var datetime = new EventModel.Date(year, month, day);

					_dateList.Add(datetime);
				}
			}
			return _dateList;
		}
	}

	public string dayOfWeek
	{
		get { return GetString("day_of_week"); }
	}

	public List<int> dayOfWeekList
	{
		get
		{
			if (_dayOfWeekList == null)
			{
				// Entries are compared with (int)DayOfWeek, so 0 means Sunday and 6 means
				// Saturday.
				var splitDay = dayOfWeek.Split(',');
				_dayOfWeekList = new List<int>();
				foreach (var d in splitDay)
				{
					_dayOfWeekList.Add(int.Parse(d));
				}
			}
			return _dayOfWeekList;
		}
	}

	public string eventTime
	{
		get { return GetString("event_time"); }
	}

	public EventTime eventTimeData
	{
		get
		{
			if (_eventTimeData == null)
			{
				var time = eventTime;
				// Expects "HH:mm-HH:mm": "10:00-12:30" gives a start of 10:00 and a finish of
				// 12:30, and that window applies to every day the event runs.
				var timeSplit = time.Split('-');
				var startTime = timeSplit[0].Split(':');
				var finishTime = timeSplit[1].Split(':');

				var st = new Time(int.Parse(startTime[0]), int.Parse(startTime[1]));
				var ft = new Time(int.Parse(finishTime[0]), int.Parse(finishTime[1]));
				_eventTimeData = new EventTime(st, ft);
			}
			return _eventTimeData;
		}
	}

	public DateTime periodStartTime
	{
		// Parsed again on every read rather than cached.
		get { return DateTime.Parse(GetString("period_start_time")); }
	}

	public DateTime periodFinishTime
	{
		get { return DateTime.Parse(GetString("period_finish_time")); }
	}
	
	/// <summary>
	/// 残り時間を取得
	/// </summary>
	/// <returns>残り時間文字列</returns>
	public string GetRemainTime()
	{
		var retTime = string.Empty;

		if(!isAvailable())
		{
			return retTime;
		}

		var now = CLTime.TimeManager.GetCurrent();
		DateTime finish;
		switch (condition)
		{
			case Condition.DATE:
				// DATE and DOW both end at today's finish time, because isAvailable has just
				// confirmed that now falls inside today's window.
				finish = new DateTime(now.Year, now.Month, now.Day, eventTimeData.finishTime.hour, eventTimeData.finishTime.minute, 00);
				break;
			case Condition.DOW:
				finish = new DateTime(now.Year, now.Month, now.Day, eventTimeData.finishTime.hour, eventTimeData.finishTime.minute, 00);
				break;
			case Condition.PERIOD:
				finish = periodFinishTime;
				break;
			default:
				return retTime;
		}
		retTime = DiffenceOfTime.DifferFromFuture(finish);

		return ("残り" +retTime);
	}

	public bool isAvailable()
	{
		// The checks run in this order before any time is read: without a login the item is
		// unavailable, a non-event is always available, and an inactive event is unavailable.
		if (!PlayerActivity.instance.isLogin)
			return false;
		if (!isEvent)
			return true;
		if (!isActive)
			return false;
		var now = CLTime.TimeManager.GetCurrent();
		switch (condition)
		{
			case Condition.DATE:
				// Start and finish fall on the listed day itself, so only an entry equal to today
				// can match; both bounds are inclusive to the minute.
				foreach (var d in dateList)
				{
					DateTime start = new DateTime(d.year, d.month, d.day , eventTimeData.startTime.hour, eventTimeData.startTime.minute, 00);
					DateTime finish = new DateTime(d.year, d.month, d.day, eventTimeData.finishTime.hour, eventTimeData.finishTime.minute, 00);
					if (start <= now && now <= finish)
					{
						return true;
					}
				}
				return false;
			case Condition.DOW:
				foreach (var dow in dayOfWeekList)
				{
					// With days "1,3" and a window of 10:00-12:30, a Monday at 11:00 matches and a
					// Monday at 13:00 does not.
					if (dow == (int)now.DayOfWeek)
					{
						DateTime start = new DateTime(now.Year, now.Month, now.Day, eventTimeData.startTime.hour, eventTimeData.startTime.minute, 00);
						DateTime finish = new DateTime(now.Year, now.Month, now.Day, eventTimeData.finishTime.hour, eventTimeData.finishTime.minute, 00);
						if (start <= now && now <= finish)
						{
							return true;
						}
					}
				}
				return false;
			case Condition.PERIOD:
				if (periodStartTime <= now && now <= periodFinishTime)
				{
					return true;
				}
				return false;
			default:
				return false;
		}
	}
}
