// Stand-in for the game engine's API (UnityEngine), headless: clips play on the game clock; nothing is animated.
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

    public class AnimationClip : Object
    {
        // Placeholder clips last one second; the host may give a clip its real length and wrap mode.
        public float length { get; set; } = 1f;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal Animation owner;
        internal bool playing;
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
