/*
	_Joystick.cs
	Version 1.8
*/

using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine {
	// Pre-requisites
	[RequireComponent(typeof(GUITexture))]

	// Class
	public abstract class _Joystick : MonoBehaviour
	{
		/*
		|--------------------------------------------------------------------------
		| Define variables
		|--------------------------------------------------------------------------
		*/
		public bool IsJoystick;
		public bool IsAutoScreenSize = true;
		/// <summary>
		/// Percent of the shorter screen side used for the square texture when IsAutoScreenSize is
		/// set; 12.5 on a 1920x1080 screen gives 135 pixels.
		/// </summary>
		public float ScreenPerForAutoSize = 12.5f;
		public bool IsScreenTouchZone = true;
		public ScreenTouchZoneType TouchZoneType = ScreenTouchZoneType.HorizontalLeft;

		/// <summary>
		/// Pixels added outward on each side after the border, clamped to the limits picked by
		/// TouchZoneType.
		/// </summary>
		public Buffer TouchZoneBuffer = Buffer.Zero;

		public TouchZoneBorderBase BorderBase;
		/// <summary>
		/// Percent taken off each side of the touch zone, measured against the zone or the screen
		/// as BorderBase chooses.
		/// </summary>
		public Buffer TouchZoneBorder = Buffer.Zero;
		
		public bool Normalize;
		
		public int TapCount;
		public bool IsFingerDown;
	    private Rect touchZone;
	    
		private float lastFingerId = -1;
		private float tapTimeWindow;
		private Vector2 fingerDownPos;
		
		private GUITexture gui;
		private Rect defaultRect;
		private Vector2 guiTouchOffset;
		private Vector2 guiCenter;
		
		private float xMin, xMax, yMin, yMax;
		
		private float guiX, guiY;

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
			if (fingerCount == 0 && IsJoystick) { ResetJoystick(); SetGUIImage(guiX, guiY); }
			
			//Joystick to to other direction, check for touch
			for (var i = 0; i < fingerCount; i++) 
			{
				//Get touch information
				Touch touch = Input.GetTouch(i);
				
				//Storemtouch touch position
				fingerDownPos = touch.position;
				
				//Invert touch Y
				fingerDownPos.y = Screen.height - touch.position.y;
				
				//Check touch zone
				if (touchZone.Contains(fingerDownPos)) {
				    
				    //Finger down is true
				    IsFingerDown = true;
				    
				    if (IsScreenTouchZone) {
				        // Moves the texture relative to the default center; y is subtracted the
				        // other way because both values are measured from the top while pixelInset
				        // grows upward.
				        SetGUIImage(fingerDownPos.x - defaultRect.center.x, defaultRect.center.y - fingerDownPos.y);
				    }
				    
				    //Textrure follow theh direction
				    if (IsJoystick) {
				        LatchedFinger(touch.fingerId);
				    } else {
				        //Change oppacity
				        gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.75f);
				    }
				}
				
				//Reset joystick only if we are not tpouch to image
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)  ResetJoystick();
			}
		}
		/*
		|--------------------------------------------------------------------------
		| Perform GUI 
		|--------------------------------------------------------------------------
		*/
		private void SetGUIImage(float x, float y) {

            // Places the inset at x and y; auto sizing also sets its size, else the size is kept.
            if (IsAutoScreenSize) {
                if (Screen.width < Screen.height) {
                    gui.pixelInset = new Rect(x, y, Screen.width * (ScreenPerForAutoSize / 100), Screen.width * (ScreenPerForAutoSize / 100));
                } else {
                    gui.pixelInset = new Rect(x, y, Screen.height * (ScreenPerForAutoSize / 100), Screen.height * (ScreenPerForAutoSize / 100));
                }
            } else {
                gui.pixelInset = new Rect(x, y, gui.pixelInset.width, gui.pixelInset.height);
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
			
			//Store the guiPixelInsetX & guiPixelInsetY
			guiX = gui.pixelInset.x; guiY = gui.pixelInset.y;
			
			// Sizing runs before defaultRect is copied so the copy and the y flip below use the
			// scaled height.
			SetGUIImage(gui.pixelInset.x, gui.pixelInset.y);
			
			//Keep a copy of the default rect
			defaultRect = gui.pixelInset;
			
			//Make this pixelInset coordinate relative to the texture position
			defaultRect.x += transform.position.x * Screen.width;
			// Flips to a top-left origin to match the inverted touch y; with screen height 1080,
			// position y 0.1 and rect height 135 this gives 1080 - (108 + 135) = 837.
			defaultRect.y = Screen.height - (transform.position.y * Screen.height + defaultRect.height);
			
			//Setup Touch Zone
			if (IsScreenTouchZone) {
			    //store default rect value
			    touchZone = defaultRect;
			    // Limits start at the rect edges; each case below widens only the axes it sets,
			    // and the buffer step later clamps against these limits.
			    xMin = defaultRect.xMin;
			    xMax = defaultRect.xMax;
			    yMin = defaultRect.yMin;
			    yMax = defaultRect.yMax;
			
			    
			    // Y runs down from the top here, so the Bottom cases take the larger half of y.
			    // Screen.width / 2 is integer division, so a width of 1081 gives 540.
			    switch (TouchZoneType) {
			        //---------------------------------------------------
			        // None
			        //---------------------------------------------------
			        case ScreenTouchZoneType.None:
			            // None and unknown types keep the limits at the rect edges, so the
			            // overrides below reassign the same values.
			            touchZone = defaultRect;
			            break;
			            
			        //---------------------------------------------------
			        // Horizontal
			        //---------------------------------------------------
			        case ScreenTouchZoneType.Horizontal:
			            xMin = 0;
			            xMax = Screen.width;
			        break;
			        
			        //---------------------------------------------------
			        // Horizontal Left
			        //---------------------------------------------------
			        case ScreenTouchZoneType.HorizontalLeft:
			            xMin = 0;
			            xMax = Screen.width / 2;
			        break;
			        
			        //---------------------------------------------------
			        // Horizontal Right
			        //---------------------------------------------------
			        case ScreenTouchZoneType.HorizontalRight:
			            xMax = Screen.width;
			            xMin = Screen.width / 2; 
			        break;
			        
			        //---------------------------------------------------
			        // Vertical
			        //---------------------------------------------------
			        case ScreenTouchZoneType.Vertical:
			            yMin = 0;
			            yMax = Screen.height;
			        break;
			        
			        //---------------------------------------------------
			        // Vertical Bottom
			        //---------------------------------------------------
			        case ScreenTouchZoneType.VerticalBottam:
			            yMax = Screen.height;
			            yMin = (Screen.height / 2);
			        break;
			        
			        //---------------------------------------------------
			        // Vertical Top
			        //---------------------------------------------------
			        case ScreenTouchZoneType.VerticalTop:
			            yMin = 0;
			            yMax = Screen.height / 2;
			        break;
			        
			        //---------------------------------------------------
			        // Bottom Left Corner
			        //---------------------------------------------------
			        case ScreenTouchZoneType.BottomLeftCorner: 
			            xMin = 0;
			            xMax = Screen.width / 2;
			            yMin = Screen.height / 2;
			            yMax = Screen.height;
			        break;
			        
			        //---------------------------------------------------
			        // Bottom Right Corner
			        //---------------------------------------------------
			        case ScreenTouchZoneType.BottomRightCorner:
			            xMin = (Screen.width / 2);
			            xMax = Screen.width;
			            yMin = Screen.height / 2;
			            yMax = Screen.height;
			        break;    
			        
			        //---------------------------------------------------
			        // Top Left Corner
			        //---------------------------------------------------
			        case ScreenTouchZoneType.TopLeftCorner:
			            xMin = 0;
			            xMax = Screen.width / 2;
			            yMin = 0;
			            yMax = Screen.height / 2;
			        break;

			        //---------------------------------------------------
			        // Top Right Corner
			        //---------------------------------------------------
			        case ScreenTouchZoneType.TopRightCorner:
			            xMin = (Screen.width / 2);
			            xMax = Screen.width;
			            yMin = 0;
			            yMax = Screen.height / 2;
			        break;    
			       
			        default:
			            touchZone = defaultRect;
			        break;
			    }
			    
			    //override touch zone
			    touchZone.xMin = xMin;
			    touchZone.xMax = xMax;
			    touchZone.yMin = yMin;
			    touchZone.yMax = yMax;
			} else {
			    //override all the values
				xMin = 0;
				// Without a screen zone the limits span the whole screen, so a buffer can grow the
				// rect up to the screen edges.
				xMax = Screen.width;
				yMin = 0;
				yMax = Screen.height;
			    
			    touchZone = defaultRect;
			}
			
			if (IsScreenTouchZone) {
			    if (BorderBase == TouchZoneBorderBase.RectSize) {
			        // Each side's percent is of the zone's size before any border is taken off.
			        float zoneWidth = touchZone.width, zoneHeight = touchZone.height;
			        touchZone.xMin += (zoneWidth * (TouchZoneBorder.Left / 100));
    			    touchZone.xMax -= (zoneWidth * (TouchZoneBorder.Right / 100));
    			    touchZone.yMin += (zoneHeight * (TouchZoneBorder.Top / 100));
    			    touchZone.yMax -= (zoneHeight * (TouchZoneBorder.Bottom / 100));
			    } 
			    
			    if (BorderBase == TouchZoneBorderBase.ScreenSize) {
			        // Screen-based borders use the full screen size, so the order of these four
			        // lines does not matter.
			        touchZone.xMin += (Screen.width * (TouchZoneBorder.Left / 100));
    			    touchZone.xMax -= (Screen.width * (TouchZoneBorder.Right / 100));
    			    touchZone.yMin += (Screen.height * (TouchZoneBorder.Top / 100));
    			    touchZone.yMax -= (Screen.height * (TouchZoneBorder.Bottom / 100));
			    }
			    
			}
			
			if (TouchZoneBuffer != Buffer.Zero) {
			    // A Left buffer of 60 on a zone starting at 40 with a limit of 0 gives 0, not -20.
			    touchZone.xMin = (touchZone.xMin - TouchZoneBuffer.Left) <= xMin ? xMin : (touchZone.xMin - TouchZoneBuffer.Left);
			    touchZone.xMax = (touchZone.xMax + TouchZoneBuffer.Right) >= xMax ? xMax : (touchZone.xMax + TouchZoneBuffer.Right);
			    touchZone.yMin = (touchZone.yMin - TouchZoneBuffer.Top) <= yMin ? yMin : (touchZone.yMin - TouchZoneBuffer.Top);
			    touchZone.yMax = (touchZone.yMax + TouchZoneBuffer.Bottom) >= yMax ? yMax : (touchZone.yMax + TouchZoneBuffer.Bottom);
			}
			
			//Store values of offset and center
			guiTouchOffset.x = defaultRect.width;
			guiTouchOffset.y = defaultRect.height;
			
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
			
			//Compute default boundary if min and max both are zero
			if (guiBoundary.Max == Vector2.zero && guiBoundary.Min == Vector2.zero) {
				// Only filled when both corners are zero, so a preset boundary is kept.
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
			// Deactivates the object, so Update stops running until something reactivates it.
			gameObject.active = false;		
		}
		
		/*
		|--------------------------------------------------------------------------
		| Reset that joystick 
		|--------------------------------------------------------------------------
		*/
		void ResetJoystick() 
		{
			lastFingerId = -1;
			IsFingerDown = false;
			// Restores the original inset position (with the current auto size); the joystick branch
			// then sets that inset again with the default size. Alpha drops to 0.05 on both paths,
			// and Update raises it to 0.75 on touch only for non-joystick controls.
			SetGUIImage(guiX, guiY);
			if(IsJoystick) {
				//Release the joystick
				gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.05f);
	
				//Reset the pixelrect back to the default position
				gui.pixelInset = new Rect(guiX, guiY, defaultRect.width, defaultRect.height);
				
				//Reset finger down position
				fingerDownPos = Vector2.zero;
			} else {
			    //Change oppacity
			    gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.05f);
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
			if (lastFingerId == fingerId) if (IsJoystick) ResetJoystick();
		}
	}
}
