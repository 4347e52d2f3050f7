// The console program doing the Unity engine host's part: it builds the scenes, loads scene 0 and runs typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reflection flags for member lookup. DeclaredOnly makes each GetMember call see one class's
	/// own members, so Members walks the base chain itself to reach inherited and private ones.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
	/// <summary>
	/// Every number is parsed and printed in the invariant culture, so "1.5" reads the same on any
	/// machine locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Main()
	{
		// The device folder that ScreenShot writes into.
		System.IO.Directory.CreateDirectory(Application.dataPath + "/Desktop");
		// Scenes and resource prefabs are registered before the first load, because the scene
		// builders read the prefabs made here.
		Scenes.Register();
		Load("0");
		string line;
		// Only end of input or a line that trims to quit ends the session. Execute catches every
		// command error, so no error can leave this loop.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Execute(line);
	}

	// One typed command, echoed; an error is printed and the session goes on.
	public static void Execute(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped without an echo, so a command script
		// can hold comments.
		if (line.Length == 0 || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
		// so "click  Main Camera  Foo" gives four words.
		try { Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }
		catch (Exception e) { Error(e); }
	}

	// A loaded scene runs its first frame, so its Start methods have run when the next command comes.
	public static void Load(string scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.RunFrames(1);
	}

	/// <summary>
	/// Reflection wraps a script's exception in TargetInvocationException, so the loop unwraps it
	/// to the innermost one. A plain Exception, as thrown by this program's own checks, prints only
	/// its message; other types print their name first, as in "error: NullReferenceException: ...".
	/// </summary>
	static void Error(Exception e)
	{
		while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		Console.WriteLine("error: " + (e.GetType() == typeof(Exception) ? "" : e.GetType().Name + ": ") + e.Message);
	}

	/// <summary>
	/// A bad number throws FormatException, which Execute reports as an error.
	/// </summary>
	static float F(string s) => float.Parse(s, Inv);

	// OBJECT may hold spaces ("Main Camera"): it is all the words between the command and the fixed tail.
	static string Obj(string[] a, int tail) => string.Join(" ", a, 1, a.Length - 1 - tail);

	static void Run(string[] a)
	{
		string c = a[0];
		int n = a.Length;
		// Each command also checks its word count. A known command with the wrong count falls
		// through to the unknown-command message.
		if (c == "wait" && n == 2) EngineHost.RunSeconds(F(a[1]));
		else if (c == "click" && n >= 3)
		{
			// The trailing words that are not part of OBJECT's name are the arguments.
			int args = 0;
			while (args < n - 3 && Find(Obj(a, args + 1), false) == null) args++;
			// Each loop pass moves one more trailing word from OBJECT to the arguments until
			// OBJECT names an active object. For example, "click Main Camera Foo.Bar 3" tries
			// "Main Camera Foo.Bar", then "Main Camera", leaving spec Foo.Bar and the argument
			// "3". If nothing matches, OBJECT shrinks to one word and Need throws.
			Click(Need(Obj(a, args + 1), false), a[n - args - 1], a.Skip(n - args).ToArray());
		}
		else if (c == "touch" && n == 3) EngineHost.Touch(F(a[1]), F(a[2]));
		else if (c == "release" && n == 1) EngineHost.Release();
		else if (c == "key" && n == 2) EngineHost.PressKey(a[1]);
		else if (c == "tilt" && n == 2) EngineHost.Tilt(new Vector3(F(a[1]), 0, 0));
		else if (c == "show" && n >= 2) Show(Need(Obj(a, 0), true));
		else if (c == "get" && n >= 3) Console.WriteLine(Fmt(Get(Need(Obj(a, 1), true), a[n - 1]), false));
		else if (c == "move" && n >= 5) Need(Obj(a, 3), true).transform.position = new Vector3(F(a[n - 3]), F(a[n - 2]), F(a[n - 1]));
		else if (c == "spawn" && n == 2)
		{
			// Resources.Load returns null for a path that was never registered, and that case
			// becomes an error instead of an Instantiate call.
			var p = Resources.Load(a[1]);
			if (p == null) throw new Exception("no prefab " + a[1]);
			// Unity names an instance after its prefab plus "(Clone)", which is the form Find
			// accepts on its second pass.
			UnityEngine.Object.Instantiate(p);
		}
		else if (c == "run" && n == 3) RunType(a[1], a[2]);
		else if (c == "scene" && n == 2) Load(a[1]);
		else if (c == "gui" && n == 1) foreach (var d in EngineHost.GuiDraws()) Console.WriteLine(d);
		else Console.WriteLine("error: unknown command: " + string.Join(" ", a));
	}

	// ---- objects
	static GameObject Need(string path, bool inactiveToo) => Find(path, inactiveToo) ?? throw new Exception("no " + (inactiveToo ? "" : "active ") + "object " + path);

	// A name or path; an exact name wins over OBJECT(Clone), an active object over an inactive one.
	static GameObject Find(string path, bool inactiveToo)
	{
		// A path is matched from right to left. For "Hud/TopLeft/Stats" the object must be named
		// Stats, its parent TopLeft and its grandparent Hud. Ancestors above the first part are
		// not checked, so "Stats" alone matches any object of that name.
		var parts = path.Split('/');
		// The object list is taken once and scanned up to four times in priority order: active
		// exact names, then active (Clone) names, then, with inactiveToo, the same two over all
		// objects. The first hit in list order wins when two objects share a path.
		var objs = EngineHost.SceneObjects().ToList();
		foreach (bool active in inactiveToo ? new[] { true, false } : new[] { true })
			foreach (bool clone in new[] { false, true })
				foreach (var g in objs)
					if (g != null && (!active || g.activeInHierarchy) && Match(g.transform, parts, parts.Length - 1, clone)) return g;
		return null;
	}

	static bool Match(Transform t, string[] p, int i, bool clone)
	{
		// When clone is set, the "(Clone)" suffix is accepted at every level of the path, not only
		// on the object itself.
		if (t == null || !(t.name == p[i] || clone && t.name == p[i] + "(Clone)")) return false;
		return i == 0 || Match(t.parent, p, i - 1, clone);
	}

	/// <summary>
	/// Matches the type or any of its base classes by short or full name, so "Collider" selects a
	/// BoxCollider. Interfaces are not checked.
	/// </summary>
	static bool IsType(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
			if (t.Name == name || t.FullName == name) return true;
		return false;
	}

	/// <summary>
	/// The most derived declarations come first, so a member in a subclass is tried before a
	/// same-named one in its base class.
	/// </summary>
	static IEnumerable<MemberInfo> Members(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
			foreach (var m in t.GetMember(name, All)) yield return m;
	}

	// ---- click
	static void Click(GameObject g, string spec, string[] argWords)
	{
		// With no dot, method is the whole spec and every target is searched. With "Foo.Bar", only
		// objects whose type or a base class is named Foo are searched.
		int dot = spec.LastIndexOf('.');
		string type = dot < 0 ? null : spec.Substring(0, dot), method = spec.Substring(dot + 1);
		// Targets are the components in GetComponents order, with the GameObject itself last, so a
		// component method is found before a GameObject method of the same name.
		var targets = g.GetComponents<Component>().Cast<object>().Append(g).Where(o => type == null || IsType(o.GetType(), type));
		foreach (var o in targets)
			foreach (var m in Members(o.GetType(), method).OfType<MethodInfo>())
			{
				var ps = m.GetParameters();
				// An overload fits only when it has at least as many parameters as there are
				// words, and every parameter past the words is optional.
				if (ps.Length < argWords.Length || ps.Skip(argWords.Length).Any(p => !p.IsOptional)) continue;
				// Optional parameters keep their default values, and the converted words then
				// overwrite the leading slots.
				object[] args = ps.Select(p => p.DefaultValue).ToArray();
				// If any word fails to convert, this overload is skipped and the search moves on
				// to the next overload or the next target.
				if (Enumerable.Range(0, argWords.Length).Any(i => !TryArg(argWords[i], ps[i].ParameterType, out args[i]))) continue;
				object r = m.Invoke(m.IsStatic ? null : o, args);
				// A returned IEnumerator is started as a coroutine on the target MonoBehaviour.
				// Any other non-void result is printed in full form.
				if (r is IEnumerator e && o is MonoBehaviour mb) mb.StartCoroutine(e);
				else if (m.ReturnType != typeof(void)) Console.WriteLine(Fmt(r, false));
				// Only the first fitting method runs, even when later ones would also fit.
				return;
			}
		throw new Exception("no method " + spec + "(" + string.Join(", ", argWords) + ") on " + g.name);
	}

	/// <summary>
	/// Converts one word to a parameter type. The result is false when conversion fails, and also
	/// when an object or component cannot be found, so null is never passed. Other types, such as
	/// Vector3, always fail.
	/// </summary>
	static bool TryArg(string s, Type t, out object v)
	{
		v = null;
		if (t == typeof(string)) v = s;
		else if (t == typeof(int) && int.TryParse(s, NumberStyles.Integer, Inv, out int i)) v = i;
		else if (t == typeof(float) && float.TryParse(s, NumberStyles.Float, Inv, out float f)) v = f;
		else if (t == typeof(double) && double.TryParse(s, NumberStyles.Float, Inv, out double d)) v = d;
		else if (t == typeof(bool) && bool.TryParse(s, out bool b)) v = b;
		else if (t.IsEnum && Enum.IsDefined(t, s)) v = Enum.Parse(t, s);
		else if (t == typeof(GameObject)) v = Find(s, true);
		else if (typeof(Component).IsAssignableFrom(t))
		{
			// An object word is searched among inactive objects too. A component argument is the
			// first component of that type on the object found.
			var g = Find(s, true);
			if (g != null) v = g.GetComponent(t);
		}
		return v != null;
	}

	// ---- get and show
	static object Get(GameObject g, string spec)
	{
		// The spec reads as Component.member.member and so on, for example "Rigidbody.velocity.y".
		// The first part selects the first component whose type or a base class has that name.
		var names = spec.Split('.');
		object o = g.GetComponents<Component>().FirstOrDefault(c => IsType(c.GetType(), names[0]));
		// A spec such as "GameObject.name" reads the object itself when no component carries that
		// type name.
		if (o == null && names[0] == "GameObject") o = g;
		// When no component matches, a game or engine type with that name still lets static
		// members be read: o stays null and is passed as the instance. An instance member read
		// this way throws.
		Type t = o?.GetType() ?? FindType(names[0]) ?? throw new Exception("no component " + names[0] + " on " + g.name);
		foreach (var name in names.Skip(1))
		{
			string member = name;
			int index = -1;
			// A trailing [n] indexes the value as an IList. For example, "points[2]" reads points
			// and then its element 2.
			if (name.EndsWith("]"))
			{
				int b = name.IndexOf('[');
				index = int.Parse(name.Substring(b + 1, name.Length - b - 2), Inv);
				member = name.Substring(0, b);
			}
			// Indexed properties are skipped, so each step must be a field or a plain property.
			// Methods are never called here.
			var m = Members(t, member).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo p && p.GetIndexParameters().Length == 0)
				?? throw new Exception("no member " + member + " on " + t.Name);
			o = m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
			if (index >= 0) o = ((IList)o)[index];
			// A null value stops the walk and is returned as null, even when more names follow.
			if (o == null) break;
			t = o.GetType();
		}
		return o;
	}

	/// <summary>
	/// A full-name match in either assembly wins over any short-name match, so both
	/// "UnityEngine.Camera" and "Camera" resolve. Among equal short names, the game assembly is
	/// listed before the engine assembly.
	/// </summary>
	static Type FindType(string name) => GameTypes().FirstOrDefault(t => t.FullName == name) ?? GameTypes().FirstOrDefault(t => t.Name == name);

	/// <summary>
	/// Game scripts come from the assembly holding Refrences, and engine types from the assembly
	/// holding GameObject.
	/// </summary>
	static IEnumerable<Type> GameTypes() => typeof(Refrences).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes());

	static void Show(GameObject g)
	{
		var tr = g.transform;
		// The first line shows the name, the object's own active flag with a note when a parent
		// disables it, the tag, world position, Euler rotation, parent name and child count.
		Console.WriteLine(g.name + " active=" + g.activeSelf + (g.activeInHierarchy == g.activeSelf ? "" : " (inactive parent)") + " tag=" + g.tag
			+ " pos=" + Fmt(tr.position, true) + " rot=" + Fmt(tr.eulerAngles, true)
			+ (tr.parent ? " parent=" + tr.parent.name : "") + (tr.childCount > 0 ? " children=" + tr.childCount : ""));
		foreach (var c in g.GetComponents<Component>())
		{
			// Plain Transforms are skipped because the first line already shows them. A
			// RectTransform is still listed.
			if (c is Transform && !(c is RectTransform)) continue;
			var fields = new List<string>();
			// For script components, public instance fields are collected from each class up the
			// chain, stopping at the engine's own classes. Inherited script fields are included,
			// engine base fields are not.
			for (var t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
				fields.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.Name + "=" + Safe(() => f.GetValue(c))));
			// Engine components instead list public fields and readable plain properties declared
			// below Component or Behaviour, leaving out the names in Skip.
			if (c.GetType().Assembly == typeof(GameObject).Assembly)
				for (var t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != null; t = t.BaseType)
				{
					fields.AddRange(t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => f.Name + "=" + Safe(() => f.GetValue(c))));
					fields.AddRange(t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !Skip.Contains(p.Name))
						.Select(p => p.Name + "=" + Safe(() => p.GetValue(c))));
				}
			// Only Behaviours carry an enabled flag, so other components never show "(disabled)".
			string off = c is Behaviour b && !b.enabled ? " (disabled)" : "";
			Console.WriteLine("  " + c.GetType().Name + off + (fields.Count > 0 ? ": " + string.Join(", ", fields) : ""));
		}
	}

	static readonly HashSet<string> Skip = new HashSet<string> { "material", "mesh", "sharedMesh", "attachedRigidbody", "gameObject", "transform" };

	/// <summary>
	/// A getter that throws shows as &lt;TypeName&gt; of its inner exception, so one failing
	/// property does not hide the rest of the listing.
	/// </summary>
	static string Safe(Func<object> get)
	{
		try { return Fmt(get(), true); }
		catch (Exception e) { return "<" + (e.InnerException ?? e).GetType().Name + ">"; }
	}

	/// <summary>
	/// In brief form, used by show, floats get at most three decimals, lists over four items keep
	/// three items plus the count, and strings over 60 characters are cut to 57 plus "...". The
	/// full form is used for get, click and run results.
	/// </summary>
	static string Fmt(object o, bool brief)
	{
		string s;
		// A destroyed engine object compares equal to null through Unity's overloaded ==, so it
		// prints as null instead of by name.
		if (o is UnityEngine.Object u) s = u == null ? "null" : u.name;
		else if (o == null) s = "null";
		else if (o is float f) s = brief ? f.ToString("0.###", Inv) : f.ToString(Inv);
		else if (o is double d) s = brief ? d.ToString("0.###", Inv) : d.ToString(Inv);
		else if (o is Vector3 v) s = "(" + Fmt(v.x, brief) + ", " + Fmt(v.y, brief) + ", " + Fmt(v.z, brief) + ")";
		else if (o is Vector2 w) s = "(" + Fmt(w.x, brief) + ", " + Fmt(w.y, brief) + ")";
		else if (o is Quaternion q) s = Fmt(q.eulerAngles, brief);
		else if (o is Color col) s = "(" + Fmt(col.r, brief) + ", " + Fmt(col.g, brief) + ", " + Fmt(col.b, brief) + ", " + Fmt(col.a, brief) + ")";
		else if (o is string str) s = str;
		else if (o is IEnumerable e)
		{
			var items = e.Cast<object>().ToList();
			// In brief form, seven items print as "[a, b, c, ... 7]". Four or fewer items always
			// print in full.
			s = "[" + string.Join(", ", items.Take(brief && items.Count > 4 ? 3 : int.MaxValue).Select(x => Fmt(x, brief))) + (brief && items.Count > 4 ? ", ... " + items.Count : "") + "]";
		}
		else s = Convert.ToString(o, Inv);
		return brief && s.Length > 60 ? s.Substring(0, 57) + "..." : s;
	}

	// ---- run
	static void RunType(string type, string method)
	{
		// An instance method runs on a new instance made with non-public constructors allowed, so
		// the type needs a parameterless constructor.
		var t = FindType(type) ?? throw new Exception("no type " + type);
		// The first method of that name whose parameters are all optional is used, searching
		// subclasses before base classes. Each parameter receives its default value.
		var m = Members(t, method).OfType<MethodInfo>().FirstOrDefault(x => x.GetParameters().All(p => p.IsOptional))
			?? throw new Exception("no method " + method + " on " + t.Name);
		object r = m.Invoke(m.IsStatic ? null : Activator.CreateInstance(t, true), m.GetParameters().Select(p => p.DefaultValue).ToArray());
		if (m.ReturnType != typeof(void)) Console.WriteLine(Fmt(r, false));
	}
}
