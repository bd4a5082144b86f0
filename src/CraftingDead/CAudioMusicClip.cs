/*
 * Defines a music clip asset, created from the Audio menu, that reports its EMusic value as an
 * integer music id.
 */
using SolvoTix.Audio;
using UnityEngine;

namespace CraftingDead
{
	[CreateAssetMenu (menuName = "Audio/Music")]
	public class CAudioMusicClip : CAudioMusicClipBase
	{
		[SerializeField]
		private EMusic music;

		public override int GetMusicId ()
		{
			return (int)music;
		}
	}
}
