/*
    _DontDestroyOnLoad.cs
    Version 0.1
*/

using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine {
	// Base class
	public abstract class _DontDestroyOnLoad : MonoBehaviour
	{
		/*
		|--------------------------------------------------------------------------
		| Awake set don't destroy on load object
		|--------------------------------------------------------------------------
		*/
		protected virtual void Awake()
		{
			// Passing the component keeps its whole GameObject and hierarchy alive when a new
			// scene loads.
			if (gameObject)
				DontDestroyOnLoad(this);
		}
	}
}

// Class
public class DontDestroyOnLoad : IxlaVel.Gaming.Engine._DontDestroyOnLoad
{
}
