// Stand-in for UnityEngine.AudioClip (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A sound asset of a given length; there is no sample data.</summary>
	public sealed class AudioClip : Object
	{
		/// <summary>Seconds.</summary>
		public float length { get; private set; }

		/// <summary>A clip of lengthSamples samples per channel at frequency Hz.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}
}
