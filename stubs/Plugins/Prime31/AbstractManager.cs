// Stand-in for Prime31's AbstractManager: the base of the plugins' event managers (a MonoBehaviour that receives the native side's messages).
using UnityEngine;

namespace Prime31
{
	public abstract class AbstractManager : MonoBehaviour
	{
	}
}
