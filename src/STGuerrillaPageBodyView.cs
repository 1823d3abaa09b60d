/*
 * Serializable UnityEvent types for a page index change and for reaching the last page.
 */
using CLViews;
using UnityEngine;

[System.Serializable]
public class OnPageChanged : UnityEngine.Events.UnityEvent<int>
{
}

[System.Serializable]
public class OnReachLastPage : UnityEngine.Events.UnityEvent
{
}
