/*
 * Requires a Text component and stores an update interval and an auto-start flag; its enable and
 * disable methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


namespace SolvoTix
{
	[ RequireComponent( typeof( Text )) ]
	public class CDisplayFps : MonoBehaviour 
	{
		[SerializeField]
		[Tooltip("Ako casto sa bude aktualizovat text")]
		private float updateTime = 0.5f;

		[SerializeField]
		[Tooltip("Ci sa ma skript zapnut automaticky")]
		private bool autoStart = true;

		public void EnableCounter(){
		}

		public void DisableCounter(){
		}
	}
}
