// Stand-in for UnityEngine.Audio.AudioMixer (Unity engine API), written from the project's call sites.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	/// <summary>Holds the exposed parameters set on it by name.</summary>
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}

		/// <summary>False (and 0) for a parameter never set.</summary>
		public bool GetFloat(string name, out float value)
		{
			return parameters.TryGetValue(name, out value);
		}
	}
}
