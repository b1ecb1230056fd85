// Stand-in for UnityEngine's Camera: an orthographic camera over a 1280x720 screen (engine stand-in; nothing is drawn).
namespace UnityEngine {
	public class Camera : Behaviour {
		const float Width = 1280, Height = 720;

		public float orthographicSize { get; set; } = 5;

		// Screen pixels to world: the screen centre is the camera's position, half the height orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float h = orthographicSize, w = h * Width / Height;
			var local = new Vector3((position.x / Width * 2 - 1) * w, (position.y / Height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
