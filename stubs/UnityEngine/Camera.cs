// Stand-in for the Unity engine's Camera: Camera.main is the first active camera tagged
// "MainCamera" (else the first active camera); screen and world points map 1:1 (no projection),
// a world point's viewport point is its offset from the camera over the screen size, the camera
// itself at the viewport centre (0.5, 0.5). Nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.AllObjects)
				{
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (go.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward); }
		public Vector3 WorldToViewportPoint(Vector3 position) { Vector3 c = transform.position; return new Vector3(0.5f + (position.x - c.x) / Screen.width, 0.5f + (position.y - c.y) / Screen.height, position.z); }
	}
}
