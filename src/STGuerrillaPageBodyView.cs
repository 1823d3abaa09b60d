using CLViews;
using UnityEngine;

/// <summary>
/// Non-generic subclasses let Unity serialize these events.
/// </summary>
public class OnPageChanged : UnityEngine.Events.UnityEvent<int>
{
}

public class OnReachLastPage : UnityEngine.Events.UnityEvent
{
}
