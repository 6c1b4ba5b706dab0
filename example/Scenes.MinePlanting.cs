/*
 * Builds the Mine Planting scene: a scripted camera aimed at a small platform at the origin, the
 * message text, and the plant and creature templates parked to either side with their children.
 */
using UnityEngine;

public static partial class Scenes
{
	public static void scene_mineplanting()
	{
		const string G = "Mine Planting";
		GameObject Camera = Make(G + " Camera", new Vector3(0f, 3f, -4f), typeof(Camera), typeof(MinePlanting_Camera));
		// From (0, 3, -4) the origin is 5 units away (a 3-4-5 triangle), so looking at it tilts
		// the camera down by about 37 degrees.
		Camera.transform.LookAt(Vector3.zero);
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The templates wait out of the camera's view; the creature walks straight ahead until it falls off the platform.
		GameObject Plant = Make(G + " Plant", new Vector3(10f, 0f, 0f), new Vector3(0.4f, 0.4f, 0.4f), null, typeof(Renderer), typeof(BoxCollider));
		foreach (string Effect in new[] { "Small explosion", "Water Fountain" }) Make(Effect, Vector3.zero, Vector3.one, Plant.transform, typeof(ParticleEmitter));
		GameObject Target = Make(G + " Target", new Vector3(-10f, 0f, 0f), typeof(Rigidbody), typeof(Animator), typeof(BoxCollider), typeof(MinePlanting_Target));
		// Kinematic and without gravity, the template stays at x = -10 instead of falling, since
		// nothing stands under it there.
		Target.rigidbody.isKinematic = true;
		Target.rigidbody.useGravity = false;
		Make(G + " Platform", Vector3.zero, new Vector3(1.2f, 0.2f, 1.2f), null, typeof(Renderer), typeof(CapsuleCollider));
	}
}
