// Stand-in for UnityEngine.AnisotropicFiltering (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	public enum AnisotropicFiltering
	{
		Disable = 0,
		Enable = 1,
		ForceEnable = 2,
	}
}
