// Stand-in for the UnityEngine.Rendering namespace (Unity engine API): src only names it in a using directive.
namespace UnityEngine.Rendering
{
	/// <summary>Makes the namespace exist.</summary>
	internal static class NamespacePlaceholder
	{
	}
}
