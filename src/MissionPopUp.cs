/*
 * Shows a mission popup: SetDetails sets icon and text and slides it to y 0, then it rises and
 * destroys itself.
 */
using UnityEngine;

public class MissionPopUp : MonoBehaviour
{
    public Renderer Icon;
    public TextMesh MissionText;
    public void SetDetails(Texture2D tex, string text)
    {
        Icon.material.mainTexture = tex;
        MissionText.text = text;
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 0.0f, "time", 0.5f));
        Invoke("BringBackUp", 1.5f);
    }

    private void BringBackUp()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 2.0f, "time", 0.3f));
        // Destroy after 0.5 s, once the 0.3 s rise has finished.
        Invoke("DestroyObject", 0.5f);
    }

    private void DestroyObject()
    {
        Destroy(this.gameObject);
    }

}
