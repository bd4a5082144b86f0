/*
 * Declares a component with no members, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace SolvoTix {
	public class CCameraFps : MonoBehaviour 
	{
	}
}
