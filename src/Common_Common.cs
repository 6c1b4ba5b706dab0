using UnityEngine;
using System.Collections;

/// <summary>
/// The MonoBehaviour base of every script in the project; it adds nothing of its own.
/// </summary>
public class Common_Common : MonoBehaviour
{
}
