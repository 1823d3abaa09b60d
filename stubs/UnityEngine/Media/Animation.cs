// Part of the stand-in for the Unity engine: Animator (parameters, the state last played, and the events its missing clips would
// send, as scenes.txt gives them), animator controllers, AnimationClip (AnimationCurve/Keyframe are in Values/).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public class RuntimeAnimatorController : Object { }
	public class AnimatorOverrideController : RuntimeAnimatorController { }
	public class AnimationClip : Object { }

	public struct AnimatorStateInfo
	{
		internal int nameHash, pathHash;
		internal float time;
		// Clip lengths are not known here: every state counts as one second long.
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == nameHash || h == pathHash; }
		public float length { get { return 1f; } }
		public float normalizedTime { get { return time; } }
	}

	public class Animator : Behaviour
	{
		// The state a layer is in: set by Play; its clock runs with Time.
		class LayerState { public int hash; public string name; public float start, startNormalized; public int sent; }
		// designer values (scenes.txt): the state played when enabled, and "State:Message[:Seconds]" for each event a clip sends (a state's
		// events listed in the order they come)
		string entry;
		string[] events = new string[0];

		readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		// UnscaledTime: its states (and their events) run on while Time.timeScale is 0 (a pause menu's)
		public AnimatorUpdateMode updateMode { get; set; }
		float Now => updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;

		public static int StringToHash(string name)
		{
			// CRC-32 of the UTF-8 name, as the engine hashes state and parameter names.
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			string shortName = stateName ?? "";
			int dot = shortName.LastIndexOf('.');
			if (dot >= 0) shortName = shortName.Substring(dot + 1);
			SetState(StringToHash(shortName), stateName, layer, normalizedTime);
		}
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { SetState(stateNameHash, null, layer, normalizedTime); }

		void SetState(int hash, string name, int layer, float normalizedTime)
		{
			int l = layer < 0 ? 0 : layer;
			LayerState s;
			// the state already playing goes on; one whose clip has played out (its events sent) starts again, as the controller has left it
			bool same = layers.TryGetValue(l, out s) && s.hash == hash && (s.sent == 0 || s.sent < Array.FindAll(events, e => StringToHash(e.Split(':')[0].Trim()) == hash).Length);
			if (same && float.IsNegativeInfinity(normalizedTime)) return;
			layers[l] = new LayerState { hash = hash, name = name, start = Now, startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime };
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			LayerState s;
			if (!layers.TryGetValue(layerIndex, out s)) return new AnimatorStateInfo();
			string layerName = layerIndex == 0 ? "Base Layer" : "Layer" + layerIndex;
			int path = s.name == null ? s.hash : s.name.Contains(".") ? StringToHash(s.name) : StringToHash(layerName + "." + s.name);
			return new AnimatorStateInfo { nameHash = s.hash, pathHash = path, time = s.startNormalized + (Now - s.start) };
		}

		void OnEnable() { if (!string.IsNullOrEmpty(entry)) Play(entry, 0, 0f); }

		// a clip's events: each sent to this object once its state has played that long (the state's next unsent one, one a frame)
		void Update()
		{
			foreach (var kv in new List<KeyValuePair<int, LayerState>>(layers))
			{
				var s = kv.Value;
				int k = 0;
				foreach (var e in events)
				{
					var p = e.Split(':');
					if (p.Length < 2 || StringToHash(p[0].Trim()) != s.hash || k++ < s.sent) continue;
					float length = p.Length > 2 ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : 1f;
					if (Now - s.start + s.startNormalized * length < length) break;
					s.sent++;
					gameObject.SendMessage(p[1].Trim(), SendMessageOptions.RequireReceiver);
					break;
				}
			}
		}

		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { bool v; bools.TryGetValue(StringToHash(name), out v); return v; }
	}
}
