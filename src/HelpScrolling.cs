/*
 * Shows a help window of five stacked images that scroll vertically by themselves and under a
 * one-finger drag, with sizes and offsets chosen by screen width. Start fixes the window
 * rectangle, the scroll range and the start offset. Update then moves the shared scrollVector each
 * frame, and OnGUI and CreateWindow draw the images shifted by that value. The hazSkrollin flag
 * gates both drawing and movement, and izSkrollin records whether the offset moved this frame.
 * Offsets past a limit are slowed and pushed back by the margin logic, and an offset below
 * -scrollMin jumps back to zero.
 */
using System.Collections;
using UnityEngine;

public class HelpScrolling : MonoBehaviour {
                #region Declarations
                /// <summary>
                /// Rate at which the offset is pushed back once it passes a limit; it is scaled by
                /// Time.deltaTime, so it acts per second at full overshoot.
                /// </summary>
                public float marginSpringiness;
                public float touchSpeed;
                public float coastSpeed;
                public float scrollMargin;
                /// <summary>
                /// Vertical offset of the image group in GUI pixels; Update writes it and
                /// CreateWindow uses it as the group's y.
                /// </summary>
                public float scrollVector = 0f;
                /// <summary>
                /// The scroll range runs from -scrollMin to scrollMax; Start sets both from the
                /// screen width.
                /// </summary>
                private float scrollMin;
                private float scrollMax = 0.0f;
                /// <summary>
                /// Per-frame factor from 1 (inside the range) down to 0 (a full scrollMargin past a
                /// limit) that scales each scroll step.
                /// </summary>
                private float resistance = 0f;
                private float marginPressure = 0f;
                private float deltaY = 0f;
                private bool hazSkrollin = false;
                private bool izSkrollin = false;
                /// <summary>
                /// Start copies this into scrollMax and scrollVector, so it sets both the top limit
                /// and the start offset.
                /// </summary>
                private float scrollMaxKaroli;
                public float windowPad;
                public Rect windowRect;
                public Texture2D imageTextureBg;
                public Texture2D imageTexture0;
                public Texture2D imageTexture1;
                public Texture2D imageTexture2;
                public Texture2D imageTexture3;
                public Texture2D imageTexture4;
                private float touchPositionDeltaY_ = 0f;
                private float fEndTimer = 0f;
                private Vector3 vTemp;
                /// <summary>
                /// Per-frame auto-scroll step before touchSpeed is applied; Start doubles it on
                /// 2048-wide screens.
                /// </summary>
                private float fScrollingSpeed = 1f;	

                #endregion

                #region MonoBehaviour
                private void Awake() {	// initialization
                    deltaY = 0.0f;
                    hazSkrollin = false;
                }

                // Use this for initialization
                private void Start () {	// set start position according to screen res
                    hazSkrollin = true;
                    if (Screen.width == 480) {
                        scrollMax = scrollMaxKaroli;
                        scrollVector = scrollMaxKaroli;
                        scrollMin = 1430; 
                    } else if (Screen.width == 2048) {
                        scrollMax = scrollMaxKaroli;
                        scrollVector = scrollMaxKaroli;
                        fScrollingSpeed = 2f;
                        scrollMin = 5630; 
                    } else {
                        scrollMax = scrollMaxKaroli;
                        scrollVector = scrollMaxKaroli;
                        scrollMin = 2815; 
                    }
                    
                    // The 2048 case draws the background at twice its size and centres it by
                    // subtracting a full width and height from the screen centre.
                    if (Screen.width == 480) {
                        windowRect = new Rect(100, 80, imageTextureBg.width, imageTextureBg.height - 230);
                    } else if (Screen.width == 960) {
                        windowRect = new Rect((Screen.width / 2) - imageTextureBg.width/2, 150, imageTextureBg.width, imageTextureBg.height - 40);
                    } else if (Screen.width == 2048) {
                        windowRect = new Rect((Screen.width / 2) - imageTextureBg.width / 1, (Screen.height / 2) - imageTextureBg.height, imageTextureBg.width * 2, (imageTextureBg.height * 2) + 10);
                    } else {
                        windowRect = new Rect((Screen.width / 2) - imageTextureBg.width/2, (Screen.height / 2) - imageTextureBg.height/2, imageTextureBg.width, imageTextureBg.height + 10);
                    }					
                    // Runs after the width branches and overrides them for 1136-wide screens or a
                    // 16:9 camera; G7 formatting turns 16/9 (1.7777...) into the compared string.
                    if (Screen.width == 1136 || camera.aspect.ToString("G7") == "1.777778") {
                        windowRect = new Rect((Screen.width/2) - imageTextureBg.width/2, 137, imageTextureBg.width, 350);
                        MyDebug.Log(windowRect);
                    }
                }
                #endregion

