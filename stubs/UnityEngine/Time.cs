// Stand-in for the Unity engine's API: Time, advanced by Engine.Frame in fixed 1/60 s steps.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)Engine.timeD; } }
		public static float unscaledTime { get { return (float)Engine.unscaledTimeD; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realTimeD; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.timeD - Engine.levelLoadTimeD); } }
		public static int frameCount { get { return Engine.frameCount; } }
		public static float timeScale { get; set; } = 1f;
	}
}
