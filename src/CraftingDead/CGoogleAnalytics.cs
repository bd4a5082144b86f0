using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// Created from the named singleton resource; the GoogleAnalyticsV4 component must be on the
	/// same object or every hit below throws.
	/// </summary>
	[CSingletonAttribute("Singletons/#CraftingDead.CGoogleAnalytics", true)]
    public class CGoogleAnalytics : CSingleton<CGoogleAnalytics>
    {
        // the Google Analytics object for capture
        private GoogleAnalyticsV4 googleAnalytics;

        public CGoogleAnalytics() { }

        protected override void Init()
        {
            // Runs once at singleton setup; all send methods depend on this lookup having found
            // the component.
            googleAnalytics = GetComponent<GoogleAnalyticsV4>();
        }

        /// <summary>
        /// The first hit after user run a game.
        /// </summary>
        public void FirstStartGameHit()
        {
            //send hit to GoogleAnalytics
            googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory("TechnicalFlow")
                .SetEventAction("The first hit")
                .SetEventValue(0));
        }

        /// <summary>
        /// Send screen hit to GoogleAnalytics 
        /// </summary>
        public void SendScreenHit(string pScreenName)
        {
            //send screen hit to GoogleAnalytics
            googleAnalytics.LogScreen(pScreenName);
        }

        /// <summary>
        /// Send log event hit to GoogleAnalytics 
        /// </summary>
        public void SendLogEvent(EventHitBuilder pEvent)
        {
            //send Log Event hit to GoogleAnalytics
            googleAnalytics.LogEvent(pEvent);
        }
    }
}
