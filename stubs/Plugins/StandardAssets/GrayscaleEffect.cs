// Stand-in for Unity Standard Assets' GrayscaleEffect (a camera image effect): a component the game
// enables or disables; nothing is drawn.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
