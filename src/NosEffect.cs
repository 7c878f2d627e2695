/*
 * Animates a flame by scaling its x and y back and forth between a 1.7 target and a randomly
 * chosen lower target, while spinning it around its up axis. Update lerps toward the current
 * target and flips state once x is within 0.0001 of it. OnEnable and OnDisable reset the scale and
 * state and show or hide the renderer.
 */
using UnityEngine;

public class NosEffect : MonoBehaviour {

    public Transform transform;
    private Renderer flameRenderer;

    private Vector3 vScaleMid;
    private Vector3 vScaleTop;

    private enum ScaleState {Mid,Top};
    private ScaleState scaleState;
    private float smooth = 58;
    // Use this for initialization
    void Start () {
        transform = gameObject.transform;
        flameRenderer = transform.renderer;

        vScaleMid = vScaleTop = new Vector3(1,1,1);

        vScaleMid.x = vScaleMid.y = 1.3f;
        vScaleTop.x = vScaleTop.y = 1.7f;
        
    }
	
	// Update is called once per frame
	void Update () {

        float deltaTime = Time.deltaTime;

        switch(scaleState) {
            case ScaleState.Mid:

                // With smooth at 58 and a 1/60 s frame, the lerp factor is about 0.97, so the
                // target is reached within a few frames. Any factor above 1 is clamped by Lerp to
                // land exactly on the target.
                transform.localScale = Vector3.Lerp(transform.localScale,vScaleTop,deltaTime * smooth);
                if(Mathf.Abs(transform.localScale.x - vScaleTop.x) < 0.0001) {
                    scaleState = ScaleState.Top;
                    vScaleMid.x = Random.Range(1.1f,1.3f);
                }
			break;
            
           case ScaleState.Top:

                transform.localScale = Vector3.Lerp(transform.localScale,vScaleMid,deltaTime * smooth);
                if(Mathf.Abs(transform.localScale.x - vScaleMid.x) < 0.0001) {
                    scaleState = ScaleState.Mid;
                    vScaleMid.x = Random.Range(1.3f,1.5f);
                }
            break;

        }

        transform.RotateAround(transform.up,50 * deltaTime);
    }

    void OnEnable() {
        
        // OnEnable can run before Start has cached transform and flameRenderer; the check skips that
        // first call.
        if(transform) {
            transform.localScale = vScaleMid;
            flameRenderer.enabled = true;
            scaleState = ScaleState.Mid;
        }
    }
    void OnDisable() {
        if(flameRenderer) flameRenderer.enabled = false;
    }

    
}
