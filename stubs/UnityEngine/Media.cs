// Stand-in for Unity's animation, audio and particles (Animation, AnimationState, AnimationClip,
// AnimationCurve, AudioSource, AudioClip, ParticleSystem, ParticleRenderer): plain replacement so the
// game's scripts run without Unity. Nothing moves or sounds; they keep their values, play for the clip's
// length in game time, and record what they were asked to play (Played).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public WrapMode wrapMode { get; set; }
		/// <summary>Settable here (blank clips have length 0).</summary>
		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
	}

	public sealed class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		float m_Time;
		double m_Stamp;
		WrapMode m_WrapMode;

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public bool enabled { get { return playing; } set { if (value && !playing) Begin(false); playing = value; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		internal WrapMode EffectiveWrap
		{
			get
			{
				var w = m_WrapMode != WrapMode.Default ? m_WrapMode : owner.wrapMode;
				return w == WrapMode.Default ? WrapMode.Once : w;
			}
		}
		// Time advances with game time while playing.
		public float time
		{
			get { if (playing) { m_Time += (float)(Time.s_Time - m_Stamp) * speed; m_Stamp = Time.s_Time; } return m_Time; }
			set { m_Time = value; m_Stamp = Time.s_Time; }
		}
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		internal void Begin(bool rewind)
		{
			if (rewind || !playing) m_Time = 0f;
			m_Stamp = Time.s_Time;
			playing = true;
		}
		internal bool IsPlaying
		{
			get
			{
				if (!playing) return false;
				var w = EffectiveWrap;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
				if (speed >= 0f ? time < length : time > 0f) return true;
				playing = false;
				return false;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;
		public bool playAutomatically = true;
		List<AnimationClip> m_Clips = new List<AnimationClip>();
		List<string> m_ClipNames = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> m_States;
		/// <summary>Stand-in addition: the clip names played (Play/CrossFade/Blend/PlayQueued), in order.</summary>
		[NonSerialized] public readonly List<string> Played = new List<string>();

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new Dictionary<string, AnimationState>();
					for (int i = 0; i < m_Clips.Count; i++) MakeState(m_ClipNames[i], m_Clips[i]);
					if (clip != null && !m_States.ContainsKey(clip.name)) MakeState(clip.name, clip);
				}
				return m_States;
			}
		}
		AnimationState MakeState(string name, AnimationClip c)
		{
			var s = new AnimationState { owner = this, name = name, clip = c, wrapMode = c != null ? c.wrapMode : WrapMode.Default };
			m_States[name] = s;
			return s;
		}
		// A name without a clip (missing art) gets a blank clip of length 0.
		AnimationState State(string name)
		{
			if (name == null) return null;
			return States.TryGetValue(name, out var s) ? s : MakeState(name, new AnimationClip { name = name });
		}

		public AnimationState this[string name] { get { return State(name); } }
		public void AddClip(AnimationClip clip, string newName)
		{
			m_Clips.Add(clip);
			m_ClipNames.Add(newName);
			if (m_States != null) MakeState(newName, clip);
		}
		public void RemoveClip(string clipName)
		{
			int i = m_ClipNames.IndexOf(clipName);
			if (i >= 0) { m_Clips.RemoveAt(i); m_ClipNames.RemoveAt(i); }
			States.Remove(clipName);
		}
		public AnimationClip GetClip(string name) { return States.TryGetValue(name, out var s) ? s.clip : null; }
		public int GetClipCount() { return States.Count; }

		public bool isPlaying { get { foreach (var s in States.Values) if (s.IsPlaying) return true; return false; } }
		public bool IsPlaying(string name) { return States.TryGetValue(name, out var s) && s.IsPlaying; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// The mode is ignored here; Unity distinguishes StopSameLayer from StopAll.
		/// </summary>
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			var s = State(animation);
			// Every other state stops, whatever its layer, unlike Unity, where StopSameLayer
			// leaves other layers playing.
			foreach (var o in States.Values) if (o != s) o.playing = false;
			s.Begin(true);
			Played.Add(animation);
			// Gives true even for a name with no clip (it gets a blank one), unlike Unity, which
			// returns false for an unknown animation.
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// No fade here: the animation starts at once and fadeLength is ignored, unlike Unity,
		/// which blends over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public void Blend(string animation) { State(animation).Begin(false); Played.Add(animation); }
		/// <summary>
		/// targetWeight is ignored here; Unity blends toward that weight.
		/// </summary>
		public void Blend(string animation, float targetWeight) { Blend(animation); }
		/// <summary>
		/// No queue in this stub: the state starts at once if nothing plays and is otherwise never
		/// started later, unlike Unity, which plays a queued copy after the others end.
		/// </summary>
		public AnimationState PlayQueued(string animation) { Played.Add(animation); var s = State(animation); if (!isPlaying) s.Begin(true); return s; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation); }
		public void Stop() { foreach (var s in States.Values) s.playing = false; }
		public void Stop(string name) { if (States.TryGetValue(name, out var s)) s.playing = false; }
		public void Rewind() { foreach (var s in States.Values) s.time = 0f; }
		public void Rewind(string name) { State(name).time = 0f; }
		/// <summary>
		/// Empty here; Unity applies the current animation pose to the object.
		/// </summary>
		public void Sample() { }

		public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public WrapMode preWrapMode, postWrapMode;
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }
		public int AddKey(float time, float value)
		{
			var l = new List<Keyframe>(keys) { new Keyframe(time, value) };
			l.Sort((a, b) => a.time.CompareTo(b.time));
			keys = l.ToArray();
			return l.FindIndex(k => k.time == time);
		}
		/// <summary>Linear between keys, clamped at the ends.</summary>
		public float Evaluate(float time)
		{
			// Tangents and preWrapMode/postWrapMode are ignored, unlike Unity, which uses them.
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					var a = keys[i - 1]; var b = keys[i];
					float span = b.time - a.time;
					return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Settable here (blank clips have length 0).</summary>
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f, maxDistance = 500f;
		[NonSerialized] bool m_Playing;
		[NonSerialized] double m_Start;
		/// <summary>Stand-in addition: the clip names played (Play and PlayOneShot), in order.</summary>
		[NonSerialized] public readonly List<string> Played = new List<string>();

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (loop || (clip != null && (Time.s_Time - m_Start) * Math.Abs(pitch) < clip.length)) return true;
				return m_Playing = false;
			}
		}
		public float time { get { return m_Playing ? (float)(Time.s_Time - m_Start) : 0f; } set { m_Start = Time.s_Time - value; } }
		public void Play() { Play(0UL); }
		/// <summary>
		/// The delay is ignored here; Unity waits that many samples before playing.
		/// </summary>
		public void Play(ulong delay)
		{
			Played.Add(clip != null ? clip.name : "");
			m_Playing = clip != null;
			m_Start = Time.s_Time;
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add(clip != null ? clip.name : ""); }
		public void Stop() { m_Playing = false; }
		/// <summary>
		/// Same as Stop in this stub, so time reads 0 afterwards; Unity's Pause keeps the playback
		/// position.
		/// </summary>
		public void Pause() { m_Playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 5f;
		public float startSpeed = 5f, startSize = 1f, startLifetime = 5f, emissionRate = 10f;
		public Color startColor = Color.white;
		[NonSerialized] bool m_Playing;
		/// <summary>Stand-in addition: how many times Play was called.</summary>
		[NonSerialized] public int PlayCount;

		public bool isPlaying { get { return m_Playing; } }
		public bool isStopped { get { return !m_Playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			m_Playing = true;
			PlayCount++;
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) { p.m_Playing = true; p.PlayCount++; }
		}
		/// <summary>
		/// Stops only this system here; Unity's Stop() also stops the children by default.
		/// </summary>
		public void Stop() { m_Playing = false; }
		public void Stop(bool withChildren) { Stop(); if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.m_Playing = false; }
		/// <summary>
		/// Same as Stop here, so isStopped becomes true; in Unity a paused system is neither
		/// playing nor stopped.
		/// </summary>
		public void Pause() { m_Playing = false; }
		public void Clear() { }
		/// <summary>
		/// Empty here; Unity emits the particles at once.
		/// </summary>
		public void Emit(int count) { }
	}

	public class ParticleRenderer : Renderer { }
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public void Emit() { }
		public void ClearParticles() { }
	}
}
