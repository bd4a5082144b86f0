// Stand-in for UnityEngine.Camera (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A perspective camera: turns screen and viewport points into world rays and back, from its
	/// transform, its vertical field of view and the screen's aspect. Nothing is rendered.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>Every camera made and not yet destroyed, in creation order.</summary>
		private static readonly List<Camera> cameras = new List<Camera>();

		public Camera()
		{
			cameras.Add(this);
		}

		/// <summary>The first enabled camera on an active scene object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				cameras.RemoveAll(c => c == null);
				foreach (Camera lCamera in cameras)
				{
					if (lCamera.isActiveAndEnabled && lCamera.gameObject.inScene && lCamera.CompareTag("MainCamera"))
						return lCamera;
				}

				return null;
			}
		}

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get; set; } = 60f;

		/// <summary>Rays start on the near plane, this far in front of the camera.</summary>
		public float nearClipPlane { get; set; } = 0.3f;

		public RenderTexture targetTexture { get; set; }

		/// <summary>Nothing is drawn.</summary>
		public void Render()
		{
		}

		#region Projection
		/// <summary>Screen point in pixels (origin bottom-left) to a world ray; z is ignored.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			GetPixelSize(out float lWidth, out float lHeight);
			return ViewportPointToRay(new Vector3(pos.x / lWidth, pos.y / lHeight, 0f));
		}

		/// <summary>Viewport point (0..1 across the view, origin bottom-left) to a world ray; z is ignored.</summary>
		public Ray ViewportPointToRay(Vector3 pos)
		{
			float lTan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 lLocal = new Vector3((pos.x * 2f - 1f) * lTan * GetAspect(), (pos.y * 2f - 1f) * lTan, 1f);
			Quaternion lRotation = transform.rotation;
			return new Ray(transform.position + lRotation * (lLocal * nearClipPlane), lRotation * lLocal);
		}

		/// <summary>World point to viewport (0..1 across the view); z is the distance along the view direction.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Quaternion lRotation = transform.rotation;
			Quaternion lInverse = new Quaternion(-lRotation.x, -lRotation.y, -lRotation.z, lRotation.w);
			Vector3 lLocal = lInverse * (position - transform.position);
			float lTan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3(
				(lLocal.x / (lLocal.z * lTan * GetAspect()) + 1f) * 0.5f,
				(lLocal.y / (lLocal.z * lTan) + 1f) * 0.5f,
				lLocal.z);
		}

		/// <summary>The target texture's size if there is one, otherwise the screen's.</summary>
		private void GetPixelSize(out float pWidth, out float pHeight)
		{
			if (targetTexture != null)
			{
				pWidth = Math.Max(1, targetTexture.width);
				pHeight = Math.Max(1, targetTexture.height);
			}
			else
			{
				pWidth = Math.Max(1, Screen.width);
				pHeight = Math.Max(1, Screen.height);
			}
		}

		private float GetAspect()
		{
			GetPixelSize(out float lWidth, out float lHeight);
			return lWidth / lHeight;
		}
		#endregion
	}
}
