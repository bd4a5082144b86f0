// Stand-in for UnityEngine.SpriteMeshType (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1,
	}
}