                #region Help Methods
                private IEnumerator WaitForScrolling(float time) {
                    yield return new WaitForSeconds(time);
                }
                #endregion

                #region Rendering
                private void OnGUI() {
                    if (fEndTimer > 3) {
                        hazSkrollin = false;
                        izSkrollin = false;
                        hazSkrollin = true;
                        scrollVector = 0;
                        fEndTimer = 0f;
                    }
                    if (hazSkrollin) {
                        // An empty string cast to GUIStyle gives a window with no visible frame;
                        // CreateWindow draws its contents.
                        GUI.Window(0, windowRect, CreateWindow, string.Empty, (GUIStyle)string.Empty);

                        if (izSkrollin) {
                            // Dividing scrollVector by scrollMin/(height-25) maps the whole scroll
                            // range onto the window height less 25, and the checks below clamp the
                            // result inside the window.
                            Vector2 pos = new Vector2(windowRect.x + windowRect.width - 13, windowRect.y - scrollVector / (scrollMin / (windowRect.height - 25)));
                            if (pos.y < scrollMax + windowRect.y) {
                                pos.y = scrollMax + windowRect.y;								
                            }
                            if (pos.y > windowRect.y + windowRect.height - 25) {
                                pos.y = (windowRect.y + windowRect.height) - 25;								
                            }
                        }
                    }
                }
                #endregion

                #region GUI
                private void CreateWindow (int windowID) {
                    if (Screen.width == 480) {
                        int i = 190;
                        // The group starts at scrollVector and is scrollMin taller than the
                        // window, so changing scrollVector slides the whole image column. Images
                        // are placed relative to the group, which adds a second windowPad.
                        GUI.BeginGroup(new Rect(windowPad, scrollVector, windowRect.width - windowPad * 2, windowRect.height + scrollMin));

                        // Half-size images, 256 apart, starting at y 190.
                        GUI.DrawTexture(new Rect(windowPad, i, imageTexture0.width / 2, imageTexture0.height / 2), imageTexture0);
                        GUI.DrawTexture(new Rect(windowPad, 256 + i, imageTexture1.width / 2, imageTexture1.height / 2), imageTexture1);
                        GUI.DrawTexture(new Rect(windowPad, 512 + i, imageTexture2.width / 2, imageTexture2.height / 2), imageTexture2);
                        GUI.DrawTexture(new Rect(windowPad, 768 + i, imageTexture3.width / 2, imageTexture3.height / 2), imageTexture3);
                        GUI.DrawTexture(new Rect(windowPad, 1024 + i, imageTexture4.width / 2, imageTexture4.height / 2), imageTexture4);

                        GUI.EndGroup();
                    } else if (Screen.width == 2048) {
                        int i = 750;
                        GUI.BeginGroup(new Rect(windowPad, scrollVector, windowRect.width - windowPad * 2, windowRect.height + scrollMin));
                        
                        // Double-size images, 1024 apart, starting at y 750.
                        GUI.DrawTexture(new Rect(windowPad, i, imageTexture0.width * 2, imageTexture0.height * 2), imageTexture0);
                        GUI.DrawTexture(new Rect(windowPad, 1024 + i, imageTexture1.width * 2, imageTexture1.height * 2), imageTexture1);
                        GUI.DrawTexture(new Rect(windowPad, 2048 + i, imageTexture2.width * 2, imageTexture2.height * 2), imageTexture2);
                        GUI.DrawTexture(new Rect(windowPad, 3072 + i, imageTexture3.width * 2, imageTexture3.height * 2), imageTexture3);
                        GUI.DrawTexture(new Rect(windowPad, 4096 + i, imageTexture4.width * 2, imageTexture4.height * 2), imageTexture4);

                        GUI.EndGroup();
                    } else {
                        int i = 350;
                        GUI.BeginGroup(new Rect(windowPad, scrollVector, windowRect.width - windowPad * 2, windowRect.height + scrollMin));

                        // Native-size images, 512 apart, starting at y 350; the first one sits at
                        // 340 instead of at i.
                        GUI.DrawTexture(new Rect(windowPad,340, imageTexture0.width , imageTexture0.height), imageTexture0);
                        GUI.DrawTexture(new Rect(windowPad, 512 + i, imageTexture1.width , imageTexture1.height ), imageTexture1);
                        GUI.DrawTexture(new Rect(windowPad, 1024 + i, imageTexture2.width , imageTexture2.height ), imageTexture2);
                        GUI.DrawTexture(new Rect(windowPad, 1536 + i, imageTexture3.width , imageTexture3.height), imageTexture3);
                        GUI.DrawTexture(new Rect(windowPad, 2048 + i, imageTexture4.width , imageTexture4.height ), imageTexture4);

                        GUI.EndGroup();
                    }
                }
                #endregion

