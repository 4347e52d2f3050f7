// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string n = "";
		internal bool destroyed;

		public virtual string name { get => n; set => n = value; }

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => ReferenceEquals(this, o) || o is null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => EngineHost.Copy(original, null, null);
		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Copy(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Copy(original, position, rotation);
		public static void Destroy(Object obj, float t = 0) { if (!(obj is null)) EngineHost.doomed.Add((obj, EngineHost.time + t)); }
		public static void DestroyObject(Object obj, float t = 0) => Destroy(obj, t);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) =>
			EngineHost.comps.FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, prefab;
		internal List<Component> comps = new List<Component>();

		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			prefab = EngineHost.prefabBuild > 0;
			(prefab ? EngineHost.prefabs : EngineHost.objects).Add(this);
			transform = new Transform();
			EngineHost.Attach(this, transform);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.par is null || transform.par.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) EngineHost.Wake(this);
			else EngineHost.StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
		}

		public bool CompareTag(string tag) => this.tag == tag;
		public Component AddComponent(Type componentType) => EngineHost.Add(this, componentType);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool all, List<T> list)
		{
			list.AddRange(g.comps.OfType<T>());
			foreach (var k in g.transform.kids)
				if (all || k.gameObject.active) Collect(k.gameObject, all, list);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; !(t is null); t = t.par)
				foreach (var c in t.gameObject.comps.OfType<T>()) return c;
			return default;
		}

		public static GameObject Find(string name)
		{
			var parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (var g in EngineHost.objects.ToArray())
				if (g.name == parts[0] && g.activeInHierarchy)
				{
					var t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
					if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}

		public static GameObject FindWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		/// <summary>
		/// These tag searches give null or an empty array for a tag that is not defined, where
		/// Unity throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public bool CompareTag(string tag) => gameObject.tag == tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it runs no OnEnable or OnDisable, unlike Unity's enabled
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => EngineHost.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);
		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(c => c.routine == routine);
		public Coroutine StartCoroutine(string methodName) => EngineHost.StartCoroutine(this, (IEnumerator)EngineHost.Send(this, methodName), methodName);
		public void StopCoroutine(string methodName) => EngineHost.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.name == methodName);
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Transform parent { get => par; set => SetParent(value); }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

		public Vector3 position
		{
			get => par is null ? lp : par.TransformPoint(lp);
			set => lp = par is null ? value : par.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => par is null ? lr : par.rotation * lr;
			set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = lp + lr * Vector3.Scale(ls, point);
			return par is null ? p : par.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(lr) * ((par is null ? point : par.InverseTransformPoint(point)) - lp);
			return new Vector3(ls.x == 0 ? 0 : p.x / ls.x, ls.y == 0 ? 0 : p.y / ls.y, ls.z == 0 ? 0 : p.z / ls.z);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.Self ? rotation * translation : translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}

		/// <summary>
		/// Only world position and rotation are kept here; Unity's SetParent with
		/// worldPositionStays also adjusts localScale to keep the world scale.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			par?.kids.Remove(this);
			par = parent;
			parent?.kids.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
			EngineHost.Wake(gameObject);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.kids.FirstOrDefault(k => k.name == part)) is null) return null;
			return t;
		}

		public Transform FindChild(string name) => Find(name);
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Reads and writes localPosition's x and y directly, while Unity measures anchoredPosition
		/// from the anchors' reference point.
		/// </summary>
		public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
