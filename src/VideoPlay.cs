/*
 * Plays the promo video full screen on black, cancellable by touch input, then loads the scene
 * named in PGS.
 */
using UnityEngine;

public class VideoPlay : MonoBehaviour {
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		Handheld.PlayFullScreenMovie (PGS.PromoVideoName, Color.black,FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel (PGS.SceneName);
	}
}
