/*
    _FPSCounter.cs
    Version 0.1
*/

using UnityEngine;

namespace IxlaVel.Gaming.Engine {
	// Base class
	[RequireComponent(typeof(TextMesh))]
	public abstract class _FPSCounter : MonoBehaviour
	{
		// Seconds (real time) over which the frames are counted before the text is refreshed.
		public float UpdateInterval = 0.5f;

		private TextMesh text;
		private int frames;
		private float intervalStart;

		protected virtual void Start()
		{
			// RequireComponent ensures the TextMesh is there.
			text = GetComponent<TextMesh>();
			intervalStart = Time.realtimeSinceStartup;
		}

		/*
		|--------------------------------------------------------------------------
		| Count frames; each interval, show frames per second in the text mesh
		|--------------------------------------------------------------------------
		*/
		protected virtual void Update()
		{
			// Real time, so the rate stays correct when Time.timeScale is changed or zero.
			float elapsed = Time.realtimeSinceStartup - intervalStart;
			if (elapsed >= UpdateInterval)
			{
				// E.g. 31 frames over 0.52 s shows "59.6 FPS".
				text.text = (frames / elapsed).ToString("f1") + " FPS";
				frames = 0;
				intervalStart = Time.realtimeSinceStartup;
			}
			// Counted after the check, so the frame that closes an interval counts toward the next
			// one.
			frames++;
		}
	}
}
