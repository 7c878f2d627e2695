/*
 * Makes the object's scale pulse once a second between its starting size and 80% of that size.
 */
using UnityEngine;

public class LockIconBlinking : MonoBehaviour {

                #region Declarations
                private Vector3 vScaleUp;
                private Vector3 vScaleDn;
                #endregion

                #region Initialization and setup
                private void Start () {
                    vScaleDn = this.transform.localScale * 0.8f;
                    vScaleUp = this.transform.localScale;
                }
                #endregion

                #region Updating
                private void Update () {
                    // Time.time % 1 exceeds 0.5 in the second half of each second, when the scale
                    // eases toward the smaller size. Lerp by deltaTime*5 closes part of the gap
                    // each frame rather than snapping.
                    if ((Time.time % 1f - 0.5f) > 0) {
                        this.transform.localScale = Vector3.Lerp(this.transform.localScale, vScaleDn, Time.deltaTime * 5f);
                    } else {
                                this.transform.localScale = Vector3.Lerp(this.transform.localScale, vScaleUp, Time.deltaTime * 5f);
                    }
                }
                #endregion
}
