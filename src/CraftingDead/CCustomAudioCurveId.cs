/*
 * Component that exposes its serialized ECustomCurveId as the integer curve id that its base class
 * requests.
 */
using SolvoTix;
using SolvoTix.Audio;
using UnityEngine;

namespace CraftingDead
{
	public class CCustomAudioCurveId : CCustomAudioCurveIdBase
	{
		[SerializeField]
		private ECustomCurveId id;

		#region implemented abstract members of CCustomAudioCurveIdBase

		public override int GetCurveId ()
		{
			return (int)id;
		}

		#endregion
	}
}
