// Engine stand-in (not the real engine): audio sources that keep time instead of making sound,
// clips read from WAV headers, and a mixer holding its exposed parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromWav(string file, string name)
        {
            var b = File.ReadAllBytes(file);
            var byteRate = BitConverter.ToInt32(b, 28);
            var clip = new AudioClip { name = name };
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
            {
                if (Encoding.ASCII.GetString(b, i, 4) == "data")
                {
                    clip.length = (float)BitConverter.ToInt32(b, i + 4) / byteRate;
                }
            }
            return clip;
        }
    }

    // Plays from Play until the clip's length has passed (a looping clip until Stop).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool looping;
        float until;

        public bool isPlaying => looping || Engine.unscaledTime < until;

        public void Play()
        {
            Stop();
            if (clip != null)
            {
                looping = loop;
                until = Engine.unscaledTime + clip.length;
            }
        }

        public void Stop()
        {
            looping = false;
            until = 0;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                until = Math.Max(until, Engine.unscaledTime + oneShot.length);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new();

        // The host names the exposed parameters, which start at 0 dB.
        public AudioMixer(params string[] exposed)
        {
            foreach (var name in exposed)
            {
                parameters[name] = 0;
            }
        }

        public bool SetFloat(string name, float value)
        {
            if (!parameters.ContainsKey(name))
            {
                return false;
            }
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
