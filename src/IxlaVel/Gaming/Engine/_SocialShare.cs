/*
 * Drives a share panel that slides in over the paused game and posts a message to Facebook,
 * Twitter or e-mail through the Prime31 Android plugins. Share stores the message in statics and
 * runs SocialEvent("open"). While the panel is on, Update raycasts mouse-up clicks through the
 * share camera and passes the hit collider's tag to SocialEvent as the action. Plugin callbacks
 * show result alerts, log shares to FuseAPI and clear the posting flags, and "back" slides the
 * panel out and restores the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Prime31;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _SocialShare : MonoBehaviour
	{		
		
		#region // Variable

		public GameObject ShareWindow;
		
		public GameObject FBTint;
		
		public GameObject TweetTint;
		
		public BoxCollider FBBut;
		
		public BoxCollider TweetBut;
		
		private Vector3 hideLocation;
		
		/// <summary>
		/// Update reads this static gate, and clicks are raycast only while it is true.
		/// </summary>
		public static bool IsShareOn ;
		
		private bool isShown = false;
		
		/// <summary>
		/// The layer is saved on open and restored on back.
		/// </summary>
		private string lastLayer ;
		
		private Camera guiCam;
		
		private bool isPostOn = false ;

		private bool isShareClicked = false ;
		
		/// <summary>
		/// The message parts are static, so every action posts whatever the latest Share call on
		/// any instance stored.
		/// </summary>
		private static string messageText ;
		
		private static string messageLinkText ;
		
		private static string messageLink = null ;
		
		private static string messageIconLink ;
		
		#endregion // Variable   

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake () 
		{
			NotificationCentre.AddObserver(this, "SocialEvent");		
		}
		
		/// <summary>
		/// Raises the enable event.
		/// </summary>
		private void OnEnable()
		{
			// Listen to twitter events
			TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
			// Each handler added here is removed in OnDisable. Re-enabling therefore adds no
			// duplicates, and a disabled panel gets no plugin callbacks.
			TwitterManager.requestDidFailEvent += requestDidFailEvent;
			
			// listen to facebook events
			FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
			FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		}

		/// <summary>
		/// Raises the disable event.
		/// </summary>
		private void OnDisable()
		{
			// Remove all event handlers
			TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
			TwitterManager.requestDidFailEvent -= requestDidFailEvent;
			
			FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
			FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		}
		
		/// <summary>
		/// Composers the completed F.
		/// </summary>
		/// <param name="isSuccess">If set to <c>true</c> is success.</param>
		private void ComposerCompletedFB (bool isSuccess)
		{
		}
		
		/// <summary>
		/// Composers the completed tweeter.
		/// </summary>
		/// <param name="isSuccess">If set to <c>true</c> is success.</param>
		private void ComposerCompletedTweeter (bool isSuccess)
		{
		}
		
		/// <summary>
		/// Shares the dialog succeeded event.
		/// </summary>
		/// <param name="result">Result.</param>
		private void shareDialogSucceededEvent (Dictionary<string, object> result)
		{
			MyDebug.Log("Facebook post sucessfull ");
			
			Prime31.Utils.logObject( result );

				
			// A result that has none of the three completion keys is reported as a failed post.
			if(result.ContainsKey("com.facebook.platform.extra.DID_COMPLETE") == false &&
			   result.ContainsKey("com.facebook.platform.extra.COMPLETION_GESTURE") == false &&
			   result.ContainsKey("com.facebook.platform.protocol.PROTOCOL_ACTION") == false)
			{
				EtceteraAndroid.showAlert(PGS.ApplicationName, "Message posting fail", "OK!");

				isPostOn = false ;
				isShareClicked = false ;
				return ;
			}

			// If the feed dialog completed with the post gesture, a success alert is shown and a
			// ShareData event with post=Facebook is logged. The shared FuseAPIData is cleared
			// first so that earlier entries are not sent with it.
			if(result["com.facebook.platform.extra.DID_COMPLETE"].ToString() == "true" &&
			   result["com.facebook.platform.extra.COMPLETION_GESTURE"].ToString() == "post" &&
			   result["com.facebook.platform.protocol.PROTOCOL_ACTION"].ToString() == "com.facebook.platform.action.reply.FEED_DIALOG")
			{
				EtceteraAndroid.showAlert(PGS.ApplicationName, "Message successfully posted", "OK!");
				
				PGS.FuseAPIData.Clear();
				PGS.FuseAPIData.Add("post", "Facebook");
				FuseAPI.RegisterEvent("ShareData", PGS.FuseAPIData);
			}
			
			// If the same dialog was closed by cancel, a separate alert is shown. Any other
			// combination shows nothing but still clears the flags below.
			if( result["com.facebook.platform.extra.DID_COMPLETE"].ToString() == "true" &&
			   result["com.facebook.platform.extra.COMPLETION_GESTURE"].ToString() == "cancel" &&
			   result["com.facebook.platform.protocol.PROTOCOL_ACTION"].ToString() == "com.facebook.platform.action.reply.FEED_DIALOG")
			{
				EtceteraAndroid.showAlert(PGS.ApplicationName, "Sharing Cancelled", "OK!");
			}
			
			isPostOn = false ;
			isShareClicked = false ;

		}
		
		/// <summary>
		/// Shares the dialog failed event.
		/// </summary>
		/// <param name="error">Error.</param>
		private void shareDialogFailedEvent (P31Error error)
		{
			// This only logs and leaves the posting flags as they are.
			MyDebug.Log ("Facebook post fail: ERROR: " + error);
		}

		#region Twitter Method
		
		/// <summary>
		/// Raises the request did finish event event.
		/// </summary>
		/// <param name="result">Result.</param>
		private void requestDidFinishEvent (object result)
		{
			
			// Any non-null result counts as a posted tweet. A null result shows no alert but still
			// clears the flags.
			if (result != null)
			{
				EtceteraAndroid.showAlert(PGS.ApplicationName, "Message successfully posted", "OK!");

				PGS.FuseAPIData.Clear();
				PGS.FuseAPIData.Add("post", "Twitter");
				FuseAPI.RegisterEvent("ShareData", PGS.FuseAPIData);
			}

			isPostOn = false ;
			isShareClicked = false ;
		}
		
		/// <summary>
		/// Raises the request did fail event event.
		/// </summary>
		/// <param name="error">Error.</param>
		private void requestDidFailEvent (string error)
		{
			MyDebug.Log ("Twitter requestDidFailEvent: " + error);
			
			EtceteraAndroid.showAlert(PGS.ApplicationName, "Twitter post fail", "OK!");

			isPostOn = false ;
			isShareClicked = false ;
		}
		#endregion // Twitter Method
		
		#region Facebook Method

		/// <summary>
		/// Raises the session opened event.
		/// </summary>
		private void sessionOpenedEvent()
		{
			MyDebug.Log( "SocialShare::sessionOpenedEvent => Successfully logged in to Facebook" );
		}
		
		#endregion // Facebook Method

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start () 
		{

			FBTint.SetActive ( false );
			TweetTint.SetActive ( false );
			
			TweetBut.enabled = true;
			FBBut.enabled = true;

			// Update uses this camera to turn screen clicks into rays, so an object tagged
			// Sharecam must exist when Start runs.
			guiCam = GameObject.FindWithTag ("Sharecam").camera ;
			

			FacebookAndroid.init (true);
			

			// Twitter is set up only when both the consumer key and the secret were loaded.
			if (!string.IsNullOrEmpty(LoadXML.TwitterInfo.ConsumerKey) && !string.IsNullOrEmpty(LoadXML.TwitterInfo.ConsumerSecret))
			{
				TwitterAndroid.init (LoadXML.TwitterInfo.ConsumerKey, LoadXML.TwitterInfo.ConsumerSecret,
				                     "twitterplugin");
			}



		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update () 
		{


			if (IsShareOn == false)
				return ;

			Ray ray = guiCam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
		
			// The hit collider's tag names the action. SocialEvent lowercases it, so a tag of
			// Twitter runs the twitter case, and a tag that matches no case does nothing.
			if (Input.GetMouseButtonUp (0) && Physics.Raycast (ray , out hit)) {
				StartCoroutine (SocialEvent (hit.collider.tag));
			}

			if (isShown)
			{
				// This is set again every frame while the panel is shown, overriding any other
				// layer change until back.
				GameEngine.CurrentLayer = "Social";
			}
			
		}
		
		/// <summary>
		/// Share the specified message.
		/// </summary>
		/// <param name="message">Message.</param>
		public void Share( string message)
		{
			// Missing parts become empty strings, and the mail action then leaves out the url
			// line.
			Share ( message , string.Empty , string.Empty , string.Empty );
		}
		
		
		/// <summary>
		/// Share the specified message and link.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="link">Link.</param>
		public void Share( string message , string link)
		{
			Share ( message , link , string.Empty , string.Empty );
		}
		
		/// <summary>
		/// Share the specified message and link.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="link">Link.</param>
		public void Share( string message , string link , string linkName , string iconLink)
		{
			messageText = message ;
			messageLink = link ;
			messageLinkText = linkName ;
			messageIconLink = iconLink ;
			
			StartCoroutine (SocialEvent ("open"));
		}
		
		/// <summary>
		/// Socials the event.
		/// </summary>
		/// <returns>The event.</returns>
		/// <param name="eventName">Event name.</param>
		private IEnumerator SocialEvent (string eventName)
		{
			switch (eventName.ToLower ()) 
			{
				
			case "open":
				
				// This is paired with the EnableButtons notification posted in the back case.
				NotificationCentre.PostNotification(new Notification(this, "DisableButtons"));
				
				IsShareOn = true;
				
				isShown = true;

				lastLayer = GameEngine.CurrentLayer;
				
				GameEngine.PauseGame (false);

				MyDebug.Log("SocialShare::SocialEvent => Social Open Called");
				
				// Slides the panel to local y 0 over one second. ignoretimescale keeps the tween
				// running whatever Time.timeScale is.
				iTween.MoveTo( ShareWindow , iTween.Hash("Name", "SocialMove", "isLocal", true, "ignoretimescale", true, "y", 0, "time", 1.0f));	            
				
				MyDebug.Log("SocialShare::SocialEvent => Social Windows Moving");
				
				break;
				
			case "facebook":

				if (GameEngine.IsInternetConnection())
				{
					Dictionary < string , object> parameters = new Dictionary<string,object > ();
					
					// The dialog links to the application URL, uses the app name as caption and
					// title, and uses the message as its description.
					parameters.Add("link", PGS.ApplicationURL);
					
					parameters.Add("caption", PGS.ApplicationName);
					
					parameters.Add("name", PGS.ApplicationName);
					
					parameters.Add("picture", messageIconLink);
					
					parameters.Add("description" , messageText);
					
					FacebookAndroid.showFacebookShareDialog (parameters);
					MyDebug.Log("Share :: facebook......" + messageText);
					isPostOn = true ;
				}
				else
				{
					EtceteraAndroid.showAlert(PGS.ApplicationName, "Internet connection not available", "OK");
				}
				
				break;
				
			case "twitter":

				if (GameEngine.IsInternetConnection())
				{
					MyDebug.Log("Share :: twitter " + TwitterAndroid.isLoggedIn());
					
					if (TwitterAndroid.isLoggedIn())
					{
						MyDebug.Log("Share :: twitter Login");
						
						// The text and the link are joined with nothing between them: "Hi" and "L"
						// become "HiL".
						TwitterAndroid.postStatusUpdate (messageText + string.Empty + messageLink);
					}
					else
					{
						MyDebug.Log("Share :: twitter show Login");
						
						// When not logged in, only the login dialog is shown and nothing is posted
						// on this pass.
						TwitterAndroid.showLoginDialog (false);
					}
					
					isPostOn = true ;
				}
				else
				{
					EtceteraAndroid.showAlert(PGS.ApplicationName, "Internet connection not available", "OK");
				}

				break;
				
			case "mail":
				
				if (GameEngine.IsInternetConnection()) 
				{
					
					if (!string.IsNullOrEmpty(messageLink))
					{
						// When there is a link, the body is the text followed by a <br/> break and
						// the url line. The mail case sets no posting flag.
						EtceteraAndroid.showEmailComposer (string.Empty, PGS.ApplicationName, messageText + "<br/>url : " + messageLink, true);
					}
					else
					{
						EtceteraAndroid.showEmailComposer (string.Empty, PGS.ApplicationName, messageText, true);
					}
					
				} 
				else
				{
					EtceteraAndroid.showAlert(PGS.ApplicationName, "Internet connection not available", "OK!");
				}
				
				break;
				
			case "back":
				
				iTween.MoveTo( ShareWindow , iTween.Hash("Name", "SocialMove", "isLocal", true, "ignoretimescale", true, "y", -150.0f, "time", 0.3f));
				
				// Waits the tween's 0.3 seconds, so the game resumes and the layer is restored
				// only after the panel is off screen.
				yield return StartCoroutine (GameEngine.Wait ( 0.3f ));
				
				isShown = false;
				
				GameEngine.UnPauseGame();
				
				GameEngine.CurrentLayer = lastLayer;
				
				IsShareOn = false;

				isPostOn = false ;
				
				isShareClicked = false ;
				
				NotificationCentre.PostNotification(new Notification(this, "EnableButtons"));
				
				break;
			}
		}
		}
}
