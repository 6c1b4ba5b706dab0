// Part of a plain stand-in of the Unity 4 engine API, written from the calls that the scripts in
// src/ make, not from the engine's sources. Unity is not on these machines and is not rebuilt: this
// file holds the object model (objects, game objects, components, transforms, scripts and their
// coroutines) that the frame in Host.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plain C# object model of a scene: each GameObject adds itself to Host.Objects when it is
	/// made and keeps its Transform as its first component, and lookups, clones and destroys go
	/// through lists that Host owns. Scripts queue coroutines in Host.Coroutines and hand them to
	/// Host.Advance.
	/// </summary>
	public class Object
	{
		private string ObjectName;
		internal bool Destroyed;
		public virtual string name { get { return ObjectName; } set { ObjectName = value; } }
		internal virtual bool IsGone { get { return Destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool NullA = (object)a == null || a.IsGone, NullB = (object)b == null || b.IsGone;
			if (NullA || NullB) return NullA && NullB;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Removes the object at the end of the frame, or that many seconds later.</summary>
		public static void Destroy(Object obj, float seconds = 0f)
		{
			if ((object)obj != null) Host.PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
		}
		public static Object Instantiate(Object original)
		{
			Transform From = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, From.position, From.rotation);
		}
		/// <summary>Clones the whole hierarchy; the root is renamed "name(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject Source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			GameObject Clone = GameObject.CloneTree(Source, null);
			Clone.name = Source.name + "(Clone)";
			Clone.transform.position = position;
			Clone.transform.rotation = rotation;
			if (original is GameObject) return Clone;
			return Clone.GetComponent(original.GetType());
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> Found = new List<Object>();
			foreach (GameObject Item in Host.Objects.ToArray())
			{
				if (Item.IsGone || !Item.activeInHierarchy) continue;
				if (type.IsInstanceOfType(Item)) Found.Add(Item);
				foreach (Component Part in Item.Components) if (type.IsInstanceOfType(Part)) Found.Add(Part);
			}
			Array Result = Array.CreateInstance(type, Found.Count);
			for (int i = 0; i < Found.Count; i++) Result.SetValue(Found[i], i);
			return (Object[])Result;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> Components = new List<Component>();
		internal bool Active = true;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.Objects.Add(this);
		}
		public Transform transform { get { return (Transform)Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return Active; } }
		public bool activeInHierarchy { get { return Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Here the call only stores the flag, whereas Unity's SetActive also runs OnEnable or
		/// OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) { Active = value; }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return Components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }
		public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }
		/// <summary>
		/// Attach only sets the owner and appends the component, whereas Unity's AddComponent also
		/// calls Awake on a new script at once.
		/// </summary>
		internal Component Attach(Component part)
		{
			part.Owner = this;
			Components.Add(part);
			return part;
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>Active objects only, as the engine's Find.</summary>
		public static GameObject Find(string name)
		{
			// The name is compared whole, whereas Unity's GameObject.Find also accepts "a/b"
			// paths.
			return Host.Objects.FirstOrDefault(o => !o.IsGone && o.name == name && o.activeInHierarchy);
		}

		internal static GameObject CloneTree(GameObject source, Transform parent)
		{
			GameObject Clone = new GameObject(source.name);
			Clone.Active = source.Active;
			Transform From = source.transform, To = Clone.transform;
			To.LocalPosition = From.LocalPosition;
			To.LocalRotation = From.LocalRotation;
			To.LocalScale = From.LocalScale;
			if (parent != null) { To.Parent = parent; parent.Children.Add(To); }
			foreach (Component Part in source.Components.Skip(1)) Clone.Attach(Part.Copy());
			foreach (Transform Child in From.Children.ToArray()) CloneTree(Child.gameObject, To);
			return Clone;
		}
	}

	public class Component : Object
	{
		internal GameObject Owner;
		internal override bool IsGone { get { return Destroyed || Owner == null || Owner.Destroyed; } }
		public GameObject gameObject { get { return Owner; } }
		public Transform transform { get { return Owner.transform; } }
		public override string name { get { return Owner.name; } set { Owner.name = value; } }
		public T GetComponent<T>() where T : Component { return Owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return Owner.GetComponent(type); }
		public Rigidbody rigidbody { get { return Owner.rigidbody; } }
		public Renderer renderer { get { return Owner.renderer; } }
		public Camera camera { get { return Owner.camera; } }
		public Collider collider { get { return Owner.collider; } }
		public GUIText guiText { get { return Owner.guiText; } }
		public AudioSource audio { get { return Owner.audio; } }
		/// <summary>The copy that Instantiate attaches to a clone.</summary>
		internal virtual Component Copy()
		{
			Component Part = (Component)MemberwiseClone();
			Part.Owner = null;
			return Part;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Started;
		/// <summary>A script's clone is new, with its public fields copied.</summary>
		internal override Component Copy()
		{
			// All public instance fields are copied shallowly, so a clone shares lists and keeps
			// references to the original hierarchy. Unity copies serialized fields, including
			// private ones marked SerializeField, and remaps references inside the cloned
			// hierarchy to their clones.
			Component Part = (Component)Activator.CreateInstance(GetType());
			for (Type Kind = GetType(); Kind != typeof(MonoBehaviour); Kind = Kind.BaseType)
			{
				foreach (FieldInfo Field in Kind.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Field.SetValue(Part, Field.GetValue(this));
				}
			}
			return Part;
		}
		/// <summary>Runs the routine to its first yield at once; the frame resumes it later.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine Item = new Coroutine { Routine = routine, Owner = this };
			Host.Coroutines.Add(Item);
			Host.Advance(Item);
			return Item;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine Item in Host.Coroutines) if (Item.Routine == routine) Item.Done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine Item in Host.Coroutines) if (Item.Owner == this) Item.Done = true;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator Routine;
		internal MonoBehaviour Owner;
		internal object Waiting;
		internal float Until;
		internal int Frame;
		internal bool Done;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float Seconds;
		public WaitForSeconds(float seconds) { Seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 LocalPosition = Vector3.zero;
		internal Quaternion LocalRotation = Quaternion.identity;
		internal Vector3 LocalScale = Vector3.one;
		internal Transform Parent;
		internal List<Transform> Children = new List<Transform>();

		public Vector3 localPosition { get { return LocalPosition; } set { LocalPosition = value; } }
		public Quaternion localRotation { get { return LocalRotation; } set { LocalRotation = value; } }
		public Vector3 localScale { get { return LocalScale; } set { LocalScale = value; } }
		public Vector3 localEulerAngles { get { return LocalRotation.eulerAngles; } set { LocalRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return Parent == null ? LocalPosition : Parent.TransformPoint(LocalPosition); }
			set { LocalPosition = Parent == null ? value : Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return Parent == null ? LocalRotation : Parent.rotation * LocalRotation; }
			set { LocalRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return Parent == null ? LocalScale : Vector3.Scale(Parent.lossyScale, LocalScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get { return Parent; }
			set
			{
				Vector3 WorldPosition = position, WorldScale = lossyScale;
				Quaternion WorldRotation = rotation;
				if (Parent != null) Parent.Children.Remove(this);
				Parent = value;
				if (Parent != null) Parent.Children.Add(this);
				position = WorldPosition;
				rotation = WorldRotation;
				Vector3 Base = Parent == null ? Vector3.one : Parent.lossyScale;
				LocalScale = new Vector3(Divide(WorldScale.x, Base.x), Divide(WorldScale.y, Base.y), Divide(WorldScale.z, Base.z));
			}
		}
		public int childCount { get { return Children.Count; } }
		public Transform GetChild(int index) { return Children[index]; }
		public IEnumerator GetEnumerator() { return Children.ToArray().GetEnumerator(); }
		/// <summary>A child by name or by "a/b/c" path, inactive ones too.</summary>
		public Transform Find(string path)
		{
			Transform Node = this;
			foreach (string Part in path.Split('/'))
			{
				Node = Node.Children.FirstOrDefault(c => !c.IsGone && c.name == Part);
				if (Node == null) return null;
			}
			return Node;
		}
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 Local = Quaternion.Inverse(rotation) * (point - position), Scale = lossyScale;
			return new Vector3(Divide(Local.x, Scale.x), Divide(Local.y, Scale.y), Divide(Local.z, Scale.z));
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target)
		{
			Vector3 Direction = target - position;
			if (Direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(Direction, Vector3.up);
		}
		public void Rotate(Vector3 eulerAngles) { LocalRotation = LocalRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion Turn = Quaternion.AngleAxis(angle, axis);
			position = point + Turn * (position - point);
			rotation = Turn * rotation;
		}
		private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }
	}
}
