// The Shelley In Tin Can Alley scenes: the can game and its Guess stage (shared/SCENES.md).
using UnityEngine;

public static partial class Scenes
{
	public static void scene_shelleyintincanalley()
	{
		const string G = "Shelley In Tin Can Alley";
		// Looks along +z at the pyramid; orthographic, so a tap on a can throws the ball straight at it.
		GameObject Camera = Make(G + " Camera", new Vector3(0.1f, -0.4f, 0f), typeof(Camera), typeof(ShelleyInTinCanAlley_Camera));
		Camera.camera.orthographic = true;
		Camera.camera.orthographicSize = 0.6f;
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The pyramid's rows stand at y = -0.6, -0.4, -0.2 on the platform's top (y = -0.7), at z = 2;
		// shallower than a can, so a ball stopped by a can falls past it.
		Make(G + " Platform", new Vector3(0f, -0.75f, 2f), new Vector3(0.6f, 0.1f, 0.08f), null, typeof(BoxCollider));
		// The ball starts 0.1 behind the glass's near face and first meets a can 0.05 deep.
		Make(G + " Glass", new Vector3(0.1f, -0.4f, 1.24f), new Vector3(3f, 2f, 0.01f), null, typeof(BoxCollider));
		// Templates, out of sight: the clones are set free; a can 0.15 and a ball 0.07 deep cannot pass in a 0.2 step.
		GameObject Can = Make(G + " Target", new Vector3(3f, 0f, 0f), new Vector3(0.1f, 0.2f, 0.15f), null, typeof(Rigidbody), typeof(Renderer), typeof(BoxCollider), typeof(ShelleyInTinCanAlley_Target));
		Can.rigidbody.isKinematic = true;
		Can.rigidbody.useGravity = false;
		GameObject Ball = Make(G + " Ball", new Vector3(-3f, 0f, 0f), new Vector3(0.07f, 0.07f, 0.07f), null, typeof(Rigidbody), typeof(Renderer), typeof(SphereCollider), typeof(ShelleyInTinCanAlley_Target));
		Ball.rigidbody.isKinematic = true;
		Ball.rigidbody.useGravity = false;
		Ball.renderer.enabled = false;
	}

	public static void scene_shelleyintincanalleyguess()
	{
		const string G = "Shelley In Tin Can Alley Guess";
		Make(G + " Camera", Vector3.zero, typeof(Camera), typeof(ShelleyInTinCanAlleyGuess_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The card template, out of sight; its clones fall onto the floor at x = -0.5, 0, 0.5, z = 1.
		GameObject Card = Make(G + " Card", new Vector3(0f, 3f, 1f), new Vector3(0.4f, 0.6f, 0.02f), null, typeof(Rigidbody), typeof(Renderer), typeof(BoxCollider));
		Card.rigidbody.isKinematic = true;
		Card.rigidbody.useGravity = false;
		Make("Directional light", Vector3.zero, Vector3.one, Card.transform).SetActive(false);
		Make(G + " Floor", new Vector3(0f, -0.35f, 1f), new Vector3(2f, 0.1f, 0.5f), null, typeof(BoxCollider));
		foreach (string Figure in new[] { "Swat@t-pose_2", "Vincent@t-pose_3", "Zombie@walking_2" }) Make(Figure, new Vector3(0f, -3f, 1f));
	}
}
