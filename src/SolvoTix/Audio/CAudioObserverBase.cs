namespace SolvoTix.Audio
{
	/// <summary>
	/// Base of objects that follow the game's sound manager.
	/// </summary>
	public abstract class CAudioObserverBase
	{
		protected CAudioObserverBase()
		{
		}

		protected abstract CSoundManagerBase GetManager();
	}
}
