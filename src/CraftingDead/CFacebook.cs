/*
 * Starts the Facebook SDK when it is not yet initialized and records an app activation once the
 * SDK is ready, logging a message if initialization fails. Init returns the instance so it can be
 * chained after the constructor.
 */
using SolvoTix;
using Facebook.Unity;
using UnityEngine;

namespace CraftingDead
{
	public class CFacebook
	{
        public CFacebook() 
		{
			
		}

		public CFacebook Init() {

			// When the SDK is already initialized, the activation happens at once. Otherwise it
			// waits for InitCallback.
			if (!FB.IsInitialized) {
				FB.Init(InitCallback);
			}
			else
			{
				FB.ActivateApp();
			}

			return this;
		}


        private void InitCallback ()
        {
            if (FB.IsInitialized) {
                FB.ActivateApp ();
            } else {
				CDebug.Log ("Failed to Initialize the Facebook SDK");
            }
        }

    }
}
