/*
    _Fountain.cs
    Version 0.1
*/

using UnityEngine;

namespace IxlaVel.Gaming.Engine {
	// Base class: nothing in the project says more of it than its name.
	public abstract class _Fountain : MonoBehaviour
	{
	}
}
