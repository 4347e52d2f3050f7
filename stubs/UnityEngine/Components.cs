// Stand-in for the Unity engine (UnityEngine): physics, animator, camera, particles, renderers, assets, audio and canvas parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	// ---- physics: shapes sit at the object's world position (plus center), unrotated; nothing falls
	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// Sets the transform at once, unlike Unity, which moves the body during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position) => transform.position = position;
		public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 Center => transform.position;
		internal virtual float Radius => 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center => transform.position + center;
		internal Vector3 Half => new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center => transform.position + center;
		internal override float Radius => radius;
	}

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion)
		{
			// Moves by the full motion with no collision test and returns nothing, unlike Unity,
			// which stops or slides at colliders and returns CollisionFlags.
			if (enabled) transform.position += motion;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius) => EngineHost.comps.OfType<Collider>()
			.Where(c => c.enabled && c.gameObject.activeInHierarchy && EngineHost.Hit(c, position, radius)).ToArray();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) EngineHost.ignored.Add((collider1, collider2));
			else EngineHost.ignored.RemoveWhere(p => p == (collider1, collider2) || p == (collider2, collider1));
		}
	}

	// ---- animation: parameters by name and a current state; no controller asset is run
	public class Animator : Behaviour
	{
		internal Dictionary<string, float> values = new Dictionary<string, float>();
		internal List<KeyValuePair<string, StateMachineBehaviour>> attached = new List<KeyValuePair<string, StateMachineBehaviour>>();
		internal string state = "Idle";
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
		public bool GetBool(string name) => GetFloat(name) != 0;
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => values.TryGetValue(name, out var v) ? v : 0;
		public void SetInteger(string name, int value) => values[name] = value;
		/// <summary>
		/// A trigger stays set here, since no transition consumes it, unlike Unity, which resets it
		/// when a transition uses it.
		/// </summary>
		public void SetTrigger(string name) => values[name] = 1;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
		/// <summary>
		/// Only "Base Layer" is found, unlike Unity, which searches the controller's layers.
		/// </summary>
		public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;
		public static int StringToHash(string name) => (int)EngineHost.Crc(Encoding.UTF8.GetBytes(name));

		public bool HasState(int layerIndex, int stateID) =>
			layerIndex == 0 && attached.Select(a => a.Key).Append("Idle").Append(state).Any(s => StringToHash(s) == stateID);

		public void Play(string stateName, int layer = -1)
		{
			// The state switches at once and the exit and enter callbacks run inside this call,
			// unlike Unity, where the change takes effect on the animator's next update.
			foreach (var b in Behaviours(state)) EngineHost.Try(() => b.OnStateExit(this, new AnimatorStateInfo(state), 0), b, "OnStateExit");
			state = stateName;
			foreach (var b in Behaviours(state)) EngineHost.Try(() => b.OnStateEnter(this, new AnimatorStateInfo(state), 0), b, "OnStateEnter");
		}

		internal List<StateMachineBehaviour> Behaviours(string s) => attached.Where(a => a.Key == s && a.Value != null).Select(a => a.Value).ToList();
	}

	public struct AnimatorStateInfo
	{
		readonly string name;
		internal AnimatorStateInfo(string name) { this.name = name; }
		public bool IsName(string name) => name == this.name || name == "Base Layer." + this.name;
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController(string name = "") { this.name = name; }
	}

	// ---- rendering stand-ins: state only
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => EngineHost.comps.OfType<Camera>()
			.FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying, enableEmission = true;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class GUITexture : Behaviour { }

	public class Material : Object
	{
		public Material(string name = "") { this.name = name; }
	}

	public class Texture : Object
	{
		public Texture(string name = "") { this.name = name; }
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
		{
			this.width = width;
			this.height = height;
		}

		// Nothing is rendered, so the pixels read stay blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A real PNG: 8-bit RGB, every pixel blank.
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(Stream s, string type, byte[] data)
		{
			var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(BigEndian(data.Length));
			s.Write(typed);
			s.Write(BigEndian((int)EngineHost.Crc(typed)));
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name = "") { this.name = name; }
	}

	// ---- audio: state only, no sound
	public class AudioClip : Object
	{
		public AudioClip(string name = "") { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying, mute, loop;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => isPlaying = true;
	}

	// ---- canvas parts that live in UnityEngine
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}
}
