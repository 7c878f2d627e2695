using UnityEngine;

/// <summary>
/// Scene placeholder component; its Start and Update do nothing.
/// </summary>
public class SceneLoad : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
	  }

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
	  }
}
