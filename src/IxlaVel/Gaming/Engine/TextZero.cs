using UnityEngine;
using IxlaVel.Gaming.Engine;

public class TextZero	:	_TextZero
{

}

namespace IxlaVel.Gaming.Engine
{
	public abstract class _TextZero	:	MonoBehaviour
	{
		//Rotation speed 
		public int				RotationSpeed = 10;
		//initial rotation of the object
		
		public Vector3			Rotation;
		//To continue rotation
		public bool				IsRotateContinue;
		//Rotation direction - Forward, Reverse
		public RotaionDirection RotationMode;
		
		//running vector
		private Vector3			rotaionDirection;
		
		//setting the object into rotation mode
		void Start()
		{
			transform.rotation = Quaternion.Euler(Rotation);
		}
		
		//rotation of object
		void Update()
		{
			// The direction is read again every frame, so RotationMode set from outside
			// (MusicWheel does this) applies on the next Update.
			if (RotationMode == RotaionDirection.Forward) {
					rotaionDirection = new Vector3(0, 0, 1);
			}
			else if (RotationMode == RotaionDirection.Reverse) {
					rotaionDirection = new Vector3(0, 0, -1);
			}
			if (IsRotateContinue) {
					// The speed is in degrees per second around local Z. 10 turns 10° each second
					// whatever the frame rate.
					transform.Rotate(rotaionDirection, RotationSpeed * Time.deltaTime);
			}
		}
	}
}
