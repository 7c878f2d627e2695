/*
 * Smoothly scales a selection item between a large and a small size chosen by intGroup, following
 * IsZoom. It disables itself once the x scale reaches its target, so it must be enabled again to
 * react to a later IsZoom change.
 */
using UnityEngine;

public class SelZoom : MonoBehaviour {

    #region Constants

    /// <summary>
    /// The smooth value defin.
    /// </summary>
    private const float smooth = 5f;
    private const float Tolerance = 0.0001f;

    #endregion

    #region Public Members
    public bool IsZoom;

    #endregion

    #region Private Members

    private Vector3 v3Temp;

    #endregion

    #region PUBLIC

    public int intGroup;

    #endregion

    Vector3 vScaleUpSelection;
    Vector3 vScaleDnSelection;
    void Awake() {
      
    }
    
    void Start()
    {
        // Groups 0 and 1 set fixed x and y targets with z at 1; group 100 turns the component off;
        // any other value leaves both targets at zero.
        switch(intGroup)
        {
            case 0:
                vScaleUpSelection = vScaleDnSelection = Vector3.forward;
                vScaleUpSelection.x = 6.47f; vScaleUpSelection.y = 4.2f;
                vScaleDnSelection.x = 4.7f; vScaleDnSelection.y = 3f;
                break;

            case 1:
                vScaleUpSelection = vScaleDnSelection = Vector3.forward;
                vScaleUpSelection.x = 1f; vScaleUpSelection.y = 0.8f;
                vScaleDnSelection.x = 0.6f; vScaleDnSelection.y = 0.5f;
                break;
            case 100:
                enabled = false;
                break;

        }
    }
    void Update()
    {
        switch (intGroup)
        {
            case 100:
                enabled = false;
                return;

            default:
                break;
        }

        if (IsZoom)
        {
            // Only x is compared against Tolerance. Example: in group 0 at x 4.7, zooming in with
            // deltaTime 0.02 covers 10% of the 1.77 gap, giving about 4.877.
            if (Mathf.Abs(transform.localScale.x - vScaleUpSelection.x) > Tolerance)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, vScaleUpSelection, Time.deltaTime * smooth);
                return;
            }
        }
        else if (!IsZoom)
        {
            if (Mathf.Abs(transform.localScale.x - vScaleDnSelection.x) > Tolerance)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, vScaleDnSelection, Time.deltaTime * smooth);
                return;
            }
        }

        enabled = false;
    }
}
