// Stand-in for the engine's standard-assets Grayscale image effect (a camera effect). Nothing is rendered here,
// so it is a plain component that can be enabled and disabled.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
