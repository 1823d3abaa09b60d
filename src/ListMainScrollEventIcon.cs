/*
 * Icon for the event list. It keeps the event record and shows its remaining time, then looks up
 * the event's track by ID and runs the base icon setup.
 */
using UnityEngine;

public class ListMainScrollEventIcon : ListMainScrollIcon
{
    [SerializeField] UILabel _remainTimeLabel;
    private EventMusicModel _eventMusic;

    public EventMusicModel eventMusic
    {
        get { return _eventMusic; }
    }

    public void SetUp(EventMusicModel data)
    {
        _eventMusic = data;

        _remainTimeLabel.text = data.GetRemainTime();
        Music music = Music.GetDataWithId(data.musicID);
        SetUp(music);
    }
}
