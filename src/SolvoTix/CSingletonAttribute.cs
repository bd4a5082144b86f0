using System;

namespace SolvoTix
{
	/// <summary>
	/// Tells CSingleton how to create its instance: the prefab path under Resources (no extension)
	/// and whether the instance survives scene loads.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CSingletonAttribute : Attribute
	{
		public string Path { get; private set; }

		public bool Persistent { get; private set; }

		public CSingletonAttribute(bool pPersistent)
		{
			Persistent = pPersistent;
		}

		public CSingletonAttribute(string pPath, bool pPersistent)
		{
			Path = pPath;
			Persistent = pPersistent;
		}
	}
}
