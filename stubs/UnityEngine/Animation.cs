// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip, Animator and AnimatorStateInfo, data only:
// nothing moves; a state plays for its clip's length (0 for the art-less placeholder clips) measured in frame time.
// Clip events are kept and sent (SendMessage to the Animation's object) as a playing state's time passes them, once a
// frame after the coroutines (Player.Frame); a playAutomatically Animation plays its clip at its first step.
// A clip asset is a plain-text .anim file under Resources (see AnimationClip.Read). An Animator's state, played, sets the
// active state of the objects its clip keys (the clip of the state's name among the Animator's m_Clips), and its clip's
// events are sent to the Animator's object as the state's time passes them, in the same step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		/// <summary>
		/// SetCurve discards the curve and ClearCurves removes nothing, so a clip built in code
		/// animates nothing here; Unity adds or clears the clip's curves.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
		[SerializeField] private AnimationEvent[] m_Events = new AnimationEvent[0];
		public AnimationEvent[] events { get { return (AnimationEvent[])m_Events.Clone(); } set { m_Events = value == null ? new AnimationEvent[0] : (AnimationEvent[])value.Clone(); } }
		public void AddEvent(AnimationEvent evt) { var l = new List<AnimationEvent>(m_Events) { evt }; l.Sort((a, b) => a.time.CompareTo(b.time)); m_Events = l.ToArray(); }
		internal AnimationEvent[] EventsRaw { get { return m_Events; } }
		/// <summary>The clip's GameObject.m_IsActive keys: an object's path under the animated one, and its state.</summary>
		internal readonly List<(string path, bool active)> m_ActiveKeys = new List<(string, bool)>();

		/// <summary>A clip asset from a .anim file, one statement a line ('#' lines skipped):
		/// "length &lt;seconds&gt;", "wrapMode &lt;WrapMode&gt;", "event &lt;time&gt; &lt;functionName&gt; [stringParameter]",
		/// "active &lt;path&gt; &lt;true|false&gt;" (an Animator applies these when the state starts).</summary>
		internal static AnimationClip Read(string file, string name)
		{
			var clip = new AnimationClip { m_Name = name };
			foreach (string raw in System.IO.File.ReadAllLines(file))
			{
				string[] w = raw.Trim().Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 2 || w[0].StartsWith("#")) continue;
				var inv = System.Globalization.CultureInfo.InvariantCulture;
				if (w[0] == "length") clip.length = float.Parse(w[1], inv);
				else if (w[0] == "wrapMode") clip.wrapMode = (WrapMode)System.Enum.Parse(typeof(WrapMode), w[1], true);
				else if (w[0] == "event" && w.Length >= 3) clip.AddEvent(new AnimationEvent { time = float.Parse(w[1], inv), functionName = w[2], stringParameter = w.Length > 3 ? w[3] : null });
				else if (w[0] == "active" && w.Length >= 3) clip.m_ActiveKeys.Add((w[1], bool.Parse(w[2])));
				else Debug.LogWarning("Clip " + file + ": unknown line '" + raw.Trim() + "'");
			}
			return clip;
		}
		public void ClearCurves() { }
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>A curve through its keys (Hermite between keys, as Unity evaluates).</summary>
	[Serializable]
	public sealed class AnimationCurve
	{
		/// <summary>
		/// A public field here, so changing an element of keys changes the curve; Unity's keys
		/// property hands out a copy.
		/// </summary>
		public Keyframe[] keys;
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public AnimationCurve() { keys = new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		/// <summary>
		/// A key at a time that already has one is inserted beside it here, where Unity refuses it
		/// and returns -1.
		/// </summary>
		public int AddKey(Keyframe key)
		{
			var l = new List<Keyframe>(keys); int i = 0;
			while (i < l.Count && l[i].time < key.time) i++;
			l.Insert(i, key); keys = l.ToArray();
			return i;
		}

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			// preWrapMode and postWrapMode are ignored: outside its keys the curve holds its first
			// or last value, where Unity repeats it for Loop and PingPong.
			if (time <= keys[0].time) return keys[0].value;
			if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			for (int i = 0; i + 1 < keys.Length; i++)
			{
				Keyframe a = keys[i], b = keys[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tan = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tan), new Keyframe(timeEnd, valueEnd, tan, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
	}

	public sealed class AnimationState
	{
		internal Animation m_Owner;
		internal float m_StartTime;
		internal float m_TimeOffset;
		internal bool m_Enabled;
		internal float m_EventTime = -1f;

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip == null ? 0f : clip.length; } }

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (value && !m_Enabled) { m_StartTime = Time.time; m_TimeOffset = 0f; m_EventTime = -1f; } m_Enabled = value; }
		}

		/// <summary>Seconds into the clip, from the frame time since Play.</summary>
		public float time
		{
			get { return m_Enabled ? m_TimeOffset + (Time.time - m_StartTime) * speed : m_TimeOffset; }
			set { m_TimeOffset = value; m_StartTime = Time.time; }
		}

		public float normalizedTime
		{
			get { float l = length; return l <= 0f ? 1f : time / l; }
			set { time = value * length; }
		}

		internal WrapMode EffectiveWrap { get { WrapMode w = wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode; return w == WrapMode.Default && clip != null ? clip.wrapMode : w; } }

		internal bool Running
		{
			get
			{
				if (!m_Enabled) return false;
				WrapMode w = EffectiveWrap;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				return speed >= 0f ? time < length : time > 0f;
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] private AnimationClip m_Clip;
		[SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
		private readonly List<AnimationState> m_States = new List<AnimationState>();
		private readonly List<string> m_Queue = new List<string>();
		[NonSerialized] private bool m_Stepped;

		/// <summary>The animation step of a frame: every enabled Animation and Animator of an active object.</summary>
		internal static void RunEvents()
		{
			foreach (GameObject go in Scene.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					Animation a = c as Animation;
					if (!ReferenceEquals(a, null) && !a.m_Destroyed && a.enabled) a.Step();
					Animator an = c as Animator;
					if (!ReferenceEquals(an, null) && !an.m_Destroyed && an.enabled) an.Step();
				}
			}
		}

		/// <summary>Sends the events between a state's last step and its time now (up to the clip's end unless it loops).</summary>
		private void Step()
		{
			if (!m_Stepped) { m_Stepped = true; if (playAutomatically && m_Clip != null) Play(); }
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.m_Enabled || s.clip == null || s.m_StartTime > Time.time) continue;
				WrapMode w = s.EffectiveWrap;
				float t = s.time;
				bool loops = (w == WrapMode.Loop || w == WrapMode.PingPong) && s.length > 0f;
				if (!loops) t = Math.Min(t, s.length);
				float from = s.m_EventTime;
				if (t <= from) continue;
				s.m_EventTime = t;
				// A looping clip sends its events again on every pass (at most a few passes a frame).
				int firstPass = loops ? (int)Math.Floor(Math.Max(from, 0f) / s.length) : 0;
				int lastPass = loops ? Math.Min((int)Math.Floor(t / s.length), firstPass + 8) : 0;
				for (int pass = firstPass; pass <= lastPass; pass++)
				{
					float offset = pass * s.length;
					foreach (AnimationEvent e in s.clip.EventsRaw)
					{
						float at = e.time + offset;
						if (at <= from || at > t || this.m_Destroyed || !s.m_Enabled) continue;
						// Only stringParameter is passed, so an event's float, int and object
						// parameters never reach the receiver; Unity passes whichever one the
						// receiving method's parameter asks for.
						gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.RequireReceiver);
					}
				}
			}
		}

		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }

		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; if (value != null) StateFor(value.name, value); }
		}

		private AnimationState StateFor(string name, AnimationClip clip)
		{
			foreach (AnimationState s in m_States) if (s.name == name) { if (clip != null) s.clip = clip; return s; }
			if (clip == null)
			{
				if (m_Clip != null && m_Clip.name == name) clip = m_Clip;
				foreach (AnimationClip c in m_Animations) if (c != null && c.name == name) clip = c;
			}
			// No art here: a name the code plays gets a placeholder clip of length 0.
			if (clip == null) clip = new AnimationClip { m_Name = name };
			var st = new AnimationState { m_Owner = this, name = name, clip = clip };
			m_States.Add(st);
			return st;
		}

		/// <summary>
		/// Any name gives a state, a placeholder of length 0 when no clip has it, where Unity
		/// returns null; GetClipCount and enumeration count these placeholders too.
		/// </summary>
		public AnimationState this[string name] { get { return name == null ? null : StateFor(name, null); } }

		public bool isPlaying
		{
			get { foreach (AnimationState s in m_States) if (s.Running) return true; return false; }
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in m_States) if (s.name == name && s.Running) return true;
			return false;
		}

		public bool Play() { return m_Clip != null && Play(m_Clip.name, PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return m_Clip != null && Play(m_Clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>
		/// Returns true for any non-null name, even one without a clip, where Unity returns false.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			if (animation == null) return false;
			AnimationState st = StateFor(animation, null);
			foreach (AnimationState s in m_States)
				if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) s.m_Enabled = false;
			st.m_Enabled = false;
			st.enabled = true;
			return true;
		}

		/// <summary>
		/// CrossFade and Blend act at once and ignore fadeLength and targetWeight; Unity fades the
		/// weights over fadeLength.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { StateFor(animation, null).enabled = true; }
		public void Blend(string animation, float targetWeight) { Blend(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Blend(animation); }

		/// <summary>Queued: plays when nothing else runs (checked whenever the state is asked for).</summary>
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

		/// <summary>
		/// The state itself is queued and returned, not a copy as in Unity, so queueing the name
		/// that is running starts it over at once.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
		{
			AnimationState st = StateFor(animation, null);
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
			else
			{
				// The queued clip starts when the running ones end: its start time is their end.
				float end = Time.time;
				foreach (AnimationState s in m_States)
					if (s.Running && s != st) end = Math.Max(end, s.m_StartTime + (s.length - s.m_TimeOffset) / (s.speed == 0f ? 1f : s.speed));
				st.m_Enabled = true;
				st.m_StartTime = end;
				st.m_TimeOffset = 0f;
				st.m_EventTime = -1f;
			}
			return st;
		}

		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

		public void Stop() { foreach (AnimationState s in m_States) { s.m_Enabled = false; s.m_TimeOffset = 0f; } }
		public void Stop(string name) { foreach (AnimationState s in m_States) if (s.name == name) { s.m_Enabled = false; s.m_TimeOffset = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { foreach (AnimationState s in m_States) if (s.name == name) s.time = 0f; }
		public void Sample() { }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState st = StateFor(newName, clip);
			st.clip = clip;
		}

		/// <summary>
		/// The frame range and addLoopFrame are ignored: the whole clip is added, where Unity cuts
		/// a clip of those frames.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { foreach (AnimationState s in m_States) if (s.name == name) return s.clip; return null; }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}

	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public struct AnimatorStateInfo
	{
		internal int m_FullPathHash;
		internal int m_ShortNameHash;
		internal float m_NormalizedTime;
		internal float m_Length;
		internal bool m_Loop;

		public int nameHash { get { return m_FullPathHash; } }
		public int fullPathHash { get { return m_FullPathHash; } }
		public int shortNameHash { get { return m_ShortNameHash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public bool loop { get { return m_Loop; } }
		public int tagHash { get { return 0; } }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPathHash || h == m_ShortNameHash; }
		public bool IsTag(string tag) { return false; }
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>Animator, data only: the state last played per layer, its time counted from the frame time; parameters kept.</summary>
	public sealed class Animator : Behaviour
	{
		private readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		private readonly Dictionary<int, (string name, float start)> m_Layers = new Dictionary<int, (string, float)>();
		/// <summary>Per layer, the state time up to which its clip's events were sent.</summary>
		private readonly Dictionary<int, float> m_EventTimes = new Dictionary<int, float>();
		/// <summary>The controller's clips: a state plays the clip of its name (none: a placeholder state).</summary>
		[SerializeField] private AnimationClip[] m_Clips = new AnimationClip[0];

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		/// <summary>
		/// One layer, with fixed weights (1 for the base layer, 0 for others; SetLayerWeight
		/// ignored), where Unity reads layers and weights from the controller.
		/// </summary>
		public int layerCount { get { return 1; } }
		public AnimatorCullingMode cullingMode { get; set; }

		/// <summary>A CRC-32 of the name (the hash is only compared with itself here).</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}

		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }
		public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		/// <summary>
		/// normalizedTime is ignored and every Play starts the state from its beginning, where
		/// Unity starts it at that point; layer -1 means layer 0 here.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (stateName == null) return;
			int l = layer < 0 ? 0 : layer;
			m_Layers[l] = (stateName, Time.time);
			m_EventTimes[l] = -1f;
			AnimationClip clip = ClipOf(stateName);
			if (clip != null)
				foreach ((string path, bool active) in clip.m_ActiveKeys)
				{
					Transform t = transform.Find(path);
					if (t != null) t.gameObject.SetActive(active);
				}
		}

		private AnimationClip ClipOf(string stateName)
		{
			string shortName = stateName.Substring(stateName.LastIndexOf('.') + 1);
			foreach (AnimationClip clip in m_Clips)
				if (clip != null && clip.name == shortName) return clip;
			return null;
		}

		/// <summary>Sends the events of each layer's state clip between its last step and its time now (up to the clip's end).</summary>
		internal void Step()
		{
			foreach (int layer in new List<int>(m_Layers.Keys))
			{
				(string name, float start) st = m_Layers[layer];
				AnimationClip clip = ClipOf(st.name);
				if (clip == null) continue;
				float t = Math.Min((Time.time - st.start) * speed, clip.length), from = m_EventTimes[layer];
				if (t <= from) continue;
				m_EventTimes[layer] = t;
				foreach (AnimationEvent e in clip.EventsRaw)
				{
					// An event that plays another state ends this one's events.
					if (e.time <= from || e.time > t || m_Destroyed || m_Layers[layer] != st) continue;
					gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.RequireReceiver);
				}
			}
		}
		/// <summary>
		/// The hash is played as a state named by its decimal digits, so it finds no clip and
		/// IsName with the original name fails; Unity plays the state with that hash.
		/// </summary>
		public void Play(int stateNameHash) { Play(stateNameHash.ToString(), -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash.ToString(), layer, float.NegativeInfinity); }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var info = new AnimatorStateInfo();
			(string name, float start) st;
			if (!m_Layers.TryGetValue(layerIndex, out st)) return info;
			string full = st.name.IndexOf('.') >= 0 ? st.name : GetLayerName(layerIndex) + "." + st.name;
			string shortName = st.name.Substring(st.name.LastIndexOf('.') + 1);
			info.m_FullPathHash = StringToHash(full);
			info.m_ShortNameHash = StringToHash(shortName);
			// Placeholder states have no length: they count as played through.
			info.m_NormalizedTime = 1f + (Time.time - st.start) * speed;
			return info;
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }

		/// <summary>
		/// Parameters are only stored: they never change the state and a trigger stays set until
		/// ResetTrigger, where Unity's transitions read them and consume triggers.
		/// </summary>
		public void SetTrigger(string name) { m_Params[StringToHash(name)] = true; }
		public void SetTrigger(int id) { m_Params[id] = true; }
		public void ResetTrigger(string name) { m_Params[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { m_Params[id] = false; }
		public void SetBool(string name, bool value) { m_Params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_Params[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return m_Params.TryGetValue(id, out v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_Params[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { object v; return m_Params.TryGetValue(id, out v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_Params[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v; return m_Params.TryGetValue(id, out v) && v is float f ? f : 0f; }
		public void Rebind() { m_Layers.Clear(); m_EventTimes.Clear(); }
		/// <summary>
		/// Does nothing: state time follows Time.time alone, where Unity advances the Animator by
		/// deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }
	}

	public class Avatar : Object { }

	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
}
