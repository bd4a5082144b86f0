/*
 * Scriptable singleton with no fields, so its ResetDefaults has nothing to reset.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	[CAssetPath("CConfigEditorMap")]
	public class CConfigEditorMap : CScriptableSingleton<CConfigEditorMap>
	{
		public CConfigEditorMap()
		{
		}

		public void ResetDefaults()
		{
		}
	}
}
