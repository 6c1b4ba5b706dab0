// Part of a plain stand-in of the Unity 4 engine API, written from the calls that the scripts in
// src/ make, not from the engine's sources: the engine components (bodies, colliders, renderers,
// cameras, texts, animators, particles, audio). They hold state; Host.cs moves the bodies.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
		private Vector3 Change(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: return force / mass;
				case ForceMode.VelocityChange: return force;
				case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
				default: return force / mass * Time.fixedDeltaTime;
			}
		}
	}

	/// <summary>Every collider is an axis-aligned box: world position plus or minus half the lossy scale.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public Bounds bounds { get { Vector3 Size = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(Size.x), Mathf.Abs(Size.y), Mathf.Abs(Size.z))); } }
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center = Vector3.zero; }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public float radius = 0.5f; public float height = 2f; }

	public class Material
	{
		public string name = "Material";
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
		public void SetColor(string propertyName, Color value) { color = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>Enabled, on an active object, and inside the view of some enabled camera.</summary>
		public bool isVisible { get { return enabled && !IsGone && gameObject.activeInHierarchy && Host.IsSeen(transform.position); } }
		public Bounds bounds { get { Vector3 Size = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(Size.x), Mathf.Abs(Size.y), Mathf.Abs(Size.z))); } }
		internal override Component Copy()
		{
			Renderer Part = (Renderer)base.Copy();
			Part.material = new Material(material);
			return Part;
		}
	}

	/// <summary>Perspective (vertical fieldOfView) or orthographic projection, aspect from Screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		private float PixelX { get { return rect.x * Screen.width; } }
		private float PixelY { get { return rect.y * Screen.height; } }
		private float PixelWidth { get { return rect.width * Screen.width; } }
		private float PixelHeight { get { return rect.height * Screen.height; } }
		public float aspect { get { return PixelWidth / PixelHeight; } }

		private float HalfHeight(float distance) { return orthographic ? orthographicSize : Mathf.Tan(0.5f * fieldOfView * Mathf.Deg2Rad) * distance; }
		private Vector3 ToView(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 View = ToView(world);
			float Half = HalfHeight(View.z);
			return new Vector3(PixelX + (View.x / (Half * aspect) * 0.5f + 0.5f) * PixelWidth, PixelY + (View.y / Half * 0.5f + 0.5f) * PixelHeight, View.z);
		}
		/// <summary>z of the screen point is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float Half = HalfHeight(screen.z);
			Vector3 View = new Vector3(((screen.x - PixelX) / PixelWidth - 0.5f) * 2f * Half * aspect, ((screen.y - PixelY) / PixelHeight - 0.5f) * 2f * Half, screen.z);
			return transform.position + transform.rotation * View;
		}
		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 Origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane));
			return new Ray(Origin, orthographic ? transform.forward : Origin - transform.position);
		}
		public Vector3 ViewportToScreenPoint(Vector3 viewport) { return new Vector3(PixelX + viewport.x * PixelWidth, PixelY + viewport.y * PixelHeight, viewport.z); }
		internal bool Sees(Vector3 world)
		{
			Vector3 View = ToView(world);
			if (View.z < nearClipPlane || View.z > farClipPlane) return false;
			float Half = HalfHeight(View.z);
			return Mathf.Abs(View.x) <= Half * aspect && Mathf.Abs(View.y) <= Half;
		}
	}

	public class GUIText : Behaviour { public string text = ""; }
	public class TextMesh : Component { public string text = ""; }
	public class ParticleEmitter : Component { public bool emit; }
	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal string State;
		public float normalizedTime;
		public bool IsName(string name) { return name == State; }
	}
	/// <summary>Keeps the state it was told to play and the time since; one second a cycle.</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		private string State = "";
		private float Since;
		public void Play(string stateName) { State = stateName; Since = Time.time; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void StartPlayback() { }
		public void StopPlayback() { }
		public bool IsInTransition(int layerIndex) { return false; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { State = State, normalizedTime = Time.time - Since }; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
	}
}
