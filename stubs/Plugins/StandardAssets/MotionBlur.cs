// Stand-in for Unity Standard Assets' MotionBlur (a camera image effect): keeps its settings; nothing is drawn.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public Shader shader;
	public float blurAmount = 0.8f;
	public bool extraBlur = false;
}
