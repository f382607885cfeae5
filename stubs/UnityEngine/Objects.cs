// Plain stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform): not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject owns its components, starting with the one RectTransform that serves as its
	/// transform, and registers itself and each added MonoBehaviour with Engine. Objects marked
	/// placeholder build whatever is asked of them: missing components, children, parents and Find
	/// paths come into being as blank objects.
	/// </summary>
	public class Object
	{
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		public static Object Instantiate(Object original) => Engine.Clone(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		public override string ToString() => name;
		/// <summary>
		/// Only a null reference is false here; Unity's Object also reads destroyed objects as
		/// false.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder;
		bool _active = true;
		internal readonly RectTransform rect;
		public Transform transform => rect;

		public GameObject(string name)
		{
			this.name = name;
			rect = new RectTransform();
			rect.gameObject = this;
			components.Add(rect);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool active { get => _active; set => _active = value; }
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (rect.parentOrNull == null || rect.parentOrNull.gameObject.activeInHierarchy);
		public void SetActive(bool value) { _active = value; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return placeholder && !type.IsAbstract ? AddComponent(type) : null;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform)) return rect;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool active { get => gameObject.activeSelf; set => gameObject.SetActive(value); }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal readonly IEnumerator routine;
		internal bool done;
		internal Func<bool> ready = () => true;
		internal long steppedFrame;

		internal Coroutine(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			this.owner = owner;
			this.methodName = methodName;
			this.routine = routine;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, null, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, null, false);
		public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, value, true);

		Coroutine StartNamed(string methodName, object value, bool hasArg)
		{
			MethodInfo m = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (hasArg ? 1 : 0));
			if (m == null)
			{
				Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = hasArg ? new[] { value } : null;
			Type p = hasArg ? m.GetParameters()[0].ParameterType : null;
			if (value != null && !p.IsInstanceOfType(value)) args[0] = Convert.ChangeType(value, p);
			return Engine.StartCoroutine(this, methodName, (IEnumerator)m.Invoke(this, args));
		}

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		internal Transform parentOrNull => _parent;

		// A placeholder stands somewhere in the blank scene: asked for its parent, it gets a blank one.
		public Transform parent
		{
			get
			{
				if (_parent == null && gameObject.placeholder) parent = Engine.Blank(name + "Parent", null).transform;
				return _parent;
			}
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Adds parent offsets only: the parent rotation and scale that Unity applies are
			// ignored.
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			while (gameObject.placeholder && children.Count <= index) Engine.Blank(name + "Child" + children.Count, this);
			return children[index];
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.name == part);
				if (next == null)
				{
					if (!t.gameObject.placeholder) return null;
					next = Engine.Blank(part, t).transform;
				}
				t = next;
			}
			return t;
		}

		public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);

		public void SetSiblingIndex(int index)
		{
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}
