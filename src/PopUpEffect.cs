/*
 * Animates a pop-up's scale: IsZoomIn grows it toward the scale it had at Start, and IsZoomOut
 * shrinks it toward 30% of that scale. Each frame covers a share of the remaining gap, and the
 * flag clears once the scale matches.
 */
using UnityEngine;

public class PopUpEffect : MonoBehaviour {

    public bool IsZoomIn;
    public bool IsZoomOut;

    private Vector3 vScaleUp;
    private Vector3 vScaleDn;

    // Use this for initialization
    void Start()
    {
        vScaleDn = transform.localScale * 0.3f;
        vScaleUp = transform.localScale ;
    }

    void Update()
    {
        if (IsZoomIn)
        {
            if (transform.localScale == vScaleUp)
            {
                IsZoomIn = false;
                return;
            }

            transform.localScale = Vector3.Lerp(transform.localScale, vScaleUp, Time.deltaTime * 10);
        }
        else if (IsZoomOut)
        {
            if (transform.localScale == vScaleDn)
            {
                IsZoomOut = false;
                return;
            }

            transform.localScale = Vector3.Lerp(transform.localScale, vScaleDn, Time.deltaTime * 10);
        }
    }
}
