// The scenes of the project, built as the plainest set of objects that each scene's scripts look
// up by name or by component (shared/SCENES.md). One method a scene, named as the scene.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A new object with these components, at a position and scale, under an optional parent.</summary>
	private static GameObject Make(string name, Vector3 position, Vector3 scale, Transform parent, params Type[] parts)
	{
		GameObject Item = new GameObject(name);
		if (parent != null) Item.transform.parent = parent;
		Item.transform.localPosition = position;
		Item.transform.localScale = scale;
		foreach (Type Part in parts) Item.AddComponent(Part);
		return Item;
	}
	private static GameObject Make(string name, Vector3 position, params Type[] parts) { return Make(name, position, Vector3.one, null, parts); }

	public static void scene_aircrafthockey()
	{
		const string G = "Aircraft Hockey";
		GameObject Camera = Make(G + " Camera", Vector3.zero, typeof(Camera), typeof(AircraftHockey_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		// The table (puck, mallets, goals) sits under the camera, which turns during play.
		Make(G + " Target", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), Camera.transform, typeof(Rigidbody), typeof(Renderer), typeof(SphereCollider), typeof(AircraftHockey_Target));
		foreach (string Side in new[] { "Human", "Computer" })
		{
			GameObject Player = Make(G + " Player " + Side, Vector3.zero, Vector3.one, Camera.transform, typeof(Rigidbody), typeof(Renderer), typeof(CapsuleCollider));
			Make("New Text", Vector3.zero, Vector3.one, Player.transform, typeof(TextMesh));
		}
		foreach (string Side in new[] { "Left", "Right" })
		{
			GameObject Goal = Make(G + " Goal " + Side, new Vector3(Side == "Left" ? -2.5f : 2.5f, 0f, 1f), new Vector3(0.5f, 8f, 1f), Camera.transform, typeof(BoxCollider), typeof(AircraftHockey_Goal));
			Goal.collider.isTrigger = true;
		}
	}
}
