/*
	_JoystickBackup.cs
	Version 1.8
*/

using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine {
	// Pre-requisites
	[RequireComponent(typeof(GUITexture))]

	// Class
	public abstract class _JoystickBackup : MonoBehaviour
	{
		/*
		|--------------------------------------------------------------------------
		| Define variables
		|--------------------------------------------------------------------------
		*/
		public bool IsTouchPad;
		
		/// <summary>
		/// Replaced in SetJoystick by defaultRect on every path, so a value set in the Inspector
		/// never survives Start.
		/// </summary>
		public Rect TouchZone;
		public bool IsScreenTouchZone;
		public bool IsAutoScreenSize = true;
		public float ScreenPerForAutoSize = 12.5f;
		public ScreenTouchZoneType TouchZoneType;
		
		/// <summary>
		/// Per-axis threshold in Position units; a value of 1 makes the Normalize step divide by
		/// zero.
		/// </summary>
		public Vector2 DeadZone = Vector2.zero;
		public bool Normalize;
		/// <summary>
		/// Output per axis, clamped to -1..1 for the touch pad; for the joystick it is bounded the
		/// same way by guiBoundary.
		/// </summary>
		public Vector2 Position;
		
		public int TapCount;
		public bool IsFingerDown;

		private float lastFingerId = -1;
		private float tapTimeWindow;
		private Vector2 fingerDownPos;
		
		private GUITexture gui;
		private Rect defaultRect;
		private Vector2 guiTouchOffset;
		private Vector2 guiCenter;

		private Boundary guiBoundary = new Boundary();
		
		/*
		|--------------------------------------------------------------------------
		| Unity functions
		|--------------------------------------------------------------------------
		*/
		//Start is called in the first frame update update
		protected virtual void Start() 
		{
			//Setup the joystick
			SetJoystick();
		}

		//Update ia called every frame update
		protected virtual void Update()
		{
			//Fetch fingercount
			var fingerCount = Input.touchCount;
			
			//If we havn't tounch the screen, but we are joystick, reset the joystick
			if (fingerCount == 0 && !IsTouchPad) 
				ResetJoystick();
			
			//Joystick to to other direction, check for touch
			for (var i = 0; i < fingerCount; i++) 
			{
				//Get touch information
				Touch touch = Input.GetTouch(i);
				
				//Check if the guiTexture is being touched
				Vector2 guiTouchPos = touch.position - guiTouchOffset;
				
				//Store the touch position where the finger went down; touches, TouchZone and HitTest
				//all count y up from the bottom of the screen
				if (touch.phase == TouchPhase.Began) fingerDownPos = touch.position;
				
				//Check touch touch zone
				if (IsTouchPad) {
					//If touch zone was touched
					if (TouchZone.Contains(touch.position)) { 
					    //Finger down is true
						IsFingerDown = true;
						TapCount = touch.tapCount;
						//Change the opacity of gui
						gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.8f);
						
					}
				} else {
					//If the joystick GUITexture was touched
					if (gui.HitTest(touch.position)) {
					    //Finger down is true
						IsFingerDown = true;
						TapCount = touch.tapCount;
						//Change the opacity of gui
						gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.8f);
					}
				}
				
				//Joystick to to other direction, check for touch
				if (IsTouchPad && IsFingerDown) {
					//Calculate the new position
					Position.x = Mathf.Clamp((touch.position.x - fingerDownPos.x) / (TouchZone.width / 2), -1, 1);
					// Dividing by half the zone size maps a drag of half the zone to 1 before
					// clamping.
					Position.y = Mathf.Clamp((touch.position.y - fingerDownPos.y) / (TouchZone.height / 2), -1, 1);
				} else if (IsFingerDown) {
					//touch to to other direction other wise
					//Position the gui texture to joystick handle
					gui.pixelInset = new Rect(Mathf.Clamp(guiTouchPos.x, guiBoundary.Min.x, guiBoundary.Max.x), Mathf.Clamp(guiTouchPos.y, guiBoundary.Min.y, guiBoundary.Max.y), gui.pixelInset.width, gui.pixelInset.height);
				}
				
				//Reset joystick only if we are not tpouch to image
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) ResetJoystick();
			}
			
			//Calculate the joystick Joystick Positions
			if (!IsTouchPad) {
				//Calculate the new position
				Position.x = (gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x;
				// Since guiCenter is defaultRect.x plus half the width, this is the inset's shift
				// divided by half the size; a 67.5 pixel shift on a 135 pixel texture gives 1.
				Position.y = (gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y;
			}
			
			//Check for deadzone
			float x = Mathf.Abs(Position.x);
			float y = Mathf.Abs(Position.y);

			if (x < DeadZone.x) {
				Position.x = 0;
			} else if (Normalize) {
				// Rescales the remaining range to start at 0; with DeadZone 0.2 an input of 0.6
				// becomes 0.4 / 0.8 = 0.5.
				Position.x = Mathf.Sign(Position.x) * (x - DeadZone.x) / (1 - DeadZone.x);
			}

			if (y < DeadZone.y) {
				Position.y = 0;
			} else if (Normalize) {
				Position.y = Mathf.Sign(Position.y) * (y - DeadZone.y) / (1 - DeadZone.y);
			}
		}
		/*
		|--------------------------------------------------------------------------
		| Setup the joystick
		|--------------------------------------------------------------------------
		*/
	    internal virtual void SetJoystick() {
	        
	        //Cache the GUITexture component
			gui = GetComponent("GUITexture") as GUITexture;
			
			// Sizing happens before defaultRect is copied so the center and boundary use the
			// scaled size.
			if (IsAutoScreenSize) {
				if (Screen.width < Screen.height) {
					gui.pixelInset = new Rect(gui.pixelInset.x, gui.pixelInset.y, Screen.width * (ScreenPerForAutoSize / 100), Screen.width * (ScreenPerForAutoSize / 100));
				} else {
					gui.pixelInset = new Rect(gui.pixelInset.x, gui.pixelInset.y, Screen.height * (ScreenPerForAutoSize / 100), Screen.height * (ScreenPerForAutoSize / 100));
				}
			}
			
			//Keep a copy of the default rect
			defaultRect = gui.pixelInset;
			
			//Make this pixelInset coordinate relative to the texture position
			defaultRect.x += transform.position.x * Screen.width;
			defaultRect.y += transform.position.y * Screen.height;
			// defaultRect is now the texture's screen rect, so the transform goes to the origin and
			// the inset alone places the texture, as ResetJoystick and the handle set it.
			transform.position = new Vector3(0, 0, transform.position.z);
			gui.pixelInset = defaultRect;
			
			if (IsScreenTouchZone) {
			    TouchZone = defaultRect;
			    
			    switch (TouchZoneType) {
			        //---------------------------------------------------
			        // None
			        //---------------------------------------------------
			        case ScreenTouchZoneType.None:
			            TouchZone = defaultRect;
			            break;
			            
			        //---------------------------------------------------
			        // Horizontal
			        //---------------------------------------------------
			        case ScreenTouchZoneType.Horizontal:
			        //---------------------------------------------------
			        // Horizontal Left
			        //---------------------------------------------------
			        case ScreenTouchZoneType.HorizontalLeft:
			        //---------------------------------------------------
			        // Horizontal Right
			        //---------------------------------------------------
			        case ScreenTouchZoneType.HorizontalRight:
			        //---------------------------------------------------
			        // Vertical
			        //---------------------------------------------------
			        case ScreenTouchZoneType.Vertical:
			        //---------------------------------------------------
			        // Vertical Bottom
			        //---------------------------------------------------
			        case ScreenTouchZoneType.VerticalBottam:
			        //---------------------------------------------------
			        // Vertical Top
			        //---------------------------------------------------
			        case ScreenTouchZoneType.VerticalTop:
			            // Every listed type leaves TouchZone equal to defaultRect, so the zone is
			            // always the texture rect.
			            break;
			        default:
			            TouchZone = defaultRect;
			            break;
			    }
			} else {
			    TouchZone = defaultRect;   
			}
			
			//Store values of offset and center
			guiTouchOffset.x = defaultRect.width * 0.5f;
			guiTouchOffset.y = defaultRect.height * 0.5f;
			
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
			
			//Compute default boundary if min and max both are zero
			if (guiBoundary.Max == Vector2.zero && guiBoundary.Min == Vector2.zero) {
				// Only filled when both corners are zero; the inset may then move half a size
				// either way, which keeps Position within -1..1.
				guiBoundary.Min.x = defaultRect.x - guiTouchOffset.x;
				guiBoundary.Max.x = defaultRect.x + guiTouchOffset.x;
				
				guiBoundary.Min.y = defaultRect.y - guiTouchOffset.y;
				guiBoundary.Max.y = defaultRect.y + guiTouchOffset.y;
			}
	    }

		/*
		|--------------------------------------------------------------------------
		| Disable Joystick 
		|--------------------------------------------------------------------------
		*/
		void Disable() { 
			gameObject.active = false;		
		}
		
		/*
		|--------------------------------------------------------------------------
		| Reset that joystick 
		|--------------------------------------------------------------------------
		*/
		void ResetJoystick() 
		{
			//Release the finger control and set the joystick back to the default position
			IsFingerDown = false;
			
			//If this is a touchable GUITexture control
            if (IsTouchPad) {
				//Change the opacity of gui
				gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.1f);
				
				//Reset the position vector to (0,0)
				Position = Vector2.zero;
			} else {
			    //Reset the pixelrect back to the default position
			    gui.pixelInset = defaultRect;
			    
			    //Reset the position vector to (0,0)
			    Position = Vector2.zero;
			    
			    //Reset finger down position
			    fingerDownPos = Vector2.zero;
			    
			}
		}
		
		/*
		|--------------------------------------------------------------------------
		| Latch Finger 
		|--------------------------------------------------------------------------
		*/
		void LatchedFinger(int fingerId) 
		{
			//If touches don't correspond, reset joystick
			if (lastFingerId == fingerId)
				if (!IsTouchPad)
					ResetJoystick();
		}
	}
}

// Class
public class JoystickBackup : IxlaVel.Gaming.Engine._JoystickBackup
{
}
