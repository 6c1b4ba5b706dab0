using UnityEngine;

public static partial class Scenes
{
	public static void scene_yesyouare()
	{
		const string G = "Yes You Are";
		// The camera stands at the origin and looks down while the gyro lies flat: the ingredients lie below it, the
		// holder's plane (its local z = 0) is theirs, and the booth sides are built around it by RESET.
		Make(G + " Camera", Vector3.zero, typeof(Camera), typeof(YesYouAre_Camera));
		Make(G + " Game Message", Vector3.zero, typeof(GUIText));
		GameObject Target = Make(G + " Target", new Vector3(0f, 10f, 0f), new Vector3(0.25f, 0.25f, 0.25f), null);
		Make("Quad", new Vector3(0f, 0.8f, 0f), new Vector3(0.5f, 0.5f, 0.5f), Target.transform);
		// The side template is hidden; RESET shows its copies, their tops and colliders. The marker stands outside the side.
		GameObject Side = Make(G + " Booth Side", new Vector3(0f, 10f, 0f), typeof(Renderer), typeof(BoxCollider));
		Side.renderer.enabled = false;
		Side.GetComponent<BoxCollider>().enabled = false;
		Make(G + " Booth Side Top", new Vector3(0f, 0.5f, 0f), Vector3.one, Side.transform).SetActive(false);
		Make(G + " Target Marker", new Vector3(0f, 0.3f, 3f), Vector3.one, Side.transform);
		Make(G + " Booth Floor Foundation", new Vector3(0f, -2.5f, 0f), new Vector3(4f, 0.2f, 4f), null);
		Make(G + " Ingredient", new Vector3(0f, -2.25f, -0.5f));
		string[] Kinds = { "Sausage", "Bread", "Sauce", "Water", "Sugar", "Lemon" };
		for (int i = 0; i < Kinds.Length; i++)
		{
			GameObject Ingredient = Make(G + " Ingredient " + Kinds[i], new Vector3(-1.25f + 0.5f * i, -2.25f, -0.5f), new Vector3(0.3f, 0.3f, 0.3f), null, typeof(Renderer), typeof(BoxCollider), typeof(Rigidbody));
			Ingredient.rigidbody.isKinematic = true;
			Ingredient.rigidbody.useGravity = false;
			if (Kinds[i] == "Sausage") Make("Sphere", Vector3.zero, Vector3.one, Ingredient.transform, typeof(Renderer));
			if (Kinds[i] == "Lemon") Make("Capsule", Vector3.zero, Vector3.one, Ingredient.transform, typeof(Renderer));
		}
		Make(G + " Holder Ingredient", new Vector3(0f, -2.25f, 0f), Vector3.one, null).transform.eulerAngles = new Vector3(90f, 0f, 0f);
		Make(G + " Serving", new Vector3(0f, 10f, 0f));
		GameObject Food = Make(G + " Serving Food", new Vector3(0f, 10f, 0f), new Vector3(0.3f, 0.3f, 0.3f), null, typeof(Renderer));
		foreach (string Part in new[] { "Sphere", "Capsule" }) Make(Part, Vector3.zero, Vector3.one, Food.transform, typeof(Renderer));
		Make(G + " Serving Drink", new Vector3(0f, 10f, 0f), new Vector3(0.3f, 0.3f, 0.3f), null, typeof(Renderer));
	}
}
