// Stand-in for UnityEngine.ParticleSystem (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A particle effect that holds its play state and settings; no particles are made.</summary>
	public sealed class ParticleSystem : Component
	{
		/// <summary>The main settings, read and written through the system.</summary>
		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem pSystem)
			{
				system = pSystem;
			}

			/// <summary>Length of one cycle in seconds (5 by default).</summary>
			public float duration
			{
				get { return system.duration; }
				set { system.duration = value; }
			}
		}

		private float duration = 5f;

		public MainModule main => new MainModule(this);

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Clear()
		{
		}

		/// <summary>Fast-forwards by t seconds and leaves the system paused.</summary>
		public void Simulate(float t)
		{
			isPlaying = false;
		}
	}
}
