using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// The door model; an open door turns 90 degrees about Y around the hinge.
	/// </summary>
	public class CGameObjectDoor : CGameObjectComponent
	{
		[Tooltip("Hinge in model space")]
		public Vector3 pivot;
	}
}
