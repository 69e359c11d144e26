// Stand-in for the Unity engine's API: Time, advanced by Engine.Frame in fixed 1/60 s steps.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.timeD; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}
}
