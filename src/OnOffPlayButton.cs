using UnityEngine;

public class OnOffPlayButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // After a video ad the button is destroyed rather than disabled, so it cannot be
        // re-enabled.
        if(PGS.IsFromVideoAd)
        {
            Destroy(this.gameObject);
        }
    }

}
