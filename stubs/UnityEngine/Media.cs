// Stand-in for the game engine's animation, sound, video and particle components (UnityEngine,
// UnityEngine.Video). There are no clips and nothing is decoded or drawn: each component records
// what it was told, and a video plays for its clip's length in game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorControllerParameter
    {
        public string name;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return name == state;
        }
    }

    /// <summary>
    /// Records the triggers and bools set on it and the state last played; its parameters are the
    /// names set so far.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly List<string> names = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// The trigger last set and not reset since, or null.
        /// </summary>
        public string lastTrigger { get; private set; }

        /// <summary>
        /// The state last played, or null.
        /// </summary>
        public string lastState { get; private set; }

        public AnimatorControllerParameter[] parameters => names.Select(n => new AnimatorControllerParameter { name = n }).ToArray();

        public AnimatorControllerParameter GetParameter(int index)
        {
            return parameters[index];
        }

        public void SetTrigger(string name)
        {
            Remember(name);
            lastTrigger = name;
        }

        public void ResetTrigger(string name)
        {
            if (lastTrigger == name)
            {
                lastTrigger = null;
            }
        }

        public void SetBool(string name, bool value)
        {
            Remember(name);
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void Play(string stateName)
        {
            lastState = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(lastState);
        }

        void Remember(string name)
        {
            if (!names.Contains(name))
            {
                names.Add(name);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays a clip until it is stopped; with no clip, Play does nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Plays from the first Play on, as a looping effect does.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds a file of that path, with any extension, under the program's Resources folder and
        /// gives an asset of the type asked for named after it, or null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, Path.GetFileName(file) + ".*").Any();
            if (!found)
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(file);
            return asset;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }

        public double length { get; }
    }

    /// <summary>
    /// Plays its clip for the clip's length in game time; Prepare readies the clip at once.
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        VideoClip current;
        float end;

        public VideoClip clip
        {
            get { return current; }
            set { current = value; isPrepared = false; }
        }

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public float targetCameraAlpha { get; set; } = 1;

        public void Prepare()
        {
            isPrepared = current != null;
        }

        public void Play()
        {
            Prepare();
            isPlaying = isPrepared;
            end = Time.time + (float)(current?.length ?? 0);
        }

        /// <summary>
        /// Stops playback and releases the clip, which must be prepared again.
        /// </summary>
        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
        }

        internal void Advance()
        {
            isPlaying = isPlaying && Time.time < end;
        }
    }
}
