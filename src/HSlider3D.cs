using UnityEngine;

using IxlaVel.Gaming.Engine;
/// <summary>
/// Maps a thumb's world x between vLimits to a value between lBound and uBound, keeping the thumb
/// at its starting y and z.
/// </summary>
public class HSlider3D
{
	public static Rect rectKnobArea;
	public readonly Vector2 vLimits;
	public readonly Rect rectBarArea;
	private Transform tThumb;
	private Transform tBar;
	public readonly float lBound;
	public readonly float uBound;
	private Camera cam;
	private readonly float valueFactor;
	private readonly Vector3 pos;
	private float fValue;

	public HSlider3D(Transform thumb, Transform bar, float lowerBound, float upperBound, Camera cam, float defaultValue)
	{
		tThumb  =  thumb;
		pos  =  tThumb.position;
		tBar  =  bar;
		lBound  =  lowerBound;
		uBound  =  upperBound;
		this.cam  =  cam;

		Bounds barBound = tBar.renderer.bounds;
		float barThumbDis = Mathf.Abs(tBar.renderer.bounds.min.x - tThumb.renderer.bounds.center.x);

		// Insets both ends by the thumb's starting offset from the bar's left edge, so the thumb
		// centre stays that far inside either end.
		vLimits  =  new Vector2(barBound.min.x + barThumbDis, barBound.max.x - barThumbDis);
		MyDebug.Log("Limits for " + bar.name + " is: " + vLimits);
		rectBarArea  =  GameEngine.GetBoundingRect(tBar, this.cam, new Rect(0, 0, 0, 0));
		// World units per value unit; equal bounds would divide by zero.
		valueFactor  =  (vLimits.y - vLimits.x) / (uBound - lBound);

		SetValue(defaultValue);
	}

	public float Slide(float xPosSlide)
	{
		Vector3 screenPos = cam.WorldToScreenPoint(new Vector3(tThumb.position.x, this.pos.y, this.pos.z));
		tThumb.position  =  cam.ScreenToWorldPoint(new Vector3(xPosSlide, screenPos.y, screenPos.z));

		if (tThumb.renderer.bounds.center.x < vLimits.x) {
			tThumb.position  =  new Vector3(vLimits.x, this.pos.y, this.pos.z);
		}

		if (tThumb.renderer.bounds.center.x > vLimits.y) {
			tThumb.position  =  new Vector3(vLimits.y, this.pos.y, this.pos.z);
		}

		// The result is counted from lBound at the left limit, the offset rounded up to two
		// decimals. Example: lBound 0, offset 0.505 with factor 1 gives 0.51.
		fValue  =  lBound + Mathf.CeilToInt((tThumb.position.x - vLimits.x) / valueFactor * 100) / 100f;
		return fValue;
	}

	public void SetValue(float val)
	{
		fValue  =  val;
		// Sets the thumb straight from the value with no clamping; it uses (val - lBound) *
		// valueFactor + vLimits.x, the reverse of Slide.
		tThumb.position  =  new Vector3((fValue - lBound) * valueFactor + vLimits.x, pos.y, pos.z);
	}
}
