using System.Collections;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Shakes this object (a camera) by the offset a CCameraBob produces. Shake is run through
	/// the caller's StartCoroutine.
	/// </summary>
	public class CCameraShaker : MonoBehaviour
	{
		/// <summary>
		/// Only the change of the offset is applied each frame, so other movement of the object is
		/// kept, and the object ends where it would be without the shake.
		/// </summary>
		public IEnumerator Shake(float pDuration, float pShakeSpeed, float pMagnitude)
		{
			// One bob per shake, so overlapping shakes add up instead of mixing their offsets.
			CCameraBob cameraBob = new CCameraBob();
			Vector3 appliedOffset = CVector3.zero;
			IEnumerator shake = cameraBob.Shake(pDuration, pShakeSpeed, pMagnitude);
			bool running = true;
			while (running)
			{
				running = shake.MoveNext();
				Vector3 offset = cameraBob.shakeOffset;
				transform.localPosition += offset - appliedOffset;
				appliedOffset = offset;
				if (running)
				{
					yield return shake.Current;
				}
			}
		}
	}
}
