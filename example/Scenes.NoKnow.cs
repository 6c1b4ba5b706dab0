/*
 * Builds the No Know scene: a scripted camera with the grid's platform 10 ahead as its child, the
 * piece, projectile and marker objects, and a second camera with a kinematic rigidbody.
 */
using UnityEngine;

public static partial class Scenes
{
	public static void scene_noknow()
	{
		const string G = "No Know";
		GameObject Camera = Make(G + " Camera Platform", Vector3.zero, typeof(Camera), typeof(NoKnow_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The camera turns during play: the platform, a child of it, keeps the grid in view.
		Make(G + " Platform", new Vector3(0f, 0f, 10f), Vector3.one, Camera.transform, typeof(NoKnow_Platform));
		// Parked 100 units below the origin, away from the grid that sits 10 ahead of the camera.
		Make(G + " Target", new Vector3(0f, -100f, 0f), typeof(Renderer), typeof(BoxCollider));
		GameObject Projectile = Make(G + " Projectile", new Vector3(0f, -100f, 0f), typeof(Rigidbody), typeof(Renderer));
		Projectile.rigidbody.isKinematic = true;
		Make(G + " TargetTwo", new Vector3(0f, -100f, 0f), typeof(Renderer));
		Make(G + " Marker", new Vector3(0f, 4f, 15f));
		GameObject CameraProjectile = Make(G + " Camera Projectile", Vector3.zero, typeof(Camera), typeof(Rigidbody));
		CameraProjectile.rigidbody.isKinematic = true;
	}
}
