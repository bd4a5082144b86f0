/*
 * Audio observer whose only addition to its base is getting the sound manager from the
 * CCraftingDead singleton.
 */
using SolvoTix;
using SolvoTix.Audio;

namespace CraftingDead
{
	public class CAudioObserver : CAudioObserverBase
	{
		public CAudioObserver () : base ()
		{
		}

		#region implemented abstract members of CAudioObserverBase

	    protected override CSoundManagerBase GetManager()
	    {
		    return CSingleton<CCraftingDead>.Instance.soundManager;
	    }

	    #endregion
    }
}
