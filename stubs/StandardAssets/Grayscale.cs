// Stand-in for Unity's Standard Assets image effects: the Grayscale camera effect (draws nothing).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Grayscale : MonoBehaviour { }
}
