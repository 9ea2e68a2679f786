// Stand-in for the Standard Assets MotionBlur image effect (global namespace); it blurs nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
