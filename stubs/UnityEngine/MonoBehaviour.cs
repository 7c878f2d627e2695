// Stand-in for the game engine's API (UnityEngine), headless: scripts, their coroutines and timed calls.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        /// <summary>
        /// Only this StartCoroutine overload exists here, while Unity also has a string one and
        /// StopCoroutine.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine, null);
        }


        public void Invoke(string methodName, float time)
        {
            World.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            World.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            World.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            World.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return World.IsInvoking(this, methodName);
        }
    }
}
