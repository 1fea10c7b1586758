// Stand-in for Unity's Standard Assets image effect BlurOptimized: a camera effect that draws nothing here; it keeps
// its blur size.
using UnityEngine;

public class BlurOptimized : MonoBehaviour
{
    public float blurSize;
}
