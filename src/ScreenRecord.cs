using UnityEngine;

public class ScreenRecord : MonoBehaviour
{

    public string AnimationName;								// Animation playing and recording
    
	public int TargetframeRate = 30;							// Framerate of screenshots

	float timeStep;												// Time for animation update
	float clipPos;												// Current Animation Index
	float length;												// Animation Clip Length

    /// <summary>
    ///  Animation details
    /// </summary>
	void Start()
	{
		// Get the animation length
        length = gameObject.animation[AnimationName].length;										

        // Calculate the time of animation update
        timeStep = 1.0f / (length * TargetframeRate);

        // The step is in normalized time. A 2 s clip at 30 gives 1/60, so one pass takes 60
        // captures. Starting one step in means time zero is never captured.
        clipPos = timeStep;
    }

    /// <summary>
    /// Static, so all instances share one counter and it keeps counting while the app runs.
    /// </summary>
    static int screenshotIndex = 0;						// Index for screenshots


    /// <summary>
    /// can change path for ScreenShot
	/// Change destination according to testing needs
    /// </summary>

    public string ScreenShotName() {
		// Padded to ten digits so file names sort in capture order, e.g.
		// testscreen_0000000042.png.
		return IxlaVel.Gaming.Engine.IO.File.DataPath() + string.Format("testscreen_{0}.png", screenshotIndex.ToString().PadLeft(10, '0')); }

    /// <summary>
    /// Updates animation according to target frame rate set
    /// </summary>
    void Update()
    {
		// Update the frame rate here according to Device
		// In Laptop => 15,20
		// In Tablet => 25..30

        // One pass is over (half a step allows for the float sum): stop capturing.
        if (clipPos > 1f + timeStep / 2) { enabled = false; return; }

        // Update Animation
		gameObject.animation[AnimationName].normalizedTime = clipPos;			

		// Update animation cilp Pos and index
		clipPos += timeStep;

		// One screenshot per rendered frame, so the real frame rate does not change the step
		// between images.
		Application.CaptureScreenshot(ScreenShotName());
		screenshotIndex++;



    }




}
