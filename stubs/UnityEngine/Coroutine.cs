// Stand-in for the game engine's API (UnityEngine), headless: what a coroutine may yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int readyFrame;

        public bool isDone
        {
            get { return Time.frameCount >= readyFrame; }
        }

        public float progress
        {
            // progress here is only 0 or 1, while Unity's also reports values in between as the
            // operation runs.
            get { return isDone ? 1f : 0f; }
        }
    }
}
