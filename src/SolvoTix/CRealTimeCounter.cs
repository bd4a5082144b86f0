/*
 * Runs a countdown of timeToCountdown seconds against UnbiasedTime and keeps its end time in
 * CPlayerPrefsX under key, so it continues across pauses and restarts. The end time is read in
 * Awake, written on pause and quit, and read again on resume. Update calls OnCountdownFinished
 * once per run, and ResetTimer starts a new run.
 */
namespace SolvoTix
{
    using System;

    using UnityEngine;

    public class CRealTimeCounter : CExtendedMonoBehaviour
    {
        [SerializeField]
        [Tooltip( "Klíč, pod kterým se ukládá časová známka. Musí být pro každý objekt jiná!" )]
        protected string key;

        [SerializeField]
        private int timeToCountdown;

        private DateTime timerEndTimestamp;

        private bool countdownRunning = true;

        protected void Awake()
        {
            // With nothing stored, a new countdown ends timeToCountdown seconds from now; it is
            // stored only at the next pause, quit or ResetTimer.
            timerEndTimestamp = ReadTimestamp( key, UnbiasedTime.Instance.Now().AddSeconds( timeToCountdown ) );
        }

        protected void Update()
        {
            // countdownRunning stops the callback from repeating every frame once the end time has
            // passed.
            if( countdownRunning && CountdownFinished() )
            {
                OnCountdownFinished();
                countdownRunning = false;
            }
        }


        public virtual void OnCountdownFinished()
        {
            Debug.Log( "countdown finnished" );
        }


        public bool CountdownFinished()
        {
            return ( ( timerEndTimestamp - UnbiasedTime.Instance.Now() ).TotalSeconds < 0 );
        }


        public void ResetTimer()
        {
            WriteTimestamp( key, UnbiasedTime.Instance.Now().AddSeconds( timeToCountdown ) );
            timerEndTimestamp = ReadTimestamp( key, UnbiasedTime.Instance.Now().AddSeconds( timeToCountdown ) );
            countdownRunning = true;
        }

        public TimeSpan GetTimeRemaining()
        {
            return ( timerEndTimestamp - UnbiasedTime.Instance.Now() );
        }

        private void OnApplicationPause( bool paused )
        {
            if( paused )
            {
                WriteTimestamp( key, timerEndTimestamp );
            }
            else
            {
                timerEndTimestamp = ReadTimestamp( key, UnbiasedTime.Instance.Now().AddSeconds( timeToCountdown ) );
            }
        }

        protected override void OnApplicationQuit()
        {
            WriteTimestamp( key, timerEndTimestamp );

            base.OnApplicationQuit();
        }


        private DateTime ReadTimestamp( string pKey, DateTime pDefaultValue )
        {
            // The value is stored as the decimal string of DateTime.ToBinary; "0", the default for
            // a missing key, means nothing is stored and gives pDefaultValue.
            long ticks = Convert.ToInt64( CPlayerPrefsX.GetString( pKey, "0" ) );

            if( ticks == 0 )
            {
                return pDefaultValue;
            }

            return DateTime.FromBinary( ticks );
        }

        private void WriteTimestamp( string pKey, DateTime pTime )
        {
            CPlayerPrefsX.SetString( pKey, pTime.ToBinary().ToString() );
        }
    }
}
