// Stand-in for Colorful FX's GaussianBlur camera effect: nothing is drawn; it keeps its settings.
using UnityEngine;

namespace Colorful
{
	public class GaussianBlur : MonoBehaviour
	{
		public int Passes = 1;
		public float Downscaling = 1f;
		public float Amount = 1f;
	}
}
