// Stand-in for the Unity engine (UnityEngine): host API, engine state, frame loop, scenes, messages, copies and physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static List<string> Log = new List<string>();

		// All of the engine's state.
		internal static List<GameObject> objects = new List<GameObject>(), prefabs = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		internal static Dictionary<Type, int> order = new Dictionary<Type, int>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object obj, double due)> doomed = new List<(Object, double)>();
		internal static List<Fade> fades = new List<Fade>();
		internal static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static List<string> draws = new List<string>();
		internal static int suspend, prefabBuild, frame, level, pendingLoad = -1;
		internal static double time, realtime, fixedAcc;
		internal static float timeScale = 1;
		internal static bool inFixed;
		internal static HashSet<string> keysDown = new HashSet<string>(), keysPressed = new HashSet<string>();
		internal static UnityEngine.Touch[] touches = new UnityEngine.Touch[0];
		internal static Queue<Vector2?> touchEvents = new Queue<Vector2?>();
		internal static Vector3 accel;

		// ---- host API
		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		public static GameObject MakePrefab(Func<GameObject> build)
		{
			prefabBuild++;
			try { return build(); }
			finally { prefabBuild--; }
		}

		public static void AddResource(string path, GameObject prefab) => resources[path] = prefab;

		// The project's script execution order: a type's Start runs after those of lower order (default 0).
		public static void SetExecutionOrder(Type type, int value) => order[type] = value;

		public static void AttachState(Animator animator, string state, StateMachineBehaviour behaviour) =>
			animator.attached.Add(new KeyValuePair<string, StateMachineBehaviour>(state, behaviour));

		public static void LoadScene(string nameOrIndex)
		{
			int i = SceneIndex(nameOrIndex);
			if (i >= 0) Load(i);
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds / 0.02));
		public static void PressKey(string key) => keysPressed.Add(key);
		public static void Touch(float x, float y) => touchEvents.Enqueue(new Vector2(x, y));
		public static void Release() => touchEvents.Enqueue(null);
		public static void Tilt(Vector3 acceleration) => accel = acceleration;
		public static List<string> GuiDraws() => new List<string>(draws);
		public static IEnumerable<GameObject> SceneObjects() => objects.ToList();

		public static void Reset()
		{
			foreach (var g in objects.Concat(prefabs))
			{
				g.destroyed = true;
				foreach (var c in g.comps) c.destroyed = true;
			}
			objects.Clear(); prefabs.Clear(); comps.Clear(); scenes.Clear(); resources.Clear(); order.Clear(); invokes.Clear(); routines.Clear();
			doomed.Clear(); fades.Clear(); contacts.Clear(); ignored.Clear(); draws.Clear(); Log.Clear();
			keysDown.Clear(); keysPressed.Clear(); touchEvents.Clear();
			touches = new UnityEngine.Touch[0];
			accel = Vector3.zero;
			suspend = prefabBuild = frame = level = 0;
			pendingLoad = -1;
			time = realtime = fixedAcc = 0;
			timeScale = 1;
			inFixed = false;
			Random.InitState(0);
		}

		// ---- scenes
		internal static int SceneIndex(string s)
		{
			int i = scenes.FindIndex(x => x.name == s);
			if (i < 0 && int.TryParse(s, out int n) && n >= 0 && n < scenes.Count) i = n;
			if (i < 0) Debug.LogError("Scene '" + s + "' couldn't be loaded because it has not been added to the build settings");
			return i;
		}

		static void Load(int index)
		{
			pendingLoad = -1;
			// Objects of the old scene are only flagged as destroyed, and no OnDisable or
			// OnDestroy message is sent, unlike Unity, which sends OnDestroy to the scripts of a
			// scene it unloads.
			foreach (var g in objects) g.destroyed = true;
			foreach (var c in comps) c.destroyed = true;
			objects.Clear(); comps.Clear(); contacts.Clear(); ignored.Clear(); doomed.Clear(); fades.Clear();
			invokes.RemoveAll(i => i.owner.destroyed);
			StopCoroutines(c => c.owner.destroyed);
			level = index;
			suspend++;
			try { scenes[index].build(); }
			finally { suspend--; }
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && !m.awoken && !m.destroyed && m.gameObject.activeInHierarchy) Awake(m);
		}

		// ---- the frame
		static void Frame()
		{
			frame++;
			// Every frame advances scaled time by exactly 0.02 s and unscaled time by 0.02 s,
			// unlike Unity, where the frame time follows the real frame rate; with the fixed step
			// also 0.02 s, a time scale of 1 gives exactly one FixedUpdate per frame, and 0.5
			// gives one every second frame (the accumulator goes 0.01, then 0.02 and steps).
			time += 0.02f * timeScale;
			realtime += 0.02;
			UpdateInput();
			RunStarts();
			for (fixedAcc += 0.02f * timeScale; fixedAcc >= 0.02f - 1e-6; fixedAcc -= 0.02f)
			{
				inFixed = true;
				Broadcast("FixedUpdate");
				StepPhysics();
				Resume(c => c.kind == Wait.Fixed);
				inFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			Resume(c => c.kind == Wait.Frame && frame > c.frame || c.kind == Wait.Seconds && frame > c.frame && time + 1e-5 >= c.at);
			RunFades();
			RunStarts();
			Broadcast("LateUpdate");
			draws.Clear();
			Broadcast("OnGUI");
			Resume(c => c.kind == Wait.EndOfFrame);
			foreach (var d in doomed.Where(d => d.due <= time + 1e-5).ToList())
			{
				doomed.Remove(d);
				Kill(d.obj);
			}
			keysDown.Clear();
			if (pendingLoad >= 0) Load(pendingLoad);
		}

		static void UpdateInput()
		{
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			bool down = touches.Length > 0 && touches[0].phase != TouchPhase.Ended;
			var t = down ? touches[0] : new UnityEngine.Touch();
			t.deltaPosition = Vector2.zero;
			if (touchEvents.Count == 0) t.phase = TouchPhase.Stationary;
			else if (touchEvents.Dequeue() is Vector2 at)
			{
				if (down) t.deltaPosition = at - t.position;
				t.phase = down ? TouchPhase.Moved : TouchPhase.Began;
				t.position = at;
				down = true;
			}
			else t.phase = TouchPhase.Ended;
			// At most one touch is ever reported, unlike Unity, which reports one entry for each
			// finger on the screen.
			touches = down ? new[] { t } : new UnityEngine.Touch[0];
		}

		// ---- messages, by name through reflection
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Method(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		internal static object Send(MonoBehaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name, arg == null ? 0 : 1);
			return m == null ? null : Call(b, m, arg == null ? null : new[] { arg });
		}

		static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m.Invoke(b, args); }
			catch (Exception e) { Report(e, b, m.Name); return null; }
		}

		internal static void Try(Action action, object who, string where)
		{
			try { action(); }
			catch (Exception e) { Report(e, who, where); }
		}

		static void Report(Exception e, object who, string where)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + who?.GetType().Name + "." + where + ")");
		}

		static void Awake(MonoBehaviour m)
		{
			m.awoken = true;
			Send(m, "Awake");
		}

		internal static void Wake(GameObject g)
		{
			if (suspend == 0 && !g.prefab && g.activeInHierarchy) WakeTree(g);
		}

		static void WakeTree(GameObject g)
		{
			if (!g.active || g.destroyed) return;
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour m && !m.awoken && !m.destroyed) Awake(m);
			foreach (var k in g.transform.kids.ToArray()) WakeTree(k.gameObject);
		}

		static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

		static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (var c in comps.OrderBy(c => order.TryGetValue(c.GetType(), out int o) ? o : 0).ToArray())
					if (c is MonoBehaviour m && m.awoken && !m.started && Live(m))
					{
						m.started = again = true;
						if (Send(m, "Start") is IEnumerator e) StartCoroutine(m, e);
					}
			}
		}

		static void Broadcast(string name)
		{
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && m.started && Method(m.GetType(), name, 0) != null && Live(m)) Send(m, name);
		}

		// ---- components
		internal static void Attach(GameObject g, Component c)
		{
			c.gameObject = g;
			g.comps.Add(c);
			if (!g.prefab) comps.Add(c);
		}

		internal static Component Add(GameObject g, Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return type.IsInstanceOfType(g.transform) ? g.transform : ToRect(g);
			if (type.Namespace == "UnityEngine.UI" || type == typeof(Canvas)) ToRect(g);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(g, c);
			if (c is MonoBehaviour m && suspend == 0 && !g.prefab && g.activeInHierarchy) Awake(m);
			return c;
		}

		// A UI object's plain Transform becomes a RectTransform, keeping its pose, parent and children.
		static Transform ToRect(GameObject g)
		{
			var o = g.transform;
			if (o is RectTransform) return o;
			var r = new RectTransform { lp = o.lp, lr = o.lr, ls = o.ls, par = o.par, kids = o.kids, gameObject = g };
			g.comps[0] = g.transform = r;
			if (!(o.par is null)) o.par.kids[o.par.kids.IndexOf(o)] = r;
			foreach (var k in r.kids) k.par = r;
			int i = comps.IndexOf(o);
			if (i >= 0) comps[i] = r;
			o.destroyed = true;
			return r;
		}

		// ---- Instantiate
		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root;
			suspend++;
			try
			{
				root = CopyTree(src, null, map);
				root.name = src.name + "(Clone)";
				root.transform.position = position ?? src.transform.position;
				root.transform.rotation = rotation ?? src.transform.rotation;
				foreach (var kv in map)
					if (kv.Key is Component c && !(c is Transform))
						foreach (var f in Fields(c.GetType())) f.SetValue(kv.Value, Remap(f.GetValue(c), map));
			}
			finally { suspend--; }
			Wake(root);
			return original is Component ? map[original] : root;
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, active = s.active };
			if (s.transform is RectTransform) ToRect(g);
			var t = g.transform;
			t.lp = s.transform.lp;
			t.lr = s.transform.lr;
			t.ls = s.transform.ls;
			t.par = parent;
			parent?.kids.Add(t);
			map[s] = g;
			map[s.transform] = t;
			foreach (var c in s.comps)
				if (!(c is Transform)) map[c] = Add(g, c.GetType());
			foreach (var k in s.transform.kids) CopyTree(k.gameObject, t, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldLists = new Dictionary<Type, FieldInfo[]>();

		// The engine's own components copy all their state; game scripts copy what Unity would serialize:
		// public and [SerializeField] fields of values, strings, objects, arrays and lists.
		static FieldInfo[] Fields(Type type)
		{
			if (fieldLists.TryGetValue(type, out var r)) return r;
			var list = new List<FieldInfo>();
			for (var t = type; t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var ft = f.FieldType;
					// Fields whose type is a plain class are never copied to the clone, so they
					// keep whatever the new instance's constructor gave them, unlike Unity, which
					// serializes and deep-copies fields of classes marked Serializable.
					bool plain = !ft.IsValueType && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !ft.IsArray && !typeof(IList).IsAssignableFrom(ft);
					if (t.Assembly == typeof(Object).Assembly || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && !plain)
						list.Add(f);
				}
			return fieldLists[type] = list.ToArray();
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out var m) ? m : o;
				case Array a when a.Rank == 1:
					var b = (Array)a.Clone();
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
					return b;
				case IDictionary d:
					return Activator.CreateInstance(v.GetType(), d);
				case IList l:
					var n = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) n.Add(Remap(x, map));
					return n;
				default:
					return v;
			}
		}

		// ---- Destroy
		static void Kill(Object o)
		{
			// Destroying here only unlinks and flags the object, and no OnDisable or OnDestroy
			// message is sent, unlike Unity, which calls OnDestroy on the scripts it destroys.
			if (o.destroyed || o is Transform) return;
			if (o is GameObject g)
			{
				g.transform.par?.kids.Remove(g.transform);
				KillTree(g);
			}
			else if (o is Component c)
			{
				c.gameObject.comps.Remove(c);
				comps.Remove(c);
			}
			o.destroyed = true;
		}

		static void KillTree(GameObject g)
		{
			objects.Remove(g);
			g.destroyed = true;
			foreach (var c in g.comps)
			{
				comps.Remove(c);
				c.destroyed = true;
			}
			foreach (var k in g.transform.kids) KillTree(k.gameObject);
		}

		// ---- Invoke
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string name;
			internal MethodInfo method;
			internal double at;
			internal float rate;
			internal bool dead;
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			var m = Method(owner.GetType(), name, 0);
			if (m == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
			else invokes.Add(new Invocation { owner = owner, name = name, method = m, at = EngineHost.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (var i in invokes)
				if (ReferenceEquals(i.owner, owner) && (name == null || i.name == name)) i.dead = true;
			invokes.RemoveAll(i => i.dead);
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.at <= time + 1e-5).OrderBy(i => i.at).ToList())
			{
				if (i.dead || i.owner.destroyed) { i.dead = true; continue; }
				if (i.rate >= 0) i.at += i.rate;
				else i.dead = true;
				Call(i.owner, i.method, null);
			}
			invokes.RemoveAll(i => i.dead);
		}

		// ---- coroutines
		internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Inner }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (var c in routines.Where(which).ToList())
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (var c in routines.Where(due).ToList()) Step(c);
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			object y;
			try
			{
				if (c.owner.destroyed || !c.routine.MoveNext()) { Finish(c); return; }
				y = c.routine.Current;
			}
			catch (Exception e)
			{
				Report(e, c.owner, "coroutine");
				Finish(c);
				return;
			}
			c.frame = frame;
			c.kind = y is WaitForSeconds ? Wait.Seconds : y is WaitForEndOfFrame ? Wait.EndOfFrame
				: y is WaitForFixedUpdate ? Wait.Fixed : y is IEnumerator || y is Coroutine ? Wait.Inner : Wait.Frame;
			if (y is WaitForSeconds w) c.at = time + w.seconds;
			var inner = y as Coroutine ?? (y is IEnumerator e2 ? StartCoroutine(c.owner, e2) : null);
			if (inner == null) return;
			if (inner.done) Step(c);
			else inner.waiter = c;
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
			if (c.waiter != null) Step(c.waiter);
		}

		// ---- UI fades
		internal class Fade
		{
			internal Graphic graphic;
			internal float from, to, duration, t;
			internal bool realTime;
		}

		internal static void CrossFade(Graphic g, float alpha, float duration, bool realTime)
		{
			fades.RemoveAll(f => ReferenceEquals(f.graphic, g));
			if (duration > 0) fades.Add(new Fade { graphic = g, from = g.color.a, to = alpha, duration = duration, realTime = realTime });
			else g.color.a = alpha;
		}

		static void RunFades()
		{
			foreach (var f in fades.ToArray())
			{
				f.t += f.realTime ? 0.02f : 0.02f * timeScale;
				f.graphic.color.a = Mathf.Lerp(f.from, f.to, f.t / f.duration);
				if (f.t >= f.duration - 1e-5f || f.graphic.destroyed) fades.Remove(f);
			}
		}

		// ---- trigger and collision messages: shapes at world positions, unrotated
		static void StepPhysics()
		{
			var cols = comps.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					var body = a.GetComponentInParent<Rigidbody>();
					// Any two overlapping enabled colliders exchange messages, even when neither
					// has a Rigidbody, unlike Unity, which sends trigger and collision messages
					// only when at least one of the two has a Rigidbody.
					if (a.gameObject != b.gameObject && (body == null || body != b.GetComponentInParent<Rigidbody>()) && Overlap(a, b))
						now[(a, b)] = a.isTrigger || b.isTrigger;
				}
			foreach (var p in contacts)
				if (p.Value && !now.ContainsKey(p.Key)) Pair(p.Key, "OnTriggerExit", null);
			foreach (var p in now)
			{
				bool was = contacts.ContainsKey(p.Key);
				if (p.Value) Pair(p.Key, was ? "OnTriggerStay" : "OnTriggerEnter", null);
				else if (!was && !ignored.Contains(p.Key) && !ignored.Contains((p.Key.Item2, p.Key.Item1))) Pair(p.Key, "OnCollisionEnter", new Collision());
			}
			contacts = now;
		}

		static void Pair((Collider a, Collider b) p, string message, Collision hit)
		{
			Tell(p.a, p.b, message, hit);
			Tell(p.b, p.a, message, hit);
		}

		static void Tell(Collider self, Collider other, string message, Collision hit)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			object arg = other;
			if (hit != null)
				arg = new Collision { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
			foreach (var c in self.gameObject.comps.ToArray())
				if (c is MonoBehaviour m && m.awoken && !m.destroyed) Send(m, message, arg);
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is BoxCollider x && b is BoxCollider y)
			{
				Vector3 d = x.Center - y.Center, s = x.Half + y.Half;
				return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
			}
			return a is BoxCollider ? Hit(a, b.Center, b.Radius) : Hit(b, a.Center, a.Radius);
		}

		internal static bool Hit(Collider c, Vector3 p, float r)
		{
			if (!(c is BoxCollider box)) return Vector3.Distance(c.Center, p) < r + c.Radius;
			Vector3 lo = box.Center - box.Half, hi = box.Center + box.Half;
			var q = new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
			return Vector3.Distance(q, p) < r;
		}

		// ---- CRC-32, for PNG chunks and Animator.StringToHash
		static uint[] crcTable;

		internal static uint Crc(IEnumerable<byte> bytes)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
					crcTable[n] = c;
				}
			}
			uint r = 0xFFFFFFFF;
			foreach (var b in bytes) r = crcTable[(r ^ b) & 0xFF] ^ (r >> 8);
			return r ^ 0xFFFFFFFF;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal EngineHost.Wait kind;
		internal int frame;
		internal double at;
		internal bool done;
		internal Coroutine waiter;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}
