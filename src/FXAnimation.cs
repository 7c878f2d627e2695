using UnityEngine;

/// <summary>
/// A power's effect on the truck (FXPowerIn when a power is used, FXMagnet while the magnet runs).
/// Setting Flag shows it and plays its animation for PowerDuration seconds from then, after which
/// it clears Flag itself; clearing Flag hides it at once. Its renderers are switched only when Flag
/// changes (and at the start), so PlayerTruck may hide them meanwhile (the blink after a crash).
/// </summary>
public class FXAnimation : MonoBehaviour
{
    public bool Flag;
    public float PowerDuration = 1f;

    private bool isShown;
    private float timer;

    void Start()
    {
        isShown = !Flag;
    }

    void Update()
    {
        if (Flag != isShown)
        {
            isShown = Flag;
            timer = 0f;
            foreach (Renderer r in GetComponentsInChildren<Renderer>())
            {
                r.enabled = isShown;
            }
            if (animation)
            {
                if (isShown)
                    animation.Play();
                else
                    animation.Stop();
            }
        }
        if (!isShown)
            return;
        timer += Time.deltaTime;
        if (timer >= PowerDuration)
        {
            Flag = false;
        }
    }
}
