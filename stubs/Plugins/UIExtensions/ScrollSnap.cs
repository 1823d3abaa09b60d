// Stand-in for Unity UI Extensions' ScrollSnapBase, HorizontalScrollSnap and VerticalScrollSnap: pages are the children of the screens container; a page change (GoToScreen, Next/PreviousScreen, a swipe, the next/previous buttons) snaps at once and raises the start, page-changed and end events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class ScrollSnapBase : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable] public class SelectionChangeStartEvent : UnityEvent { }
		[Serializable] public class SelectionPageChangedEvent : UnityEvent<int> { }
		[Serializable] public class SelectionChangeEndEvent : UnityEvent<int> { }

		/// <summary>Swipe distance in pixels that turns a page.</summary>
		protected const float SwipeThreshold = 50f;

		public int StartingScreen;
		/// <summary>Buttons that turn the page, joined when the snap wakes.</summary>
		public GameObject NextButton, PrevButton;
		public SelectionChangeStartEvent OnSelectionChangeStartEvent = new SelectionChangeStartEvent();
		public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
		public SelectionChangeEndEvent OnSelectionChangeEndEvent = new SelectionChangeEndEvent();

		// Read and written directly by the game's pagers.
		public int _currentPage;
		public int _previousPage;
		private Transform _container;

		/// <summary>The pages' parent: the ScrollRect's content, or this object when it has none.</summary>
		public Transform _screensContainer
		{
			get
			{
				if (_container != null) return _container;
				ScrollRect scrollRect = GetComponent<ScrollRect>();
				return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
			}
			set { _container = value; }
		}

		public int CurrentPage { get { return _currentPage; } }

		protected virtual void Awake()
		{
			if (NextButton) NextButton.GetComponent<Button>().onClick.AddListener(NextScreen);
			if (PrevButton) PrevButton.GetComponent<Button>().onClick.AddListener(PreviousScreen);
		}

		protected virtual void Start()
		{
			int count = _screensContainer.childCount;
			_currentPage = _previousPage = count == 0 ? 0 : Mathf.Clamp(StartingScreen, 0, count - 1);
		}

		public void GoToScreen(int screenIndex)
		{
			if (screenIndex < 0 || screenIndex >= _screensContainer.childCount) return;
			OnSelectionChangeStartEvent.Invoke();
			if (screenIndex != _currentPage)
			{
				_previousPage = _currentPage;
				_currentPage = screenIndex;
				OnSelectionPageChangedEvent.Invoke(_currentPage);
			}
			OnSelectionChangeEndEvent.Invoke(_currentPage);
		}

		public void NextScreen() { if (_currentPage < _screensContainer.childCount - 1) GoToScreen(_currentPage + 1); }
		public void PreviousScreen() { if (_currentPage > 0) GoToScreen(_currentPage - 1); }

		public void AddChild(GameObject GO) { AddChild(GO, false); }

		public void AddChild(GameObject GO, bool WorldPositionStays)
		{
			GO.transform.SetParent(_screensContainer, WorldPositionStays);
			UpdateLayout();
		}

		/// <summary>Nothing is laid out; pages keep their order as children.</summary>
		public void UpdateLayout() { }

		public void OnBeginDrag(PointerEventData eventData) { }
		public void OnDrag(PointerEventData eventData) { }

		public void OnEndDrag(PointerEventData eventData)
		{
			Vector2 swipe = eventData.position - eventData.pressPosition;
			float along = IsVertical ? swipe.y : -swipe.x;
			if (along >= SwipeThreshold) NextScreen();
			else if (along <= -SwipeThreshold) PreviousScreen();
		}

		protected virtual bool IsVertical { get { return false; } }
	}

	public class HorizontalScrollSnap : ScrollSnapBase { }

	public class VerticalScrollSnap : ScrollSnapBase
	{
		protected override bool IsVertical { get { return true; } }
	}
}
