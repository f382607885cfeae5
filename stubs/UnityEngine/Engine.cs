// Plain stand-in for Unity's player loop and scene loading: a frame loop on a simulated clock, not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<Text, string> seenTexts = new Dictionary<Text, string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static long frame;
		static bool paused;
		internal static double time;

		// Game seconds per frame (Time.deltaTime).
		public static float FrameTime = 0.1f;
		// Set once the game called Application.Quit().
		public static bool QuitRequested;

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour b) behaviours.Add(b);
		}

		internal static void NextFrame(Action a) => nextFrame.Add(a);

		internal static GameObject Blank(string name, Transform parent)
		{
			GameObject g = new GameObject(name) { placeholder = true };
			g.transform.parent = parent;
			return g;
		}

		// Fills c's unset public references as a scene would, with blank placeholders named after the fields.
		public static void LoadBlankScene(MonoBehaviour c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray && Placeable(t.GetElementType()))
				{
					Array a = Array.CreateInstance(t.GetElementType(), 10);
					for (int i = 0; i < a.Length; i++) a.SetValue(Placeholder(t.GetElementType(), f.Name + i), i);
					f.SetValue(c, a);
				}
				else if (Placeable(t)) f.SetValue(c, Placeholder(t, f.Name));
			}
		}

		static bool Placeable(Type t) => t == typeof(GameObject) || t == typeof(Sprite) || t == typeof(AudioClip)
			|| typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

		static object Placeholder(Type t, string name)
		{
			if (t == typeof(Sprite)) return new Sprite { name = name };
			if (t == typeof(AudioClip)) return new AudioClip { name = name };
			GameObject g = Blank(name, null);
			for (int i = 0; i < 10; i++) Blank(name + "Child" + i, g.transform);
			return t == typeof(GameObject) ? g : g.GetComponent(t);
		}

		// Object.Instantiate: a deep copy of the hierarchy, left at the root; references inside it point into the copy.
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> p in map)
				if (p.Key is Component from) CopyFields(from, (Component)p.Value, map);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { placeholder = src.placeholder };
			g.SetActive(src.activeSelf);
			map[src] = g;
			foreach (Component c in src.components) map[c] = c is RectTransform ? g.rect : g.AddComponent(c.GetType());
			g.transform.parent = parent;
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		static readonly string[] engineFields = { "_parent", "children", "started", "<gameObject>k__BackingField" };

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Copies every declared instance field, private ones included, and gives each
			// UnityEvent a new empty instance, whereas Unity's Instantiate copies only serialized
			// fields and keeps persistent listeners.
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (engineFields.Contains(f.Name)) continue;
					object v = f.GetValue(from);
					if (v is Events.UnityEvent) v = Activator.CreateInstance(v.GetType());
					else if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
					f.SetValue(to, v);
				}
		}

		// A paused (backgrounded) app runs no frames.
		public static void Frame()
		{
			if (paused) return;
			frame++;
			List<Action> later = nextFrame.ToList();
			nextFrame.Clear();
			foreach (Action a in later) Guard(a);
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Guard(() => { if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e); });
				}
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Guard(() => Call(b, "Update"));
			// Coroutines go on here even when their owner's object is inactive, whereas Unity
			// stops them when that object is deactivated.
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.steppedFrame < frame && c.ready()) Step(c);
			coroutines.RemoveAll(c => c.done);
			time += FrameTime;
		}

		// Runs frames until that much game time has passed.
		public static void Run(float seconds)
		{
			double end = time + seconds - FrameTime / 2;
			while (!paused && time < end) Frame();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, name, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && c.methodName == name) c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				c.done = true;
				return;
			}
			switch (c.routine.Current)
			{
				case WaitForSeconds w:
					double until = time + w.seconds - 1e-6;
					c.ready = () => time >= until;
					break;
				case WWW www:
					c.ready = () => www.isDone;
					break;
				case Coroutine inner:
					c.ready = () => inner.done;
					break;
				case IEnumerator e:
					Coroutine nested = StartCoroutine(c.owner, null, e);
					c.ready = () => nested.done;
					break;
				default:
					c.ready = () => true;
					break;
			}
		}

		static object Call(MonoBehaviour b, string name, params object[] args)
		{
			Type t = b.GetType();
			if (!methods.TryGetValue((t, name), out MethodInfo m))
				methods[(t, name)] = m = t.GetMethods(AnyInstance).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			return m?.Invoke(b, args.Length == 0 ? null : args);
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException t ? t.InnerException : e); }
		}

		// The app goes to / comes back from the background: OnApplicationPause(paused) on every behaviour.
		public static void Pause(bool paused)
		{
			Engine.paused = paused;
			foreach (MonoBehaviour b in behaviours.ToList())
				Guard(() => { if (Call(b, "OnApplicationPause", paused) is IEnumerator e) b.StartCoroutine(e); });
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToList()) Guard(() => Call(b, "OnApplicationQuit"));
			PlayerPrefs.Save();
		}

		// Forgets the whole scene and clock and reloads PlayerPrefs from its file, for a second launch in one process.
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			nextFrame.Clear();
			seenTexts.Clear();
			time = 0;
			paused = false;
			QuitRequested = false;
			PlayerPrefs.Load();
		}

		public static GameObject Find(string nameOrPath)
		{
			bool Match(GameObject g)
			{
				if (g.name == nameOrPath) return true;
				string p = PathOf(g);
				return p == nameOrPath || p.EndsWith("/" + nameOrPath);
			}
			return objects.FirstOrDefault(g => g.activeInHierarchy && Match(g)) ?? objects.FirstOrDefault(Match);
		}

		public static string PathOf(GameObject g) => g.rect.parentOrNull == null ? g.name : PathOf(g.rect.parentOrNull.gameObject) + "/" + g.name;

		// (path, text) of every Text on an active object whose text changed since the previous call.
		public static List<(string path, string text)> ChangedTexts()
		{
			List<(string, string)> changed = new List<(string, string)>();
			foreach (GameObject g in objects)
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (!(c is Text t)) continue;
					string now = t.text ?? "";
					seenTexts.TryGetValue(t, out string before);
					if (now == (before ?? "")) continue;
					seenTexts[t] = now;
					changed.Add((PathOf(g), now));
				}
			}
			return changed;
		}
	}
}
