using UnityEngine;
using System.Collections;

/// <summary>
/// Camera helpers shared by the games: gyro panning of a camera object and a search of the active
/// objects by name prefix.
/// </summary>
public class EvreTra_Camera : EvreTra_Common
{
	/// <summary>
	/// Moves the object to the origin and turns it with the gyro: the attitude with z and w negated,
	/// then 90 degrees about Vector3.right around the object's own position.
	/// </summary>
	public static void SetCameraPanning(GameObject MyObject)
	{
		MyObject.transform.position = Vector3.zero;
		Quaternion MyOrientation = Input.gyro.attitude;
		MyObject.transform.rotation = new Quaternion(MyOrientation.x, MyOrientation.y, -MyOrientation.z, -MyOrientation.w);
		MyObject.transform.RotateAround(MyObject.transform.position, Vector3.right, 90f);
	}

	/// <summary>
	/// The same search as DestroyByPrefix, returned instead of destroyed: only active objects are
	/// found, and the list holds GameObject items.
	/// </summary>
	public static ArrayList GetGameObjectsByPrefix(string Prefix)
	{
		ArrayList MyObjects = new ArrayList();
		foreach(GameObject MyObject in FindObjectsOfType<GameObject>())
		{
			if(MyObject.name.StartsWith(Prefix))
			{
				MyObjects.Add(MyObject);
			}
		}
		return MyObjects;
	}
}
