using UnityEngine;
using System.Collections;

public class Zoom_Fade : MonoBehaviour
{
	public bool blnZoom;
	private float localX, localY;
	private float _localX, _localY;
	private float Max = 5f;
	private float Min = 2f;
	private float legValue = 0.5f;
	public float alpha=1;
	
	/// <summary>
	/// Static, so every instance shares it: once one has waited, later coroutines in all of them
	/// skip the delay.
	/// </summary>
	public static bool IsCheckScaleTime = false;

	void Start ()
	{
		float a=transform.localScale.x;
		float b=transform.localScale.y;
		_localX = a; _localY = b;
		transform.localScale = new Vector3 (a, b, 0.5f);
				
	}
	
	void Update ()
	{

		localX = transform.localScale.x;
		localY = transform.localScale.y;

		if (blnZoom) {
			// Update starts one per frame while blnZoom holds. Each applies one step, except
			// those that waited while another ended the delay, so it is one step a frame.
			StartCoroutine(waitTemp(0.5f));
		}
	}

	IEnumerator waitTemp(float time)
	{
		if(!IsCheckScaleTime)
		{ 
			for(int i=0;i<transform.GetChildCount ();i++){
				transform.GetChild (i).renderer.material.SetColor("_Color",new Color(1f,1f,1f,alpha));
			}	
			yield return new WaitForSeconds(time);
			if (IsCheckScaleTime) yield break;
		}
		IsCheckScaleTime=true;
		localX += legValue * Time.deltaTime;
		localY += legValue * Time.deltaTime;
		// Alpha falls by the same step the scale grows, so the children fade as the element
		// enlarges.
		alpha -= legValue * Time.deltaTime;
		Color newColor=new Color(1f,1f,1f,alpha);
			for(int i=0;i<transform.GetChildCount ();i++){
				transform.GetChild (i).renderer.material.SetColor("_Color",newColor);
		}	
		transform.localScale = new Vector3 (Mathf.Clamp (localX, Min, Max), Mathf.Clamp (localY, Min, Max));

		if (transform.localScale.x >= Max) {
			blnZoom = false;
			transform.localScale = new Vector3 (_localX, _localY, 0.5f);
		}
	}
}
