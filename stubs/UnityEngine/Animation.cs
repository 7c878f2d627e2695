// Stand-in for the game engine's API (UnityEngine), headless: clips play on the game clock; a clip animates only the
// transform position curves the host gives it (straight lines between keys).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum AnimationPlayMode
    {
        Stop = 0,
        Queue = 1,
        Mix = 2
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Straight lines between the keys, held before the first and after the last.
        public float Evaluate(float time)
        {
            // Unity shapes each segment with the keys' in and out tangents, so its values between
            // keys can differ from these straight lines.
            for (int i = 1; i < keys.Length; i++)
                if (time < keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys.Length == 0 ? 0f : keys[keys.Length - 1].value;
        }
    }

    public class AnimationClip : Object
    {
        // Placeholder clips last one second; the host may give a clip its real length and wrap mode.
        public float length { get; set; } = 1f;
        public WrapMode wrapMode;
        internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();

        // Only the transform's "localPosition.x|y|z" are animated.
        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
        {
            // The type argument is ignored here; Unity uses it to find which component on the
            // target carries the property.
            curves.Add((relativePath, propertyName, curve));
        }
    }

    public class AnimationState
    {
        internal Animation owner;
        internal bool playing;
        internal bool sampled;
        internal float anchorClock;
        internal float anchorTime;
        float speedValue = 1f;
        WrapMode wrap;

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }

        public float length
        {
            get { return clip.length; }
        }

        public WrapMode wrapMode
        {
            get { return wrap != WrapMode.Default ? wrap : clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode; }
            set { wrap = value; }
        }

        internal bool Ends
        {
            get { WrapMode w = wrapMode; return w == WrapMode.Default || w == WrapMode.Once; }
        }

        public float speed
        {
            get { return speedValue; }
            set { owner.Advance(); float t = time; speedValue = value; Start(Time.time, t, playing); }
        }

        public float time
        {
            get { owner.Advance(); return playing ? anchorTime + (Time.time - anchorClock) * speedValue : anchorTime; }
            set { owner.Advance(); Start(Time.time, value, playing); }
        }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }

        internal AnimationState CopyFor(Animation animation)
        {
            AnimationState copy = (AnimationState)MemberwiseClone();
            copy.owner = animation;
            return copy;
        }

        internal void Start(float clock, float at, bool play = true)
        {
            playing = play;
            anchorClock = clock;
            anchorTime = at;
        }

        // Game time at which a non-looping clip reaches its end (infinity when it never does).
        internal float EndClock
        {
            get
            {
                if (!Ends || speedValue == 0f)
                    return float.PositiveInfinity;
                float left = speedValue > 0f ? length - anchorTime : anchorTime;
                return anchorClock + left / System.Math.Abs(speedValue);
            }
        }
    }

    public class Animation : Behaviour
    {
        // Instantiate copies fields only (and points Object fields at the clone): the holder keeps
        // the owner, so a clone takes its own copies of the states on first use.
        sealed class Table
        {
            internal Animation owner;
            internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        }

        Table table = new Table();
        readonly List<string> queue = new List<string>();

        public AnimationClip clip;
        public WrapMode wrapMode;

        Dictionary<string, AnimationState> states
        {
            get
            {
                if (!ReferenceEquals(table.owner, this))
                {
                    Table copy = new Table { owner = this };
                    foreach (KeyValuePair<string, AnimationState> kv in table.states)
                        copy.states[kv.Key] = kv.Value.CopyFor(this);
                    table = copy;
                }
                return table.states;
            }
        }

        public AnimationState this[string name]
        {
            // Unity gives null for a name with no state; here State makes one with a placeholder
            // clip, so the result is never null.
            get { return State(name); }
        }

        // An unknown name gets a placeholder clip.
        AnimationState State(string name)
        {
            AnimationState s;
            if (!states.TryGetValue(name, out s))
            {
                AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                s = new AnimationState { owner = this, name = name, clip = c };
                states[name] = s;
            }
            return s;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { owner = this, name = newName, clip = clip };
        }

        public AnimationClip GetClip(string name)
        {
            return State(name).clip;
        }

        // Ends the clips that ran out up to now and starts queued ones when the others are done.
        internal void Advance()
        {
            float now = Time.time;
            while (true)
            {
                AnimationState first = null;
                bool others = false;
                foreach (AnimationState s in states.Values)
                    if (s.playing)
                    {
                        if (s.EndClock <= now && (first == null || s.EndClock < first.EndClock))
                            first = s;
                        others = true;
                    }
                if (first != null)
                {
                    float end = first.EndClock;
                    first.Start(end, 0f, false);
                    others = false;
                    foreach (AnimationState s in states.Values)
                        others |= s.playing;
                    if (!others && queue.Count > 0)
                        StartQueued(end);
                    continue;
                }
                if (!others && queue.Count > 0)
                {
                    StartQueued(now);
                    continue;
                }
                return;
            }
        }

        void StartQueued(float clock)
        {
            string name = queue[0];
            queue.RemoveAt(0);
            State(name).Start(clock, 0f);
        }

        // After the scripts' Update: each playing clip sets its curves' properties at its time; a clip that stopped
        // leaves them at its end.
        internal void Sample()
        {
            Advance();
            foreach (AnimationState s in states.Values)
            {
                if (s.clip.curves.Count == 0 || !(s.playing || s.sampled))
                    continue;
                float t = s.playing ? s.time : s.length;
                // Every wrap mode other than Default and Once wraps here like Loop, so PingPong
                // and ClampForever also restart at zero; Unity plays PingPong back and forth and
                // holds ClampForever on its last frame.
                if (s.playing && !s.Ends)
                    t %= s.length;
                s.sampled = s.playing;
                foreach ((string path, string property, AnimationCurve curve) in s.clip.curves)
                {
                    Transform target = path.Length == 0 ? transform : transform.Find(path);
                    if (target == null)
                        continue;
                    Vector3 p = target.localPosition;
                    float v = curve.Evaluate(t);
                    if (property == "localPosition.x") p.x = v;
                    else if (property == "localPosition.y") p.y = v;
                    else if (property == "localPosition.z") p.z = v;
                    target.localPosition = p;
                }
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                foreach (AnimationState s in states.Values)
                    if (s.playing)
                        return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            Advance();
            AnimationState s;
            return states.TryGetValue(name, out s) && s.playing;
        }

        public bool Play()
        {
            // Unity returns false when there is no default clip; here a one-second placeholder
            // named Default is made and played.
            if (clip == null)
                clip = new AnimationClip { name = "Default" };
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            Advance();
            Stop();
            // No layers exist here, so every state stops whatever the mode; and unlike Unity,
            // which returns false for a name it has no state for, this always plays and returns
            // true.
            State(animation).Start(Time.time, 0f);
            return true;
        }

        public bool Play(string animation, AnimationPlayMode mode)
        {
            if (mode == AnimationPlayMode.Queue)
            {
                PlayQueued(animation);
                return true;
            }
            return Play(animation);
        }

        public void PlayQueued(string animation)
        {
            PlayQueued(animation, QueueMode.CompleteOthers);
        }

        /// <summary>
        /// Unity's PlayQueued returns a new copy of the state for each queued play; here nothing is
        /// returned and the named state itself is started, so a clip queued twice replays one
        /// state.
        /// </summary>
        public void PlayQueued(string animation, QueueMode queue, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (queue == QueueMode.PlayNow)
            {
                Play(animation, mode);
                return;
            }
            Advance();
            this.queue.Add(animation);
            Advance();
        }

        public void Stop()
        {
            queue.Clear();
            foreach (AnimationState s in states.Values)
                s.Start(Time.time, 0f, false);
        }

        public void Stop(string name)
        {
            Advance();
            queue.RemoveAll(n => n == name);
            AnimationState s;
            if (states.TryGetValue(name, out s))
                s.Start(Time.time, 0f, false);
        }
    }
}
