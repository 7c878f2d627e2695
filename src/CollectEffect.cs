using UnityEngine;

/// <summary>
/// The burst shown when a power is collected ("Prefabs/LifePower/CollectEffect", placed by the
/// truck). It plays once blnCollect is set: it keeps its place relative to the truck, grows to
/// twice its size over Duration seconds, then clears the flag and removes itself.
/// </summary>
public class CollectEffect : MonoBehaviour
{
    public static bool blnCollect;
    public float Duration = 1f;

    private bool isPlaying;
    private float timer;
    private Vector3 offset;
    private Vector3 startScale;

    void Awake()
    {
        offset = transform.position - GS.MainTruck.transform.position;
        startScale = transform.localScale;
    }

    void Update()
    {
        if (blnCollect)
        {
            isPlaying = true;
        }
        if (!isPlaying)
            return;
        timer += Time.deltaTime;
        transform.position = GS.MainTruck.transform.position + offset;
        transform.localScale = startScale * (1f + Mathf.Clamp01(timer / Duration));
        if (timer >= Duration)
        {
            blnCollect = false;
            Destroy(gameObject);
        }
    }
}
