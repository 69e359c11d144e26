// Stand-in for the Unity engine's API: 3D colliders (the UI's click targets; only their enabled flag matters here).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }
}
