using IxlaVel.Gaming.Engine;
using UnityEngine;

//#################################################################
//SOUND VOLUME
//#################################################################
namespace IxlaVel.Gaming.Engine
{
	//Utility class to use throughout the engine
	[System.Serializable]	//this is to show this in inspector
	public class MusicWheel
	{
		int maxSet;
		
		// Texture offset data holder to set on slider ring GUI
		Material materail;
		
		// Texture offset data holder to set on slider ring GUI
		Vector2 textureOffsetValue;
		
		// Rectangle area to detect the touch. 
		// The actual touch must be in these area to calculate the offset for slider
		Rect rect;
		
		// The Gui camera to get the boundaries
		Camera rectCam;
		
		// Offset ring to set the fill texture value
		Transform offsetSlider;
		
		// Slider ring as a GUI which is circular.
		// This is a handler for the slider GUI 
		GameObject sliderRing;
		
		float touchAngle;
	
		float clampedAngle;
		
		float clampedValueSet;
		
		float offsetValue;
						
		Vector2 center = Vector2.zero;
		
		Vector2	touchTopDirection = Vector2.zero;

		Vector2	centerTouch;
	
		// Oversized - Unused space angle minus 
		int	boundAngle = 30;
		
		
		float	rotationValue;
		
		float	lastAngle;
		
		float	newAngleOffset;
		
		float	parentAngleOffset;
		
		RotaionDirection	rotationmode;
		
		
		/// <summary>
		/// Example: boundAngle 90 and maxOffsetValue 30 give clampedAngle 270 and clampedValueSet
		/// 270*30/360 = 22.5.
		/// </summary>
		public MusicWheel(float parentAngle, GameObject offsetRing, GameObject slider, int maxOffsetValue, int boundAngle, Rect touchRect)
		{		
			maxSet = maxOffsetValue;					// Maximum increment value for slider
			offsetSlider = offsetRing.transform;		// Offset ring  as GameObject. This is to set texture offset
			rect = touchRect;							// Touch detection area
			this.boundAngle = boundAngle;				// Total Oversize
			parentAngleOffset = parentAngle;			// Parent Transform Angle 
			sliderRing = slider;						// Slider Ring as GameObject. This  is to rotate the object
			
			// Must run before SetOffset, which measures touches from center.
			CalculateRectTopDirection();

			materail = offsetSlider.renderer.material;
			
			// Initialise the Fill texture value to get setup
			textureOffsetValue = Vector2.zero;
			
			clampedAngle = (360 - this.boundAngle);
			clampedValueSet = (clampedAngle * maxSet) / 360;
			
		}
		
		
		
		public float RotationValue
		{
			get
			{
				return rotationValue;
			}
			
			set
			{
				rotationValue = value;
			}
		}	
		
		public RotaionDirection RotationMode
		{
			get
			{
				return rotationmode;
			}
			
			set
			{
				rotationmode = value;
			}
		}	
		
		public Rect TouchArea
		{
			get
			{
				return rect;
			}
			
			set
			{
				rect = value;
				
				CalculateRectTopDirection();
			}
		
		}
		
		/// <summary>
		/// Builds the vector from the rect centre to the middle of the edge at rect.y. Touch angles
		/// are measured from it. It is recomputed whenever TouchArea is set.
		/// </summary>
		private void CalculateRectTopDirection()
		{
			center = new Vector2( rect.x + (rect.width / 2), rect.y + (rect.height / 2) );
			touchTopDirection.y = rect.y;
			touchTopDirection.x = center.x;
			touchTopDirection -= center;
	
		}
		
		// Method to set the value to the slider + offset
		public float SetOffset(Vector2 touchPos)
		{			
			centerTouch = ( touchPos - center );
			// Vector2.Angle only returns 0..180, so touches with negative x are mirrored to give
			// the full 0..360.
			touchAngle = Vector2.Angle(touchTopDirection, centerTouch);
				
			if (centerTouch.x < 0 )
			{
				touchAngle = 360 - touchAngle;
			}
			
			
			// The parent's Z rotation is removed, then negatives wrap back into 0..360.
			touchAngle -= parentAngleOffset ;
			
			if (touchAngle < 0 )
			{
				touchAngle = 360 + touchAngle;
			}	
			
				lastAngle 		= rotationValue / clampedAngle;
				newAngleOffset 	= 	touchAngle - lastAngle;
				
				sliderRing.transform.eulerAngles = new Vector3 (0, 0, newAngleOffset);
				// Normalized by clampedAngle, not 360, so angles in the unused band clamp to 1.
				// With 270 usable, 135° gives 0.5.
				rotationValue = Mathf.Clamp01( touchAngle /  clampedAngle );
				
			setRingBar();
			
			return rotationValue;
	
		}
		
		public float SetOffset( float rotaion01 )
		{
			// Input is clamped, so values outside 0..1 land on the ends.
			rotationValue = Mathf.Clamp01( rotaion01 );
			setRingBar();
			return rotationValue;
		}
		
		private void setRingBar()
		{
			// Example: 0.5 * 22.5 gives a texture offset of 11.25.
			offsetValue = ( rotationValue * clampedValueSet ) ;	
			
			// Compared with the previous offset before overwriting, so the ring spins forward as
			// the value grows and in reverse as it shrinks. Equal values keep the current mode.
			// sliderRing must carry a TextZero.
			if(textureOffsetValue.x > offsetValue)
			{
				sliderRing.GetComponent< TextZero >().RotationMode = RotaionDirection.Reverse;
				
			}
			else if(textureOffsetValue.x < offsetValue)
			{
				sliderRing.GetComponent< TextZero >().RotationMode = RotaionDirection.Forward;
				
			}
	
			textureOffsetValue.x = offsetValue;
			materail.mainTextureOffset = textureOffsetValue;
			
		}
		
		
	}
}
