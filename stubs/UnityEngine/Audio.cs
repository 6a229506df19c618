// Stand-in for UnityEngine.AudioSource and AudioClip: no sound; a source keeps what it plays and for how long (unscaled time).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        // Only the name and the length in seconds are kept; there are no samples.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        // Every Play and PlayOneShot, as "object: clip", for the host and the tests.
        public static readonly List<string> played = new List<string>();

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;

        // One-shots under way, with their start on this source's own clock (which stops while paused).
        // Replaced, never changed in place, so a copied source does not share it.
        KeyValuePair<AudioClip, float>[] sounds = new KeyValuePair<AudioClip, float>[0];
        bool clipPlaying;
        float clipStart;
        bool paused;
        float pausedAt;
        float clockOffset;

        float Clock
        {
            get { return (paused ? pausedAt : Time.unscaledTime) - clockOffset; }
        }

        public bool isPlaying
        {
            get { return !paused && enabled && gameObject.activeInHierarchy && NowPlaying().Count > 0; }
        }

        // Names of the clips still sounding (the source's clip first, then one-shots).
        public List<string> NowPlaying()
        {
            var names = new List<string>();
            if (clipPlaying && clip != null && (loop || Clock - clipStart < clip.length))
            {
                names.Add(clip.name);
            }
            foreach (var s in sounds)
            {
                if (s.Key != null && Clock - s.Value < s.Key.length)
                {
                    names.Add(s.Key.name);
                }
            }
            return names;
        }

        public void Play()
        {
            UnPause();
            clipPlaying = true;
            clipStart = Clock;
            Record(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            var still = new List<KeyValuePair<AudioClip, float>>();
            foreach (var s in sounds)
            {
                if (s.Key != null && Clock - s.Value < s.Key.length)
                {
                    still.Add(s);
                }
            }
            still.Add(new KeyValuePair<AudioClip, float>(oneShot, Clock));
            sounds = still.ToArray();
            Record(oneShot);
        }

        void Record(AudioClip c)
        {
            played.Add(gameObject.name + ": " + (c != null ? c.name : "(none)") + (mute ? " (muted)" : ""));
        }

        public void Stop()
        {
            clipPlaying = false;
            sounds = new KeyValuePair<AudioClip, float>[0];
        }

        public void Pause()
        {
            if (!paused)
            {
                pausedAt = Time.unscaledTime;
                paused = true;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                clockOffset += Time.unscaledTime - pausedAt;
                paused = false;
            }
        }
    }
}
