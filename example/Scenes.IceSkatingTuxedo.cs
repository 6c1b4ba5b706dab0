/*
 * Builds the Ice Skating Tuxedo scene: a scripted camera, the message text, a hidden target
 * template carrying its text and explosion children, and a player with a rigidbody set over a wide
 * platform.
 */
using UnityEngine;

public static partial class Scenes
{
	public static void scene_iceskatingtuxedo()
	{
		const string G = "Ice Skating Tuxedo";
		Make(G + " Camera Player", Vector3.zero, typeof(Camera), typeof(IceSkatingTuxedo_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The template, out of play above the platform and hidden: the round shows its clones.
		GameObject Target = Make(G + " Target", new Vector3(0f, 5f, 0f), typeof(Renderer), typeof(BoxCollider), typeof(IceSkatingTuxedo_Target));
		Target.renderer.enabled = false;
		Make("New Text", Vector3.zero, Vector3.one, Target.transform, typeof(TextMesh));
		Make("Small explosion", Vector3.zero, Vector3.one, Target.transform, typeof(ParticleEmitter));
		Make(G + " Player", Vector3.zero, typeof(Rigidbody), typeof(BoxCollider));
		// With a unit box collider scaled 10 by 1 by 10 at y = -1, the platform's top face lies at
		// y = -0.5, just under the player at the origin.
		Make(G + " Platform", new Vector3(0f, -1f, 0f), new Vector3(10f, 1f, 10f), null, typeof(Renderer), typeof(BoxCollider));
	}
}
