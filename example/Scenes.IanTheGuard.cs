using UnityEngine;

public static partial class Scenes
{
	public static void scene_iantheguard()
	{
		const string G = "Ian The Guard";
		GameObject Camera = Make(G + " Camera", Vector3.zero, typeof(Camera), typeof(IanTheGuard_Camera));
		Make(G + " Button Left", Vector3.zero, Vector3.one, Camera.transform, typeof(BoxCollider));
		Make(G + " Button Right", Vector3.zero, Vector3.one, Camera.transform, typeof(BoxCollider));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// PLAY puts the player's clone 3.25 below and 5 ahead of it: at the bottom of the view.
		GameObject Player = Make(G + " Player", Vector3.zero, typeof(BoxCollider), typeof(Animator));
		// Low and behind the player, so that a tap on the player reaches the player first.
		Make(G + " Navigator", new Vector3(0f, -1f, 3f), Vector3.one, Player.transform, typeof(Renderer), typeof(BoxCollider));
		GameObject Bullet = Make(G + " Bullet", Vector3.zero, Vector3.one * 0.3f, Player.transform, typeof(Rigidbody), typeof(Renderer), typeof(BoxCollider));
		Bullet.rigidbody.isKinematic = true;
		Bullet.renderer.enabled = false;
		// During play the gates follow the camera, turned 20 degrees: north is 20 degrees to its right.
		GameObject Gates = Make(G + " Gates", Vector3.zero);
		Make(G + " North", new Vector3(0f, 0f, 20f), Vector3.one, Gates.transform);
		Make(G + " South", new Vector3(0f, 0f, -20f), Vector3.one, Gates.transform);
		Make(G + " West", new Vector3(-20f, 0f, 0f), Vector3.one, Gates.transform);
		Make(G + " East", new Vector3(20f, 0f, 0f), Vector3.one, Gates.transform);
		GameObject Target = Make(G + " Target", new Vector3(0f, -100f, 0f), typeof(BoxCollider), typeof(Rigidbody), typeof(IanTheGuard_Target));
		Target.rigidbody.isKinematic = true;
		Make("New Text", Vector3.zero, Vector3.one, Target.transform, typeof(TextMesh), typeof(Renderer));
		Make("Small explosion", Vector3.zero, Vector3.one, Target.transform, typeof(ParticleEmitter));
		Make("Water Fountain", Vector3.zero, Vector3.one, Target.transform, typeof(ParticleEmitter));
	}
}
