/*
 * Keeps one static pool of List<T> for each element type T, handing lists out with Get and taking
 * them back with Release.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UiEffect
{
	/// <summary>
	/// List pool.
	/// </summary>
	public static class UiEffectListPool<T>
	{
		/// <summary>
		/// Each closed generic type has its own pool, so UiEffectListPool&lt;int&gt; and
		/// UiEffectListPool&lt;float&gt; never share lists.
		/// </summary>
		static readonly UiEffectObjectPool<List<T>> s_ListPool = new UiEffectObjectPool<List<T>>(null, l => l.Clear());
		public static List<T> Get()
		{
			return s_ListPool.Get();
		}

		public static void Release(List<T> toRelease)
		{
			s_ListPool.Release(toRelease);
		}
	}
}
