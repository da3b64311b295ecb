// Stand-in for the Unity engine: AudioSource, AudioSettings and AudioMixer (no sound; they keep their state and timing).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AudioSettings { public static double dspTime => Time.frameCount / 60.0; }

	// A non-looping source stops once its clip's length has passed on the frame clock.
	public class AudioSource : Behaviour
	{
		bool playing, paused;
		double end, oneShotEnd, pausedAt;
		AudioClip oneShot;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying => !paused && (playing || AudioSettings.dspTime < oneShotEnd);
		internal string PlayingClipName => playing ? clip?.name : oneShot?.name;
		public void PlayScheduled(double time) { playing = clip != null; paused = false; end = System.Math.Max(time, AudioSettings.dspTime) + (clip?.length ?? 0); }
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip == null) return; oneShot = clip; oneShotEnd = System.Math.Max(oneShotEnd, AudioSettings.dspTime + clip.length); }
		public void Stop() { playing = paused = false; oneShotEnd = 0; }
		public void Pause() { if (!paused) { paused = true; pausedAt = AudioSettings.dspTime; } }
		public void UnPause() { if (paused) { paused = false; end += AudioSettings.dspTime - pausedAt; oneShotEnd += AudioSettings.dspTime - pausedAt; } }
		/// <summary>
		/// Fills zeros in this stub, whereas Unity copies the source's current output samples.
		/// </summary>
		public void GetOutputData(float[] samples, int channel) => System.Array.Clear(samples, 0, samples.Length);
		internal override void Tick() { if (playing && !paused && !loop && AudioSettings.dspTime >= end) playing = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		internal readonly Dictionary<string, float> values = new Dictionary<string, float>();
		/// <summary>
		/// Always returns true here, whereas Unity returns false when no exposed parameter has that
		/// name.
		/// </summary>
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
	}
}
