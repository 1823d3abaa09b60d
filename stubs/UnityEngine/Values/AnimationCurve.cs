// Part of the stand-in for the Unity engine: AnimationCurve and Keyframe (Hermite evaluation, clamped ends).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> list = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { if (keys != null) { list.AddRange(keys); Sort(); } }
		public AnimationCurve() { }
		void Sort() => list.Sort((a, b) => a.time.CompareTo(b.time));
		public Keyframe[] keys { get => list.ToArray(); set { list.Clear(); if (value != null) list.AddRange(value); Sort(); } }
		public int length => list.Count;
		public Keyframe this[int index] => list[index];
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe key)
		{
			if (list.Exists(k => k.time == key.time)) return -1;
			list.Add(key); Sort();
			return list.FindIndex(k => k.time == key.time);
		}
		public int MoveKey(int index, Keyframe key) { list.RemoveAt(index); return AddKey(key); }
		public void RemoveKey(int index) => list.RemoveAt(index);
		public float Evaluate(float time)
		{
			if (list.Count == 0) return 0f;
			if (time <= list[0].time) return list[0].value;
			Keyframe last = list[list.Count - 1];
			if (time >= last.time) return last.value;
			for (int i = 0; i < list.Count - 1; i++)
			{
				Keyframe a = list[i], b = list[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
			}
			return last.value;
		}
		public static AnimationCurve Constant(float timeStart, float timeEnd, float value) => Linear(timeStart, value, timeEnd, value);
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			// When both times are equal, Unity's Linear returns a curve with one key. This stub
			// still builds two keys at that same time, and the constructor keeps both because it
			// does not drop duplicate times.
			float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
	}
}
