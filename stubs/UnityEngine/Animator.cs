// Stand-in for UnityEngine.Animator (Unity engine API), written from the project's call sites.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>Holds the parameters set on it (by name hash) and its speed; nothing is animated.</summary>
	public class Animator : Behaviour
	{
		private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		private readonly Dictionary<int, int> integers = new Dictionary<int, int>();
		private readonly HashSet<int> triggers = new HashSet<int>();

		public float speed { get; set; } = 1f;

		/// <summary>A stable id for a parameter name (32-bit FNV-1a of its UTF-8 bytes).</summary>
		public static int StringToHash(string name)
		{
			uint lHash = 2166136261;
			foreach (byte lByte in Encoding.UTF8.GetBytes(name ?? string.Empty))
			{
				lHash ^= lByte;
				lHash *= 16777619;
			}

			return unchecked((int)lHash);
		}

		public void SetBool(int id, bool value)
		{
			bools[id] = value;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetInteger(string name, int value)
		{
			integers[StringToHash(name)] = value;
		}

		public void SetTrigger(int id)
		{
			triggers.Add(id);
		}

		public void ResetTrigger(int id)
		{
			triggers.Remove(id);
		}
	}
}
