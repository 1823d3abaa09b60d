using System;
using System.Collections.Generic;

namespace UiEffect
{
	/// <summary>
	/// Pool of reusable objects: Get hands out a released object or a new one, Release takes it
	/// back. The optional actions run on each object as it is handed out and as it comes back.
	/// </summary>
	public class UiEffectObjectPool<T> where T : new()
	{
		private readonly Stack<T> _pool = new Stack<T>();
		private readonly Action<T> _onGet;
		private readonly Action<T> _onRelease;

		public UiEffectObjectPool(Action<T> onGet, Action<T> onRelease)
		{
			_onGet = onGet;
			_onRelease = onRelease;
		}

		public T Get()
		{
			T item = _pool.Count == 0 ? new T() : _pool.Pop();
			if (_onGet != null)
			{
				_onGet(item);
			}
			return item;
		}

		public void Release(T item)
		{
			if (_onRelease != null)
			{
				_onRelease(item);
			}
			_pool.Push(item);
		}
	}
}
