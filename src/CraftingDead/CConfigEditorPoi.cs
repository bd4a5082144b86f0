/*
 * Scriptable singleton with no fields or members beyond an empty constructor.
 */
using SolvoTix;

namespace CraftingDead
{
	[CAssetPath("CConfigEditorPoi")]
	public class CConfigEditorPoi : CScriptableSingleton<CConfigEditorPoi>
	{
		public CConfigEditorPoi()
		{

		}
	}
}
