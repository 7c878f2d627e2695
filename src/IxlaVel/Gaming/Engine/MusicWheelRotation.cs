using UnityEngine;
using IxlaVel.Gaming.Engine;

public class MusicWheelRotation : _MusicWheelRotation
{

}

namespace IxlaVel.Gaming.Engine
{
	public abstract class _MusicWheelRotation	:	MonoBehaviour
	{
		// Display name for the wheel.
		public		string DisplayText = string.Empty;
		
		// Degree for unused circle area.
		public		int	BoundDegres = 90;
		
		// Maximum increment for the wheel.
		public		int MaxParts = 30;
		
		//MusicWheel Class reference variable
		private		MusicWheel	trackerWheel;
		
		//touch are for set of ring on screen
		private		Rect rectTouchArea;
						
		//CAmera object for setting GUI
		private		Camera camGUI;
						
		//Centre of Touch
		private 	Vector2 center;
		
		//top direction 
		private 	Vector2	centerTopDir;

        //Child attached
		private		GameObject ringOffset;
		/// <summary>
		/// The screen rect of sliderRing, recomputed every frame, is the touch area. TouchArea is
		/// reassigned only while touched, because its setter recomputes the centre.
		/// </summary>
		private		GameObject sliderRing;
		private		GameObject textObject;
		
		//Boolean to display value
		public		bool IsDisplayValue;
		
		//value of the music wheel, from 0 to 100
		public	float Value;
				
		//To display value
		private		TextMesh text;
		
		//neccessary variables
		private		string		objectName;
		private  	RotaionDirection	rotationDirection;
		private		TextZero  sliderRingData;
		
		//Awake method so that child is been recognized at very start
		void Awake()
		{
			//getting  the object name of it child
			objectName = gameObject.name;
			
			//extracting offset,slider ring and text GameObject from Music wheel
			ringOffset 		= GameObject.Find(objectName + "/RingOffset");
			// Children are found by a path built from this object's name. The object and its
			// RingOffset, SliderRing and Text children must keep those names. This runs in Awake
			// so they are found before Start. Start also needs a camera tagged "GUICamera".
			sliderRing		= GameObject.Find(objectName + "/SliderRing");
			// Text must carry a TextMesh, which Start reads.
			textObject		= GameObject.Find(objectName + "/Text");
		}
		
		//setting values to parameters
		void Start()
		{
			//Getting gui camera for calculating bounding box for slider
			camGUI 				= GameObject.FindWithTag("GUICamera").camera;
			
			//calculating bounding box for slider GUI
			rectTouchArea		= GameEngine.GetBoundingRect(sliderRing.transform, camGUI);
			
			//Constructor to pass values
			trackerWheel 		= new MusicWheel(transform.eulerAngles.z, 
		                                     	ringOffset, 
		                                     	sliderRing, 
		                                       	MaxParts,
		                                       	BoundDegres,
		                                       	rectTouchArea);
		
			//getting Text Mesh
			text				= textObject.GetComponent<TextMesh>();
			
			//setting value to music wheel
			trackerWheel.SetOffset( Value / 100);
			
			
		}

		// Update is called once per frame
		void Update () 
		{
			// At every frame update the rect for the touch validation
			rectTouchArea = GameEngine.GetBoundingRect(sliderRing.transform, camGUI);

			// Check the rect contains the current touch or not
			if(rectTouchArea.Contains(_IxlaVelInput.TouchPressed))
			{
				// Set the rectangle for the touch area i.e. Slider GUI
				trackerWheel.TouchArea = rectTouchArea;

				// Set the current touch on slider and calculate the angle for to setup the slider value
				Value = Mathf.RoundToInt( trackerWheel.SetOffset(_IxlaVelInput.TouchPressed) * 100 );
			}		
				
				//Check isDisplayvalue then display text
				if(IsDisplayValue)
				{
					// Value stays a whole number from 0 to 100 because it is rounded from the
					// wheel's 0..1 result. For example, 0.456 shows as 46.
					text.text			=	DisplayText + "\n" + Value;
				}
				else
				{
					text.text			=	DisplayText ;
				}
		}
		
		
		//method to set value from outer class
		public void SetValue(float value)
		{
			// Expects 0..100. Values outside are clamped by SetOffset, so 150 becomes 100.
			Value = Mathf.RoundToInt(trackerWheel.SetOffset(value/100)*100);
		}
	}
}
