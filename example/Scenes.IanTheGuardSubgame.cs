using UnityEngine;

public static partial class Scenes
{
	public static void scene_iantheguardsubgame()
	{
		const string G = "Ian The Guard Subgame";
		GameObject Camera = Make(G + " Camera", Vector3.zero, typeof(Camera), typeof(AudioSource), typeof(IanTheGuardSubgame_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The image waits hidden for its picture; the camera puts it 2 units above itself.
		GameObject Image = Make(G + " Image", Vector3.zero, new Vector3(1.6f, 1f, 0.01f), null, typeof(Renderer), typeof(Rigidbody));
		Image.renderer.enabled = false;
		Make(G + " Man", Vector3.zero, Vector3.one, Image.transform).SetActive(false);
		// The glass lies flat between the camera, once placed by screen size and looking up, and the image.
		Make(G + " Glass", EvreTra_Common.GetCameraByDisplaySize(Camera.camera) + Vector3.up, new Vector3(4f, 0.1f, 4f), null, typeof(BoxCollider));
	}
}
