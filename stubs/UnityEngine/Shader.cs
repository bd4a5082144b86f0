// Stand-in for UnityEngine.Shader (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A named shader, only so that materials can be made with new Material(Shader.Find(name)).</summary>
	public sealed class Shader : Object
	{
		/// <summary>Any name is found; nothing is compiled.</summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}
}
