// Stands in for Unity's engine audio: AudioClip, AudioSource, AudioListener, AudioMixer (nothing is heard).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public int frequency { get; private set; } = 44100;
		public int channels { get; private set; } = 1;
		public int samples => (int)(length * frequency);

		internal static AudioClip FromFile(string name, string file)
		{
			var clip = new AudioClip { name = name };
			byte[] b = File.ReadAllBytes(file);
			if (b.Length >= 44 && b[0] == 'R' && b[1] == 'I' && b[2] == 'F' && b[3] == 'F')
			{
				clip.channels = BitConverter.ToInt16(b, 22);
				clip.frequency = BitConverter.ToInt32(b, 24);
				int byteRate = BitConverter.ToInt32(b, 28);
				if (byteRate > 0) clip.length = (b.Length - 44) / (float)byteRate;
			}
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		bool mPlaying;
		float mStart;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup;

		public bool isPlaying => mPlaying && (loop || clip == null || clip.length <= 0 || Time.time - mStart < clip.length / Math.Max(pitch, 0.01f));
		public void Play() { mPlaying = true; mStart = Time.time; }
		public void Stop() { mPlaying = false; }
		public void Pause() { mPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var src = go.AddComponent<AudioSource>();
			src.clip = clip;
			src.volume = volume;
			src.mPlaying = true;
			src.mStart = Time.time;
			// The object is removed after one second whatever the clip's length; Unity keeps it
			// for the length of the clip.
			Destroy(go, 1);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> mValues = new Dictionary<string, float>();
		public AudioMixer() { }
		public bool SetFloat(string name, float value) { mValues[name] = value; return true; }
		public bool GetFloat(string name, out float value) => mValues.TryGetValue(name, out value);
		public bool ClearFloat(string name) => mValues.Remove(name);
		/// <summary>
		/// Always returns one new group named after the path; Unity returns only the groups that
		/// match, which may be none.
		/// </summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath) => new[] { new AudioMixerGroup { name = subPath ?? "Master", audioMixer = this } };
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; internal set; }
	}
}
