/*
 * Pulses the x scale between 0.14 and 0.18 by stepping it each frame and turning back whenever x
 * reaches an end; y moves by the same amount but is held within 0.3 to 0.5.
 */
using UnityEngine;
/// <summary>
/// Zoom in zoom out lock.
/// </summary>
public class ZoomInZoomOutLock : MonoBehaviour {
    private float localX, localY;
    private float _localX, _localY;
    private bool blnZoom = true;
    private float Max = 0.18f;
    private float Min = 0.14f;
    private float zoomSpeed = 0.07f;
    void Start()
    {
        
    } 
    void Update()
    { 
        localX = transform.localScale.x;
        localY = transform.localScale.y;


        if (blnZoom)
        {
            localX -= zoomSpeed * Time.deltaTime;
            localY -= zoomSpeed * Time.deltaTime ;
            // Only x decides the turn; y has its own clamp and just follows. At 0.07 per second
            // the 0.04 span takes about 0.57 s each way.
            transform.localScale = new Vector3(Mathf.Clamp(localX, Min, Max), Mathf.Clamp(localY, 0.3f, 0.5f));
            
            if (transform.localScale.x <= Min)
            {             
                blnZoom = false;
            }
        }
        else if (!blnZoom)
        {
            localX += zoomSpeed * Time.deltaTime;
            localY += zoomSpeed * Time.deltaTime ;
            transform.localScale = new Vector3(Mathf.Clamp(localX, Min, Max), Mathf.Clamp(localY, 0.3f, 0.5f));
            
            if (transform.localScale.x >= Max)
            {
                blnZoom = true;
            }
        }
    }
}
