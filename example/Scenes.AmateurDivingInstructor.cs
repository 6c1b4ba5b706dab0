/*
 * Builds the Amateur Diving Instructor scene: a scripted camera 10 back along z, the message text,
 * the scripted diver at the origin and a bare target 4 below.
 */
using UnityEngine;

public static partial class Scenes
{
	public static void scene_amateurdivinginstructor()
	{
		const string G = "Amateur Diving Instructor";
		Make(G + " Camera", new Vector3(0f, 0f, -10f), typeof(Camera), typeof(AmateurDivingInstructor_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		Make(G + " Player", Vector3.zero, typeof(Rigidbody), typeof(Renderer), typeof(AmateurDivingInstructor_Player));
		Make(G + " Target", new Vector3(0f, -4f, 0f));
	}
}
