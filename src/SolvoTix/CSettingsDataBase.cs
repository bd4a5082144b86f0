using System;

namespace SolvoTix
{
	/// <summary>
	/// Base of serializable settings blocks: LoadDefaults fills the values and Apply pushes them to
	/// the engine.
	/// </summary>
	[Serializable]
	public abstract class CSettingsDataBase
	{
		public virtual void Apply()
		{
		}

		public abstract void LoadDefaults();
	}
}
