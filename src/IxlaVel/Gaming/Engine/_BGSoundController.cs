/*
 * Plays looping background music on the object's AudioSource and picks the clip by scene name. The
 * static methods only set a shared chosen clip and shared flags, and Update applies them on the
 * next frame, so every caller shares one request state. Start must run first, because it copies
 * the inspector clips into the statics the API reads.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _BGSoundController : MonoBehaviour
    {
        // Declaration
		
		#region Variable

		public AudioClip[] BGMusics;
		
		public AudioClip BGDefault;
		
		private static AudioClip[] backgroundMusics;
		
		private static AudioClip defaultBackMusic;
		
		private static AudioClip currentClip;
		
		private static bool isClipChange = false;
		
		private static bool isStoped =  false;
		
		private static bool isPlaying = false;
		
		public static bool IsPlaying
		{
			get
			{
				return isPlaying;
			}
		}

		#endregion // Variable

        // Source

		#region Basic Method
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start () 
		{
			backgroundMusics =  this.BGMusics;
			
			defaultBackMusic = this.BGDefault;
			
			ChangeBGSound ();
			
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update () 
		{
			// This is reapplied every frame, so the unmute in the clip-change branch below lasts
			// only until the next frame.
			audio.mute = !PGS.PlayerProgress.IsMusic;
			
			audio.volume = Mathf.Clamp01 (PGS.PlayerProgress.MusicVolume);
			
			isPlaying = audio.isPlaying;
			
			// A clip that stopped while music is not paused is restarted here. This also drops a
			// pending stop, and setting the clip-change flag makes the branch below reassign
			// currentClip and looping.
			if (audio.clip && !GameEngine.IsBGPaused && !isPlaying) 
			{
				
				if (!audio.isPlaying)
				{
					audio.Play ();
				}
				
				isStoped = false;

				isClipChange = true;
			}

			if (isPlaying && isStoped) 
			{
				audio.Stop ();
				
				isPlaying = false;
				
				// Clearing the clip stops the restart check above from playing it again.
				audio.clip = null;
			} 
			else if (isClipChange) 
			{
				isClipChange = false;
				
				isStoped = false;
				
				isPlaying = true;

				audio.loop = true;
				
				audio.clip = currentClip;

				audio.mute = false;
				
				if (!audio.isPlaying)
				{
					audio.Play ();
				}
			}

			if (GameEngine.IsBGPaused && isPlaying)
			{
				audio.Pause () ;
				
				isPlaying = false;
			}
		}
		
		#endregion // Basic Method
		
		#region API Method
		
		/// <summary>
		/// Stops the BG music.
		/// </summary>
		public static void StopBGMusic () 
		{
			isStoped = true;
		}
		
		/// <summary>
		/// Audios the play BG.
		/// </summary>
		/// <param name="clipNo">Clip no.</param>
		public static void AudioPlayBG (int clipNo)
		{
			if (clipNo < 0)
				return;

			
			// Out-of-range or null slots are ignored. With three clips, clipNo 3 leaves the
			// current music playing.
			if (backgroundMusics.Length > clipNo && backgroundMusics [clipNo] != null) {

				currentClip = backgroundMusics [clipNo];

				isClipChange = true; 
			}
		}

		/// <summary>
		/// Changes the BG sound.
		/// </summary>
		public static void ChangeBGSound () 
		{
			
			switch (Application.loadedLevelName.ToLower()) {
				
			case "0_scene":
			case "mainmenu":
			case "wait":
			case "dummyscene":
			case "profileuilandscape":
			case "profileui":
				if (defaultBackMusic == null ) {
					return;
				}
				// Only a different clip is flagged, so moving between menu scenes keeps the
				// default track playing without restarting it.
				if (currentClip != defaultBackMusic) {
					currentClip = defaultBackMusic;
					isClipChange = true; 
				}
				
				break;
				
			default:
				if (backgroundMusics.Length <= 0)
					return;

				// The integer maximum is exclusive, so four clips give an index from 0 to 3.
				int musicIndex = Random.Range (0, backgroundMusics.Length);

				AudioPlayBG(musicIndex);
				break;
			}
		}

		#endregion // API Method
    }
}
