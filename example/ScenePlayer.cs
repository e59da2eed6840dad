// The scene player: does Unity's part and no more. It reads a scene file, builds the GameObjects it
// names with the real game classes on them, sets their fields as the inspector would, then runs
// frames of the stand-in engine with the file's input and physics events, printing what it asks.
//
// One command a line, '#' starts a comment, names have no spaces:
//   object NAME [PARENT]            a new GameObject, a child of PARENT if given
//   add NAME TYPE...                AddComponent by class name, game or engine
//   set NAME[.TYPE].MEMBER VALUE    a field or property of that component, or of the GameObject
//   destroy NAME                    Object.Destroy
//   screen W H | level N PROGRESS | seed N
//   key K | release K | axis NAME V | tilt X,Y,Z
//   touch X Y | untouch | click X Y  a touch held at a screen point; a click for the next OnGUI
//   send NAME MESSAGE               SendMessage
//   trigger A B | untrigger A B     OnTriggerEnter / OnTriggerExit on both
//   collide A B [C...] | uncollide A B   a held collision; C... are A's parts touching B
//   run N | run Ss                  N frames, or S seconds, at 50 frames a second
//   print NAME[.TYPE].MEMBER[.MEMBER...]
// A VALUE is a number, true/false, an enum member, x,y,z, x,y,w,h, a text, @NAME (that object, its
// Transform or its component of the member's type), @A,@B (an array) or new (a blank instance).
// Debug.Log lines, level loads and a quit are printed too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class ScenePlayer
{
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- SCENE");
			return 2;
		}
		Run(File.ReadAllLines(args[0]), Console.Out);
		return 0;
	}

	public static void Run(IEnumerable<string> lines, TextWriter output)
	{
		Begin(output);
		Execute(lines, output);
	}

	// A new scene whose logs, level loads and quit are printed to output.
	public static void Begin(TextWriter output)
	{
		Assembly.Load("Game");
		Host.Reset();
		Host.Logged += line => output.WriteLine(line);
		Host.LevelLoaded += level => output.WriteLine("level " + level);
		Host.Quitted += () => output.WriteLine("quit");
	}

	public static void Execute(IEnumerable<string> lines, TextWriter output)
	{
		int number = 0;
		foreach (string raw in lines)
		{
			number++;
			string line = raw.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			try { Do(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries), output); }
			catch (Exception e) when (!(e is TargetInvocationException))
			{
				throw new InvalidDataException("line " + number + ": " + line + ": " + e.Message, e);
			}
		}
	}

	static void Do(string[] w, TextWriter output)
	{
		switch (w[0])
		{
			case "object":
				GameObject go = new GameObject(w[1]);
				if (w.Length > 2) go.transform.parent = Named(w[2]).transform;
				break;
			case "add":
				for (int i = 2; i < w.Length; i++)
					if (Named(w[1]).AddComponent(w[i]) == null) throw new ArgumentException("no class " + w[i]);
				break;
			case "set": Set(w[1], string.Join(" ", w, 2, w.Length - 2)); break;
			case "destroy": UnityEngine.Object.Destroy(Named(w[1])); break;
			case "screen": Host.SetScreen(int.Parse(w[1], Inv), int.Parse(w[2], Inv)); break;
			case "level": Host.StreamProgress[int.Parse(w[1], Inv)] = Number(w[2]); break;
			case "seed": Host.Seed(int.Parse(w[1], Inv)); break;
			case "key": Host.Keys.Add(w[1].ToLowerInvariant()); break;
			case "release": Host.Keys.Remove(w[1].ToLowerInvariant()); break;
			case "axis": Host.Axes[w[1]] = Number(w[2]); break;
			case "tilt": Host.Tilt = (Vector3)Parse(typeof(Vector3), w[1]); break;
			case "touch": Host.Touch(Number(w[1]), Number(w[2])); break;
			case "untouch": Host.Untouch(); break;
			case "click": Host.Click(Number(w[1]), Number(w[2])); break;
			case "send": Named(w[1]).SendMessage(w[2]); break;
			case "trigger": Host.Trigger(Named(w[1]), Named(w[2])); break;
			case "untrigger": Host.Untrigger(Named(w[1]), Named(w[2])); break;
			case "collide":
				var parts = new List<GameObject>();
				for (int i = 3; i < w.Length; i++) parts.Add(Named(w[i]));
				Host.Collide(Named(w[1]), Named(w[2]), parts.ToArray());
				break;
			case "uncollide": Host.Uncollide(Named(w[1]), Named(w[2])); break;
			case "run":
				if (w[1].EndsWith("s")) Host.RunSeconds(Number(w[1].TrimEnd('s')));
				else Host.Run(int.Parse(w[1], Inv));
				break;
			case "print": output.WriteLine(w[1] + " = " + Show(Get(w[1]))); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static float Number(string s) { return float.Parse(s, Inv); }

	static GameObject Named(string name)
	{
		foreach (GameObject go in Host.Objects) if (go.name == name) return go;
		throw new ArgumentException("no object " + name);
	}

	// NAME[.TYPE].MEMBER...: the object, then a component when the next name is one of its types.
	static object Owner(string[] path, out int next)
	{
		GameObject go = Named(path[0]);
		next = 1;
		Type t = path.Length > 2 ? Host.FindType(path[1]) : null;
		if (t != null && typeof(Component).IsAssignableFrom(t))
		{
			next = 2;
			return go.GetComponent(t) ?? throw new ArgumentException(path[0] + " has no " + path[1]);
		}
		return go;
	}

	static MemberInfo Member(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			MemberInfo[] m = t.GetMember(name, Members | BindingFlags.DeclaredOnly);
			foreach (MemberInfo mi in m) if (mi is FieldInfo || mi is PropertyInfo) return mi;
		}
		throw new ArgumentException(type.Name + " has no member " + name);
	}

	static object Get(string target)
	{
		string[] path = target.Split('.');
		int i;
		object value = Owner(path, out i);
		for (; i < path.Length; i++)
		{
			MemberInfo m = Member(value.GetType(), path[i]);
			value = m is FieldInfo ? ((FieldInfo)m).GetValue(value) : ((PropertyInfo)m).GetValue(value);
		}
		return value;
	}

	static void Set(string target, string text)
	{
		string[] path = target.Split('.');
		int i;
		object owner = Owner(path, out i);
		if (i != path.Length - 1) throw new ArgumentException("set takes NAME[.TYPE].MEMBER");
		MemberInfo m = Member(owner.GetType(), path[i]);
		if (m is FieldInfo) ((FieldInfo)m).SetValue(owner, Parse(((FieldInfo)m).FieldType, text));
		else ((PropertyInfo)m).SetValue(owner, Parse(((PropertyInfo)m).PropertyType, text));
	}

	static object Parse(Type type, string text)
	{
		if (text == "new") return Activator.CreateInstance(type);
		if (type.IsArray)
		{
			string[] items = text.Split(',');
			Array a = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++) a.SetValue(Parse(type.GetElementType(), items[i]), i);
			return a;
		}
		if (text.StartsWith("@"))
		{
			GameObject go = Named(text.Substring(1));
			if (type.IsAssignableFrom(typeof(GameObject))) return go;
			if (type == typeof(Transform)) return go.transform;
			return go.GetComponent(type) ?? throw new ArgumentException(go.name + " has no " + type.Name);
		}
		string[] n = text.Split(',');
		if (type == typeof(Vector3)) return new Vector3(Number(n[0]), Number(n[1]), Number(n[2]));
		if (type == typeof(Rect)) return new Rect(Number(n[0]), Number(n[1]), Number(n[2]), Number(n[3]));
		if (type == typeof(Color)) return new Color(Number(n[0]), Number(n[1]), Number(n[2]), n.Length > 3 ? Number(n[3]) : 1);
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(string) || type == typeof(object)) return text;
		return Convert.ChangeType(text, type, Inv);
	}

	static string Show(object value)
	{
		if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value)) return "null";
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		if (value is string) return "\"" + ((string)value).Replace("\n", "\\n") + "\"";
		if (value is IFormattable) return ((IFormattable)value).ToString(null, Inv);
		if (value is IEnumerable)
		{
			var items = new List<string>();
			foreach (object o in (IEnumerable)value) items.Add(Show(o));
			return "[" + string.Join(", ", items) + "]";
		}
		return value.ToString();
	}
}
