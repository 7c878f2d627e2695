using UnityEngine;
/// <summary>
/// Pulses the scale between a minimum and a maximum.
/// </summary>
public class ZoomInZoomOut : MonoBehaviour
{
    private float localX, localY; 
    private float _localX, _localY;
    private bool blnZoom = true;

    private float Max = 2.5f;
    private float Min = 1.0f;
    private float zoomSpeed = 5;

    void Start()
    {

    }

    void Update()
    {

        localX = transform.localScale.x;
        localY = transform.localScale.y;


        if (blnZoom)
        {
            // Shrinks by zoomSpeed per second; at 5 per second the full 1.0 to 2.5 span takes 0.3 s
            // each way.
            localX -= zoomSpeed * Time.deltaTime ;
            localY -= zoomSpeed * Time.deltaTime ;
            transform.localScale = new Vector3(Mathf.Clamp(localX, Min, Max), Mathf.Clamp(localY, Min, Max));

            // Only x decides the turn; clamping lands x exactly on Min, so this test fires.
            if (transform.localScale.x <= Min)
            {             
                blnZoom = false;
            }
        }
        else if (!blnZoom)
        {
            localX += zoomSpeed * Time.deltaTime ;
            localY += zoomSpeed * Time.deltaTime ;
            transform.localScale = new Vector3(Mathf.Clamp(localX, Min, Max), Mathf.Clamp(localY, Min, Max));

            if (transform.localScale.x >= Max)
            {
                blnZoom = true;
            }
        }
    }
}
