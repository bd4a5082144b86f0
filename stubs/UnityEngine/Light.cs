// Stand-in for UnityEngine.Light (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A light source: holds its intensity; nothing is lit.</summary>
	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}
}