                #region Input handling
                private void Update() {
                    // The wrap runs before the margin checks. An offset below -scrollMin (or equal
                    // to it, on widths other than 480 and 2048) resets to 0, so with scrollMin
                    // 1430 an offset of -1431 becomes 0.
                    if (Screen.width == 480) {
                        if (scrollVector < -scrollMin) {						// carry around from bottom to top like a donut!
                            scrollVector = 0f;
                        }
                    } else if (Screen.width == 2048) {
                            if (scrollVector < -scrollMin) {						// carry around from bottom to top like a donut!
                            scrollVector = 0f;
                        }
                    } else {
                        if (scrollVector <= -scrollMin) {						// carry around from bottom to top like a donut!
                            scrollVector = 0f;
                        }
                    }

                    if (hazSkrollin) {
                        // Saved so the end of the frame can tell whether the offset moved.
                        float temporaryScrollVector = scrollVector;
                        resistance = 1f;
                        marginPressure = 0f;
                        if (scrollVector >= scrollMax) {
                            // Example: scrollMax 0, scrollMargin 100 and scrollVector 50 give t
                            // 0.5, resistance 0.5 and a push of -0.5*marginSpringiness*deltaTime.
                            // At 100 or more past the limit, Lerp clamps t, so resistance is 0 and
                            // the push is at full strength.
                            resistance = Mathf.Lerp(1f, 0f, Mathf.Abs( ( Mathf.Abs(scrollVector) - scrollMax ) / scrollMargin ));
                            marginPressure = -((1f - resistance) * marginSpringiness * Time.deltaTime);
                        }
                        if (scrollVector <= -scrollMin) {
                            resistance = Mathf.Lerp(1f, 0f, Mathf.Abs( ( Mathf.Abs(scrollVector) - scrollMin ) / scrollMargin ));
                            // Mirrors the top case: positive pressure pushes the offset back up
                            // toward -scrollMin.
                            marginPressure = (1f - resistance) * marginSpringiness * Time.deltaTime;
                        }
                        if (Input.touchCount > 0) {			// I get touches
                            Touch touch = Input.GetTouch(0);
                            if (touch.phase == TouchPhase.Moved) {
                                float deltaPosY = touch.deltaPosition.y;
                                // Only finger 0's movement counts. Resistance damps a drag past a
                                // limit, and the clamp stops it one scrollMargin beyond that
                                // limit.
                                deltaY = deltaPosY * touchSpeed * resistance;
                                scrollVector = Mathf.Clamp(scrollVector + deltaY, -(scrollMin + scrollMargin), scrollMax + scrollMargin);
                            }
                        } else if (Input.touchCount < 1) {
                            // With no finger down, the offset creeps by fScrollingSpeed*touchSpeed
                            // each frame. marginPressure is added after the clamp, so the result
                            // can sit slightly outside the clamped range.
                            touchPositionDeltaY_ = fScrollingSpeed;
                            deltaY = touchPositionDeltaY_ * touchSpeed * resistance;
                            scrollVector = Mathf.Clamp(scrollVector + deltaY, -(scrollMin + scrollMargin), scrollMax + scrollMargin) + marginPressure;
                        }
					
                        // Any touch, or a change of more than 0.01 since the frame started, marks
                        // the view as moving.
                        if (Input.touchCount > 0 || Mathf.Abs(temporaryScrollVector - scrollVector) > 0.01f) {	// if there is a change - check it
                            izSkrollin = true;
                        }
                        else {
                            izSkrollin = false;
                        }

                    }
                }
                #endregion
}
