// Stand-in for Unity Standard Assets' image effect VignetteAndChromaticAberration: keeps the two
// values the game sets; no post-processing is done.
namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : UnityEngine.Behaviour
	{
		public float intensity;
		public float blur;
	}
}
