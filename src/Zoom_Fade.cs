/*
 * Once blnZoom is set, waits half a second, then grows the scale toward 5 while fading every
 * child's alpha, and finally snaps back to the scale recorded in Start. Update drives it through
 * ZoomFadeStep coroutines that share a static delay flag.
 */
using UnityEngine;
using System.Collections;

public class Zoom_Fade : MonoBehaviour
{
	public bool blnZoom;
	private float localX, localY;
	private float startScaleX, startScaleY;
	private float Max = 5f;
	private float Min = 2f;
	private float zoomSpeed = 0.5f;
	public float alpha=1;
	
	/// <summary>
	/// Static, so it is shared by every instance: after the first coroutine sets it, every later
	/// step in any instance skips the delay.
	/// </summary>
	public static bool IsCheckScaleTime = false;

	void Start ()
	{
		float scaleX=transform.localScale.x;
		float scaleY=transform.localScale.y;
		startScaleX = scaleX; startScaleY = scaleY;
		transform.localScale = new Vector3 (scaleX, scaleY, 0.5f);
				
	}
	
	void Update ()
	{

		localX = transform.localScale.x;
		localY = transform.localScale.y;

		if (blnZoom) {
			// Update starts one per frame while blnZoom holds. Each applies one step, except
			// those that waited while another ended the delay, so it is one step a frame.
			StartCoroutine(ZoomFadeStep(0.5f));
		}
	}

	IEnumerator ZoomFadeStep(float time)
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
		localX += zoomSpeed * Time.deltaTime;
		localY += zoomSpeed * Time.deltaTime;
		alpha -= zoomSpeed * Time.deltaTime;
		Color newColor=new Color(1f,1f,1f,alpha);
			for(int i=0;i<transform.GetChildCount ();i++){
				transform.GetChild (i).renderer.material.SetColor("_Color",newColor);
		}	
		// A scale below 2 jumps to 2 on the first step. At 0.5 per second, growth from 2 to 5
		// takes 6 s, while alpha falls from 1 to 0 in 2 s.
		transform.localScale = new Vector3 (Mathf.Clamp (localX, Min, Max), Mathf.Clamp (localY, Min, Max));

		if (transform.localScale.x >= Max) {
			blnZoom = false;
			transform.localScale = new Vector3 (startScaleX, startScaleY, 0.5f);
		}
	}
}
