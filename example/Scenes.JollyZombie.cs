using UnityEngine;

public static partial class Scenes
{
	public static void scene_jollyzombie()
	{
		const string G = "Jolly Zombie";
		Make(G + " Camera", Vector3.zero, typeof(Camera), typeof(JollyZombie_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		Make(G + " Player", Vector3.zero, typeof(Rigidbody), typeof(Animator), typeof(BoxCollider), typeof(JollyZombie_Player));
		foreach (string Joint in new[] { "Neck", "Spine", "Shoulder Left", "Shoulder Right", "Elbow Left", "Elbow Right", "Wrist Left", "Wrist Right", "Hip Left", "Hip Right", "Knee Left", "Knee Right", "Ankle Left", "Ankle Right" })
		{
			Make(G + " Player " + Joint, Vector3.zero, typeof(Renderer));
		}
		Make(G + " Opponent", Vector3.zero, typeof(Rigidbody), typeof(Animator), typeof(BoxCollider));
		// The track: the player starts at z = 5 (SetReset) and runs along z; the opponent, faster, catches
		// it at about z = 45, or about 2.5 further back when it has run into the obstacle.
		Make(G + " Goal", new Vector3(0f, 0f, 44.5f), typeof(BoxCollider));
		Make(G + " Obstacle", new Vector3(0f, 0f, 10f), new Vector3(2f, 1f, 0.5f), null, typeof(BoxCollider));
		Make(G + " Camera Cinema", Vector3.zero, typeof(Camera));
		Make(G + " Camera Cutscene Moon", Vector3.zero, typeof(Camera));
		Make(G + " Camera Player Marker", Vector3.zero);
	}
}
