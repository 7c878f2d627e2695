/*
 * Plays one sound effect at a time on the object's AudioSource, taken from an inspector clip list.
 * The static calls set a pending clip or a stop request, and Update applies it on the next frame,
 * so a new request replaces the sound that is playing.
 */
using UnityEngine;
namespace IxlaVel.Gaming.Engine
{
	public class _SFXController : MonoBehaviour {

		public AudioClip[] SFXSounds;

		private static bool isPlaying = false;

		private static AudioClip[] sfxs;

		private static AudioClip currentClip;

		private static bool isClipChange = false;

		private static bool isStoped =  false;

		public static float Pitch = 1.0f;

		public static bool IsPlaying
		{
			get
			{
				return isPlaying;
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start ()
		{
			sfxs =  this.SFXSounds;
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update ()
		{
			audio.mute = !PGS.PlayerProgress.IsSFX;
			
			audio.volume = Mathf.Clamp01 (PGS.PlayerProgress.SFXVolume);


			isPlaying = audio.isPlaying;
			
			if (isPlaying && isStoped) 
			{
				audio.Stop ();
				
				isPlaying = false;
				
				audio.clip = null;
			} 
			else if (isClipChange) 
			{
				isClipChange = false;
				
				isStoped = false;
				
				isPlaying = true;
				
				audio.clip = currentClip;

				audio.Play ();
			}
			else if (audio.pitch > 1.0f)
			{
				if (!isPlaying)
				{
					audio.pitch = 1.0f;
					
					Pitch = 1.0f;
				}
			}
			
			// This pauses the source every frame while the flag is set.
			if (GameEngine.IsSFXPaused) {

				audio.Pause ();
				
			}

		}

		/// <summary>
		/// Stops the BG music.
		/// </summary>
		public static void StopBGMusic ()
		{
			isStoped = true;
		}

		/// <summary>
		/// Play the specific sound.
		/// </summary>
		/// <param name="clipNo">Clip no.</param>
		public static void AudioPlaySFX (int clipNo)
		{
			if (clipNo < 0)
				return;

			// Negative, out-of-range or null entries are ignored. Start must have filled sfxs
			// before this runs.
			if (sfxs.Length > clipNo && sfxs [clipNo] != null) {
				currentClip = sfxs [clipNo];
				
				isClipChange = true;
			}

		}

		
	}
}
