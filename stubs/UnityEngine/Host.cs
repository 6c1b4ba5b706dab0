// Part of a plain stand-in of the Unity 4 engine API (not Unity's own code): the host side that the
// engine would be. It keeps the one scene, runs the frame (starts, physics step, coroutines,
// Update, OnGUI, destroys, scene loads), calls the scripts' messages by name, and gives the example
// and the tests the controls that play the user, the clock and the scene loader.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Speeds below this come to rest at exactly zero.</summary>
		private const float REST_SPEED = 0.01f;
		/// <summary>Boxes this close count as touching.</summary>
		private const float CONTACT_OFFSET = 0.01f;
		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<Coroutine> Coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static string PendingLevel;
		private static HashSet<Tuple<Collider, Collider>> Contacts = new HashSet<Tuple<Collider, Collider>>();
		private static readonly Dictionary<string, MethodInfo> Messages = new Dictionary<string, MethodInfo>();

		/// <summary>Builds the named scene after Application.LoadLevel has cleared the old one.</summary>
		public static Action<string> SceneLoader;
		/// <summary>The labels of the buttons drawn in the last GUI pass.</summary>
		public static List<string> Buttons { get; private set; } = new List<string>();
		/// <summary>Exceptions thrown by scripts and coroutines, as the engine logs them.</summary>
		public static List<string> Errors { get; } = new List<string>();

		/// <summary>Empties the scene: every object goes, with its coroutines.</summary>
		public static void Clear()
		{
			foreach (GameObject Item in Objects) Item.Destroyed = true;
			Objects.Clear();
			Coroutines.Clear();
			PendingDestroys.Clear();
			Contacts.Clear();
			PendingLevel = null;
			GUI.Pressed = null;
			Buttons = new List<string>();
		}
		/// <summary>Empties the scene and sets the clock, input and stored preferences back.</summary>
		public static void Reset()
		{
			Clear();
			Time.time = 0f;
			Time.frameCount = 0;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Errors.Clear();
			Application.loadedLevelName = "";
		}
		/// <summary>The GUI button with that label is pressed on the next GUI pass; runs one frame.</summary>
		public static void Press(string label)
		{
			GUI.Pressed = label;
			Step();
		}
		public static void Run(float seconds)
		{
			int Frames = Mathf.RoundToInt(seconds / Time.fixedDeltaTime);
			for (int i = 0; i < Frames; i++) Step();
		}

		/// <summary>One frame, one physics step of Time.fixedDeltaTime.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = Time.fixedDeltaTime;
			Time.time += Time.fixedDeltaTime;
			foreach (MonoBehaviour Script in LiveScripts().Where(s => !s.Started))
			{
				Script.Started = true;
				Send(Script, "Start", null);
			}
			StepPhysics();
			ResumeCoroutines(true);
			foreach (MonoBehaviour Script in LiveScripts().Where(s => s.Started)) Send(Script, "Update", null);
			ResumeCoroutines(false);
			GUI.Drawn = new List<string>();
			foreach (MonoBehaviour Script in LiveScripts().Where(s => s.Started)) Send(Script, "OnGUI", null);
			Buttons = GUI.Drawn;
			GUI.Pressed = null;
			EndFrame();
		}

		private static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> Item in PendingDestroys.ToArray())
			{
				if (Item.Value > Time.time + 0.0001f) continue;
				PendingDestroys.Remove(Item);
				if (Item.Key is GameObject) Remove((GameObject)Item.Key);
				else if (Item.Key is Component && ((Component)Item.Key).Owner != null)
				{
					((Component)Item.Key).Owner.Components.Remove((Component)Item.Key);
					Item.Key.Destroyed = true;
				}
			}
			Coroutines.RemoveAll(c => c.Done);
			Input.EndFrame();
			if (PendingLevel == null) return;
			string Level = PendingLevel;
			Clear();
			Application.loadedLevelName = Level;
			if (SceneLoader != null) SceneLoader(Level);
		}

		private static void Remove(GameObject item)
		{
			foreach (Transform Child in item.transform.Children.ToArray()) Remove(Child.gameObject);
			if (item.transform.Parent != null) item.transform.Parent.Children.Remove(item.transform);
			item.Destroyed = true;
			Objects.Remove(item);
		}

		private static List<MonoBehaviour> LiveScripts()
		{
			return Objects.ToArray().Where(o => !o.IsGone && o.activeInHierarchy).SelectMany(o => o.Components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
		}
		internal static List<Collider> LiveColliders()
		{
			return Objects.Where(o => !o.IsGone && o.activeInHierarchy).SelectMany(o => o.Components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}
		/// <summary>Inside the view of some enabled camera on an active object.</summary>
		internal static bool IsSeen(Vector3 position)
		{
			return Objects.Where(o => !o.IsGone && o.activeInHierarchy).SelectMany(o => o.Components.OfType<Camera>()).Any(c => c.enabled && c.Sees(position));
		}

		/// <summary>Calls the most derived declaration of the message, private ones too.</summary>
		private static void Send(MonoBehaviour script, string message, object argument)
		{
			if (script.IsGone) return;
			string Key = script.GetType().FullName + "." + message;
			MethodInfo Method;
			if (!Messages.TryGetValue(Key, out Method))
			{
				for (Type Kind = script.GetType(); Method == null && Kind != typeof(MonoBehaviour); Kind = Kind.BaseType)
				{
					Method = Kind.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				}
				Messages[Key] = Method;
			}
			if (Method == null) return;
			try
			{
				Method.Invoke(script, Method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException Failure)
			{
				Log(Failure.InnerException);
			}
		}
		private static void Log(Exception failure)
		{
			Errors.Add(failure.ToString());
			Console.Error.WriteLine(failure);
		}

		internal static void Advance(Coroutine item)
		{
			try
			{
				if (!item.Routine.MoveNext()) { item.Done = true; return; }
			}
			catch (Exception Failure)
			{
				Log(Failure);
				item.Done = true;
				return;
			}
			item.Waiting = item.Routine.Current;
			item.Frame = Time.frameCount;
			if (item.Waiting is WaitForSeconds) item.Until = Time.time + ((WaitForSeconds)item.Waiting).Seconds;
		}
		private static void ResumeCoroutines(bool fixedStep)
		{
			foreach (Coroutine Item in Coroutines.ToArray())
			{
				if (Item.Done || Item.Frame >= Time.frameCount) continue;
				if (Item.Owner.IsGone) { Item.Done = true; continue; }
				if ((Item.Waiting is WaitForFixedUpdate) != fixedStep) continue;
				if (Item.Waiting is WaitForSeconds && Time.time < Item.Until - 0.0001f) continue;
				if (Item.Waiting is WWW && !((WWW)Item.Waiting).isDone) continue;
				Advance(Item);
			}
		}

		/// <summary>
		/// Moves the bodies, then finds every pair of touching collider boxes where one has a body:
		/// sends the enter or stay messages, and pushes overlapping non-trigger pairs apart.
		/// </summary>
		private static void StepPhysics()
		{
			float Delta = Time.fixedDeltaTime;
			List<Rigidbody> Bodies = Objects.Where(o => !o.IsGone && o.activeInHierarchy).SelectMany(o => o.Components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList();
			foreach (Rigidbody Body in Bodies)
			{
				if (Body.useGravity) Body.velocity += Physics.gravity * Delta;
				Freeze(Body);
				Body.transform.position += Body.velocity * Delta;
				Vector3 Spin = Body.angularVelocity;
				if (Spin.sqrMagnitude > 0f) Body.transform.rotation = Quaternion.AngleAxis(Spin.magnitude * Delta * Mathf.Rad2Deg, Spin.normalized) * Body.transform.rotation;
				Body.angularVelocity = Spin * Mathf.Max(0f, 1f - Body.angularDrag * Delta);
			}
			List<Collider> All = LiveColliders();
			HashSet<Tuple<Collider, Collider>> Touching = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < All.Count; i++)
			{
				for (int j = i + 1; j < All.Count; j++)
				{
					Collider A = All[i], B = All[j];
					if (A.IsGone || B.IsGone || !A.enabled || !B.enabled || IsRelated(A.transform, B.transform)) continue;
					Rigidbody BodyA = A.attachedRigidbody, BodyB = B.attachedRigidbody;
					if (BodyA == null && BodyB == null) continue;
					// Siblings are tested in their parent's axes, so their boxes turn with the parent.
					Quaternion Frame = A.transform.parent != null && A.transform.parent == B.transform.parent ? A.transform.parent.rotation : Quaternion.identity;
					Bounds BoxA = A.bounds, BoxB = B.bounds;
					Vector3 Between = Quaternion.Inverse(Frame) * (BoxA.center - BoxB.center);
					Vector3 Depth = BoxA.extents + BoxB.extents - Abs(Between);
					float Least = Mathf.Min(Depth.x, Mathf.Min(Depth.y, Depth.z));
					bool Trigger = A.isTrigger || B.isTrigger;
					if (Least < (Trigger ? 0f : -CONTACT_OFFSET) || (Trigger && Least == 0f)) continue;
					Tuple<Collider, Collider> Pair = Tuple.Create(A, B);
					Touching.Add(Pair);
					bool Entered = !Contacts.Contains(Pair);
					if (Trigger)
					{
						if (!Entered) continue;
						SendAll(A.gameObject, "OnTriggerEnter", B);
						SendAll(B.gameObject, "OnTriggerEnter", A);
						continue;
					}
					int Axis = Depth.x == Least ? 0 : Depth.y == Least ? 1 : 2;
					Vector3 Normal = Vector3.zero;
					Normal[Axis] = Between[Axis] >= 0f ? 1f : -1f;
					Normal = Frame * Normal;
					if (Least > 0f) Separate(BodyA, BodyB, A, B, Normal, Least);
					Vector3 Point = (BoxA.center + BoxB.center) * 0.5f;
					string Message = Entered ? "OnCollisionEnter" : "OnCollisionStay";
					SendAll(A.gameObject, Message, new Collision { collider = B, contacts = new[] { new ContactPoint { normal = Normal, point = Point } } });
					SendAll(B.gameObject, Message, new Collision { collider = A, contacts = new[] { new ContactPoint { normal = -Normal, point = Point } } });
				}
			}
			Contacts = Touching;
			foreach (Rigidbody Body in Bodies)
			{
				if (Body.velocity.magnitude < REST_SPEED) Body.velocity = Vector3.zero;
				if (Body.angularVelocity.magnitude < REST_SPEED) Body.angularVelocity = Vector3.zero;
			}
		}
		/// <summary>Against a static or kinematic body a body stops along the normal; two bodies share the push and swap their speeds along it.</summary>
		private static void Separate(Rigidbody bodyA, Rigidbody bodyB, Collider a, Collider b, Vector3 normal, float depth)
		{
			bool MovesA = bodyA != null && !bodyA.isKinematic, MovesB = bodyB != null && !bodyB.isKinematic;
			if (MovesA && MovesB)
			{
				a.transform.position += normal * (depth * 0.5f);
				b.transform.position -= normal * (depth * 0.5f);
				float SpeedA = Vector3.Dot(bodyA.velocity, normal), SpeedB = Vector3.Dot(bodyB.velocity, normal);
				bodyA.velocity += normal * (SpeedB - SpeedA);
				bodyB.velocity += normal * (SpeedA - SpeedB);
			}
			else if (MovesA) Stop(bodyA, a, normal, depth);
			else if (MovesB) Stop(bodyB, b, -normal, depth);
		}
		private static void Stop(Rigidbody body, Collider part, Vector3 normal, float depth)
		{
			part.transform.position += normal * depth;
			float Speed = Vector3.Dot(body.velocity, normal);
			if (Speed < 0f) body.velocity -= normal * Speed;
		}
		private static void Freeze(Rigidbody body)
		{
			Vector3 Speed = body.velocity;
			if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) Speed.x = 0f;
			if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) Speed.y = 0f;
			if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) Speed.z = 0f;
			body.velocity = Speed;
		}
		private static bool IsRelated(Transform a, Transform b)
		{
			for (Transform Node = a.parent; Node != null; Node = Node.parent) if (Node == b) return true;
			for (Transform Node = b.parent; Node != null; Node = Node.parent) if (Node == a) return true;
			return false;
		}
		private static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
		private static void SendAll(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour Script in target.Components.OfType<MonoBehaviour>().ToArray()) if (Script.enabled) Send(Script, message, argument);
		}
	}
}
