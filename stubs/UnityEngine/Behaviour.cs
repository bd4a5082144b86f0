// Stand-in for UnityEngine.Behaviour (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		/// <summary>Setting it fires OnEnable/OnDisable on a MonoBehaviour whose GameObject is active.</summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null) behaviour.UpdateState();
			}
		}

		public bool isActiveAndEnabled
		{
			get
			{
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null) return behaviour.enabledState;
				return enabledFlag && gameObjectRef != null && gameObjectRef.activeInHierarchy;
			}
		}
	}
}
