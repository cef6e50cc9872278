// Stand-in for the UnityScript.Lang namespace, which ParticleManager names and does not use.
namespace UnityScript.Lang
{
	internal class Placeholder
	{
	}
}
